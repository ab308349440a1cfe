/*
 * Builds a temporary folder with four events in a Shift-JIS text file and generated PNGs. Every
 * region of each PNG has a colour that encodes its file and cell. Each test draws onto a 512x384
 * white bitmap and checks sampled pixels.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Cobj;
using CobjEvent;
using Xunit;

public class CobjEventSystemTest
{
	static Color Frame = Color.FromArgb (0, 0, 96);
	Bitmap Screen = new Bitmap (512, 384);
	CobjEventSystem Eve;

	//区画ごとに色の違う画像
	static Color Cell (int file, int cx, int cy)
	{
		// Example: file 1, cell (1, 1) gives RGB (150, 56, 100). Distinct cells get distinct
		// colours, so one pixel shows which cell was drawn.
		return Color.FromArgb (50 + cx * 100, 50 + cy * 6, file * 100);
	}

	static void Png (String path, int w, int h, int cw, int ch, int file)
	{
		using (Bitmap b = new Bitmap (w, h))
		using (Graphics g = Graphics.FromImage (b)) {
			// Fills cw by ch cells; a negative file fills all of them with Frame.
			for (int x = 0; x < w; x += cw)
				for (int y = 0; y < h; y += ch)
					g.FillRectangle (new SolidBrush (file < 0 ? Frame : Cell (file, x / cw, y / ch)), x, y, cw, ch);
			b.Save (path);
		}
	}

	public CobjEventSystemTest ()
	{
		String dir = Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ());
		Directory.CreateDirectory (dir + "/system");
		String eve = "";
		for (int i = 0; i < 4; i++)
			eve += "@\n" + i + "\n@\n題名" + i + "\n@\n" + (i == 3 ? "一行目の文章\n二行目の文章\n" : "ただ一行の文章\n");
		File.WriteAllText (dir + "/eve.txt", eve, Encoding.GetEncoding ("shift_jis"));
		Png (dir + "/m0.png", 512, 512, 256, 256, 0);
		Png (dir + "/m1.png", 512, 512, 256, 256, 1);
		// Cells of 512 by 32 give 2 columns and 32 rows.
		Png (dir + "/title1.png", 1024, 1024, 512, 32, 2);
		Png (dir + "/system/EventSystem.png", 1, 1, 1, 1, 0);
		Png (dir + "/system/EventWaku.png", 512, 512, 512, 512, -1);
		Eve = new CobjEventSystem (dir);
		Tex2D.Screen = Graphics.FromImage (Screen);
		Tex2D.Screen.Clear (Color.White);
	}

	//文章の行に白い点があるか
	bool Lit (int line)
	{
		// Scans a 10-pixel band per text line, 13 pixels apart from y 292. A blue value above 200
		// counts as text, since every generated colour has blue of at most 200.
		for (int x = 8; x < 200; x++)
			for (int y = 292 + line * 13; y < 302 + line * 13; y++)
				if (Screen.GetPixel (x, y).B > 200)
					return true;
		return false;
	}

	void Shown (int file, int row, int tx, int ty)
	{
		// x 128 and 384 sample the row's left and right cells, (256, 16) a title cell, and (400,
		// 370) the frame.
		Assert.Equal (Cell (file, 0, row), Screen.GetPixel (128, 128));
		Assert.Equal (Cell (file, 1, row), Screen.GetPixel (384, 128));
		Assert.Equal (Cell (2, tx, ty), Screen.GetPixel (256, 16));
		Assert.Equal (Frame, Screen.GetPixel (400, 370));
		Assert.True (Lit (0));
	}

	[Fact]
	public void ShowsEventZero ()
	{
		Eve.SetMode (true);
		Eve.Draw ();
		Shown (0, 0, 0, 0);
		Assert.False (Lit (1));
	}

	[Fact]
	public void MovesToEventThree ()
	{
		Eve.SetEventNum (3);
		Eve.SetMode (true);
		Eve.Draw ();
		Shown (1, 1, 1, 1);
		Assert.True (Lit (1));
	}

	[Fact]
	public void ModeOffDrawsNothing ()
	{
		Eve.SetMode (true);
		Eve.SetMode (false);
		Eve.Draw ();
		// White means nothing was drawn over the cleared bitmap.
		Assert.Equal (Color.White.ToArgb (), Screen.GetPixel (128, 128).ToArgb ());
		Assert.Equal (Color.White.ToArgb (), Screen.GetPixel (400, 370).ToArgb ());
	}
}
