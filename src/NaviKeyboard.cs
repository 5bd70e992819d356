using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CLaunch2
{
    /// <summary>
    /// Click-through label that shows the key combination just pressed (for example
    /// "Ctrl + Shift + A") and hides itself shortly after the last key, fed by the GKMHook
    /// handlers below.
    /// </summary>
    public class NaviKeyboard : BaseForm
    {
        public CLaunchForm CForm;
        public CLaunchEnv CEnv { get { if (CForm == null) { return null; } return CForm.CEnv; } }
        /// <summary>
        /// Time in ms after the last key event before the label hides.
        /// </summary>
        private const int HIDE_TIME = 1500;
        private string _KeyText = "";
        /// <summary>
        /// Environment.TickCount of the last key event.
        /// </summary>
        private int _PrevKeyTime = -1;
        /// <summary>
        /// Modifier keys held now, as reported by the hook (left and right codes kept apart).
        /// </summary>
        private List<int> _DownModKeys = new List<int>();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Same styles as NaviCursor: clicks pass through and the label never takes activation.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var ret = base.CreateParams;
                if (!this.DesignMode)
                {
                    const uint WS_EX_NOACTIVATE = 0x8000000;
                    const uint WS_EX_LAYERED = 0x80000;
                    const uint WS_EX_TOOLWINDOW = 0x80;
                    const uint WS_EX_TRANSPARENT = 0x20;
                    ret.ExStyle |= (int)(WS_EX_NOACTIVATE | WS_EX_LAYERED | WS_EX_TOOLWINDOW | WS_EX_TRANSPARENT);
                }
                return ret;
            }
        }

        protected override bool ShowWithoutActivation { get { return true; } }

        private Font KeyFont { get { return CEnv.NaviKeyFont ?? Font; } }

        public NaviKeyboard(CLaunchForm cf)
        {
            InitializeComponent();
            CForm = cf;
            Text = Util.WND_TTL_NAVI_KEY;
            TopMost = true;
            DoubleBuffered = true;
            ShowInTaskbar = false;
        }

        public void InitNavi()
        {
            // The window is layered, and a layered window at full opacity gets no layer
            // attributes from the form and would stay invisible, so the value is kept below 1.
            Opacity = Math.Min(CEnv.NaviKeyOpacityVal, 0.99);
            BackColor = CEnv.NaviKeyColorBg;
            ForeColor = CEnv.NaviKeyColorFg;
            if (Visible)
                ShowKeyText();
        }

        public void EndNavi()
        {
            Close();
        }

        public void TmTracking_Tick(object sender, EventArgs e)
        {
            if (!Visible) return;
            if (Environment.TickCount - _PrevKeyTime > HIDE_TIME)
            {
                Visible = false;
                _KeyText = "";
                return;
            }
            // The target (active window, mouse picture) may move while the label is shown.
            Rectangle rc = GetDispRect();
            if (rc != Bounds)
                Bounds = rc;
        }

        public void GKMHook_KeyDownEvent(object sender, KeyEventArg e)
        {
            _PrevKeyTime = Environment.TickCount;
            if (GetModBit(e.KeyCode) != 0)
            {
                if (!_DownModKeys.Contains(e.KeyCode))
                    _DownModKeys.Add(e.KeyCode);
                _KeyText = GetKeyText(0);
            }
            else
            {
                _KeyText = GetKeyText(e.KeyCode);
            }
            ShowKeyText();
        }

        public void GKMHook_KeyUpEvent(object sender, KeyEventArg e)
        {
            _PrevKeyTime = Environment.TickCount;
            _DownModKeys.Remove(e.KeyCode);
        }

        /// <summary>
        /// Hotkey modifier bit of a key code (Alt=1, Ctrl=2, Shift=4, Win=8), 0 for other keys.
        /// </summary>
        private static int GetModBit(int keycode)
        {
            switch ((Keys)keycode)
            {
                case Keys.Menu:
                case Keys.LMenu:
                case Keys.RMenu:
                    return 1;
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                    return 2;
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                    return 4;
                case Keys.LWin:
                case Keys.RWin:
                    return 8;
            }
            return 0;
        }

        /// <summary>
        /// Held modifiers plus the key (0 = modifiers only), e.g. "Ctrl + Shift + A".
        /// </summary>
        private string GetKeyText(int keycode)
        {
            int mod = 0;
            foreach (int k in _DownModKeys)
                mod |= GetModBit(k);
            return Util.HotkeyStr(mod, keycode, "");
        }

        private void ShowKeyText()
        {
            if (string.IsNullOrEmpty(_KeyText)) return;
            Bounds = GetDispRect();
            if (!Visible)
                Visible = true;
            // Raised again on each key so it stays above the other topmost navigation windows.
            Util.SetWindowPos(Handle, Util.HWND_TOPMOST, 0, 0, 0, 0, Util.SWP_NOSIZE | Util.SWP_NOMOVE | Util.SWP_NOACTIVATE);
            Invalidate(false);
        }

        /// <summary>
        /// Label bounds from the settings. DispPos is a 3x3 grid numbered row by row from 0
        /// (top-left) to 8 (bottom-right). Against the desktop or the active window the label
        /// sits inside the target, DispOfs pixels from the chosen edge; against the mouse
        /// picture it sits outside it, DispOfs pixels away. The result is kept on screen.
        /// </summary>
        private Rectangle GetDispRect()
        {
            Size tsz = TextRenderer.MeasureText(_KeyText, KeyFont, Size.Empty, TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            Size sz = new Size(tsz.Width + Util.ToDpiInt(20), tsz.Height + Util.ToDpiInt(10));
            int ofs = CEnv.NaviKeyDispOfs;
            bool outside = false;
            Rectangle tgt = Screen.FromPoint(Cursor.Position).WorkingArea;
            if (CEnv.NaviKeyDispTgt == 1)
            {
                IntPtr hwnd = Util.GetForegroundWindow();
                Util.RECT rc;
                if (hwnd != IntPtr.Zero && Util.GetWindowRect(hwnd, out rc) && rc.right > rc.left && rc.bottom > rc.top)
                    tgt = new Rectangle(rc.left, rc.top, rc.right - rc.left, rc.bottom - rc.top);
            }
            else if (CEnv.NaviKeyDispTgt == 2)
            {
                outside = true;
                tgt = new Rectangle(Cursor.Position, Size.Empty);
                foreach (Form f in Application.OpenForms)
                {
                    if (f is NaviMouse && f.Visible)
                    {
                        tgt = f.Bounds;
                        break;
                    }
                }
            }

            int pos = (CEnv.NaviKeyDispPos < 0 || CEnv.NaviKeyDispPos > 8) ? 0 : CEnv.NaviKeyDispPos;
            int x, y;
            switch (pos % 3)
            {
                case 0: x = outside ? tgt.Left - ofs - sz.Width : tgt.Left + ofs; break;
                case 2: x = outside ? tgt.Right + ofs : tgt.Right - ofs - sz.Width; break;
                default: x = tgt.Left + (tgt.Width - sz.Width) / 2; break;
            }
            switch (pos / 3)
            {
                case 0: y = outside ? tgt.Top - ofs - sz.Height : tgt.Top + ofs; break;
                case 2: y = outside ? tgt.Bottom + ofs : tgt.Bottom - ofs - sz.Height; break;
                default: y = tgt.Top + (tgt.Height - sz.Height) / 2; break;
            }

            Rectangle scr = Screen.FromPoint(new Point(tgt.Left + tgt.Width / 2, tgt.Top + tgt.Height / 2)).Bounds;
            x = Math.Max(scr.Left, Math.Min(x, scr.Right - sz.Width));
            y = Math.Max(scr.Top, Math.Min(y, scr.Bottom - sz.Height));
            return new Rectangle(new Point(x, y), sz);
        }

        private void NaviKeyboard_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            TextRenderer.DrawText(e.Graphics, _KeyText, KeyFont, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(184, 40);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NaviKeyboard";
            this.Paint += new PaintEventHandler(this.NaviKeyboard_Paint);
            this.ResumeLayout(false);
        }

    }
}
