/*
 * Holds one block of text with a fixed font, brush and position, and draws it on Tex2D.Screen. End
 * releases the font and brush.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Cobj
{
	//文章を描く
	public class TextDraw
	{
		Font TextFont = null;
		Brush TextBrush = null;
		int X, Y, LineChars;
		bool Wrap;
		String Text = "";
		public TextDraw (bool bold, int size, Color color, int x, int y, int linechars, bool wrap)
		{
			// GraphicsUnit.Pixel makes size a pixel height.
			TextFont = new Font (FontFamily.GenericSansSerif, size, bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
			TextBrush = new SolidBrush (color);
			X = x;
			Y = y;
			LineChars = linechars;
			Wrap = wrap;
		}

		/// <summary>
		/// The pattern adds a newline after LineChars non-newline characters only when another one
		/// follows. With 5, "abcdefg" becomes "abcde\nfg", while "abcde" is unchanged.
		/// </summary>
		public void SetText (String text)
		{
			//一行がlinechars文字を超えたら改行
			Text = Wrap ? Regex.Replace (text, "[^\n]{" + LineChars + "}(?=[^\n])", "$0\n") : text;
		}

		public void Draw ()
		{
			Tex2D.Screen.DrawString (Text, TextFont, TextBrush, X, Y);
		}

		public void End ()
		{
			TextFont.Dispose ();
			TextBrush.Dispose ();
		}
	}
}
