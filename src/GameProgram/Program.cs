/*
 * Opens a 512x384 window and runs an event system loaded from the first argument or "data/event",
 * starting at the event number in the second if given. Each repaint sets the screen, then
 * calculates and draws, and closing the window calls End.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cobj;
using CobjEvent;

namespace GameProgram
{
	static class Program
	{
		[STAThread]
		static void Main (String[] args)
		{
			Form form = new Form ();
			form.ClientSize = new Size (512, 384);
			CobjEventSystem eve = new CobjEventSystem (args.Length > 0 ? args [0] : "data/event");
			if (args.Length > 1)
				eve.SetEventNum (int.Parse (args [1]));
			bool mode = true;
			eve.SetMode (mode);
			form.Paint += (s, e) => {
				// Set first, because the drawers all draw on this shared Screen.
				Tex2D.Screen = e.Graphics;
				eve.Calc ();
				eve.Draw ();
			};
			//スペースでイベント表示を切り替える
			form.KeyDown += (s, e) => {
				if (e.KeyCode == Keys.Space) {
					mode = !mode;
					eve.SetMode (mode);
					form.Invalidate ();
				}
			};
			form.FormClosed += (s, e) => eve.End ();
			Application.Run (form);
		}
	}
}
