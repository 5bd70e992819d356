/*
 * A TextBox that draws a solid BorderColor border on its parent, just outside its own bounds,
 * whenever its non-client area is painted.
 */
using System.Windows.Forms;
using System.Drawing;

namespace CLaunch2
{
	public class TextBoxEx : TextBox
	{
		private Color _BorderColor;
		public Color BorderColor
		{
			get{ return _BorderColor; }
			set{ _BorderColor = value; }
		}

		public TextBoxEx()
		{
		}
		
		protected override void WndProc(ref Message m)
		{
			if(m.Msg == 0x0085)
			{
				// Paint the border
				Graphics g = Parent.CreateGraphics();
				Rectangle r = new Rectangle(Location, Size);
				// Growing the rectangle one pixel per side puts the border on the parent, around
				// the control.
				r.Inflate(1,1);
				ControlPaint.DrawBorder(g, r, _BorderColor, ButtonBorderStyle.Solid);
				g.Dispose();
			}

			base.WndProc(ref m);
		}
	}
}
