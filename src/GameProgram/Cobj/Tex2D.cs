/*
 * Draws a row of pieces cut from one image. The constructor loads the image and works out the
 * texture-to-image scale. SetTexUV fills each piece's source rectangle. Draw puts piece i at X +
 * W*i on the static Screen, which must be set before any Draw.
 */
using System;
using System.Drawing;

namespace Cobj
{
	//画像の一部をパーツとして描く
	public class Tex2D
	{
		public static Graphics Screen = null; //描画先、毎フレーム設定
		Image Img = null;
		RectangleF[] UV = null;
		float ScaleX, ScaleY; //テクスチャサイズから画像サイズへの倍率
		int X, Y, W, H;
		public Tex2D (int num, String path, int texw, int texh, int x, int y, int w, int h)
		{
			Img = Image.FromFile (path);
			UV = new RectangleF[num];
			// Example: a 1024-pixel-wide image with texw 512 gives ScaleX 2, so texture
			// coordinates double into image pixels.
			ScaleX = (float)Img.Width / texw;
			ScaleY = (float)Img.Height / texh;
			X = x;
			Y = y;
			W = w;
			H = h;
		}

		public void SetTexUV (int num, int u, int v, int w, int h)
		{
			UV [num] = new RectangleF (u * ScaleX, v * ScaleY, w * ScaleX, h * ScaleY);
		}

		public void Draw ()
		{
			for (int i = 0; i < UV.Length; i++)
				Screen.DrawImage (Img, new RectangleF (X + W * i, Y, W, H), UV [i], GraphicsUnit.Pixel);
		}

		public void End ()
		{
			Img.Dispose ();
		}
	}
}
