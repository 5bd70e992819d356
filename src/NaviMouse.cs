/*
 * Shows a floating picture of a mouse near the pointer that highlights buttons, wheel and movement
 * as they are used, and offers a right-click menu of navigation settings. InitNavi loads a
 * required base image and optional overlay images from CEnv.NaviMouseImgPath. Global hook handlers
 * set per-button flags and the wheel and move state, and NaviMouse_Paint stacks the matching
 * overlays on the base image. TmTracking_Tick, driven by a timer, follows the pointer and clears
 * the wheel and move state after 250 ms without new events. The picture can be dragged with the
 * left button, and releasing the right button opens a CLaunchMenu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CLaunch2
{
    public class NaviMouse : BaseForm
    {
        public CLaunchForm CForm;
        public CLaunchEnv CEnv { get { if (CForm == null) { return null; } return CForm.CEnv; } }
        /// <summary>
        /// Created on the first open, then disposed and set to null when it closes, so each later
        /// open builds a new menu.
        /// </summary>
        private CLaunchMenu _RMenu;
        private Image _ImgMouse;
        private Image _ImgMove;
        private Image _ImgLClick;
        private Image _ImgRClick;
        private Image _ImgMClick;
        private Image _ImgX1Click;
        private Image _ImgX2Click;
        private Image _ImgMUp;
        private Image _ImgMDown;
        private bool _IsMouseMove;
        private bool _IsRButtonDown;
        private bool _IsLButtonDown;
        private bool _IsMButtonDown;
        private bool _IsX1ButtonDown;
        private bool _IsX2ButtonDown;
        /// <summary>
        /// Holds the last wheel event's Param: positive shows the up overlay, negative shows the
        /// down overlay, and 0 shows neither.
        /// </summary>
        private int _IsMouseWheel;
        /// <summary>
        /// Environment.TickCount of the last hooked move. The tick compares it with the current
        /// count to expire the move overlay; _PrevMouseWheel does the same for the wheel overlay.
        /// </summary>
        private int _PrevMouseMoveTime = -1;
        private int _PrevMouseWheel = -1;
        /// <summary>
        /// Set between a press and a release on this window itself. Only while it is set can a
        /// pointer move start a window drag.
        /// </summary>
        private bool _MouseDownFlag = false;
        private Point _MouseDownPoint = new Point(-1, -1);
        private System.ComponentModel.IContainer components = null;
        public bool IsMouseDown
        {
            // True while any of the five tracked buttons is held, going only by the hook events.
            get { return (_IsRButtonDown || _IsLButtonDown || _IsMButtonDown || _IsX1ButtonDown || _IsX2ButtonDown); }
        }
        public NaviMouse(CLaunchForm cf)
        {
            InitializeComponent();
            CForm = cf;
            Text = Util.WND_TTL_NAVI_MOU;
            TopMost = true;
            DoubleBuffered = true;
            ShowInTaskbar = false;
            TransparencyKey = Color.Black;
        }

        private void NaviMouse_Shown(object sender, EventArgs e)
        {
            // Sizes the window to the base image when one is loaded, and hides the window
            // otherwise.
            if (_ImgMouse != null)
            {
                Size = new Size(_ImgMouse.Width, _ImgMouse.Height);
                Visible = true;
            }
            else
            {
                Visible = false;
            }
        }

        public bool InitNavi(bool setlocation)
        {
            // mouse.png is required. If it fails to load, a tip is shown for 5000 ms and the
            // method returns false, leaving opacity, visibility and position unchanged.
            _ImgMouse = Util.GetImage(System.IO.Path.Combine(CEnv.NaviMouseImgPath, "mouse.png"));
            if (_ImgMouse == null)
            {
                TipWnd.ShowTipWnd("マウス画像読込中にエラーが発生しました。\r\n" + System.IO.Path.Combine(CEnv.NaviMouseImgPath, "mouse.png"), 5000, Util.GetIcon("imageres.dll|93", 32), null);
                return false;
            }
            // The overlay images are optional; NaviMouse_Paint skips any that failed to load.
            _ImgMove = Util.GetImage(System.IO.Path.Combine(CEnv.NaviMouseImgPath, "move.png"));
            _ImgLClick = Util.GetImage(System.IO.Path.Combine(CEnv.NaviMouseImgPath, "lclick.png"));
            _ImgRClick = Util.GetImage(System.IO.Path.Combine(CEnv.NaviMouseImgPath, "rclick.png"));
            _ImgMClick = Util.GetImage(System.IO.Path.Combine(CEnv.NaviMouseImgPath, "mclick.png"));
            _ImgX1Click = Util.GetImage(System.IO.Path.Combine(CEnv.NaviMouseImgPath, "x1click.png"));
            _ImgX2Click = Util.GetImage(System.IO.Path.Combine(CEnv.NaviMouseImgPath, "x2click.png"));
            _ImgMUp = Util.GetImage(System.IO.Path.Combine(CEnv.NaviMouseImgPath, "mup.png"));
            _ImgMDown = Util.GetImage(System.IO.Path.Combine(CEnv.NaviMouseImgPath, "mdown.png"));
            if (_ImgMouse != null)
            {
                // The base image's top-left pixel becomes the transparency key, and the paint
                // handler fills the background with it, so that colour becomes see-through in
                // every image. The cast requires the loaded image to be a Bitmap.
                TransparencyKey = ((Bitmap)_ImgMouse).GetPixel(0, 0);
            }

            Opacity = CEnv.NaviMouseOpacityVal;
            // The window stays hidden, even after a successful load, when NaviMouseImg is off.
            Visible = (_ImgMouse != null) && CEnv.NaviMouseImg;
            if (_ImgMouse != null)
            {
                Size = new Size(_ImgMouse.Width, _ImgMouse.Height);
            }
            if (setlocation)
            {
                // Places the picture 10 pixels right of and below the pointer, then passes the
                // form and the bounds of the screen under the pointer to Util.InnerBounds.
                Location = new Point(Cursor.Position.X + 10, Cursor.Position.Y + 10);
                Util.InnerBounds(this, Screen.FromPoint(Cursor.Position).Bounds);
            }
            return true;
        }

        public void EndNavi()
        {
            Close();
        }

        private Point _SkipTmTrackingPoint = new Point(-1, -1);
        public void TmTracking_Tick(object sender, EventArgs e)
        {
            // Follows the pointer only when tracking is on, IsModkey is false and the pointer has
            // moved since the last tick.
            if (!IsModkey && CEnv.NaviMouseTracking && _SkipTmTrackingPoint != Cursor.Position)
            {
                // SWP_NOSIZE and SWP_NOACTIVATE keep the current size and do not take focus, so
                // following the pointer never steals activation from the window being used.
                Util.SetWindowPos(Handle, Util.HWND_TOPMOST, Cursor.Position.X + 15, Cursor.Position.Y + 15, 0, 0, Util.SWP_NOSIZE | Util.SWP_NOACTIVATE);
            }
            bool isInvalidate = false;
            // For example, if the last move was at tick 10000 and this tick runs at 10300, then
            // 300 > 250, so the flag is cleared and the window repaints. Continued hook events
            // keep refreshing the timestamp, so the overlay stays up while the mouse keeps moving.
            if (_IsMouseMove && (Environment.TickCount - _PrevMouseMoveTime > 250))
            {
                _IsMouseMove = false;
                isInvalidate = true;
            }
            if (_IsMouseWheel != 0 && (Environment.TickCount - _PrevMouseWheel > 250))
            {
                _IsMouseWheel = 0;
                isInvalidate = true;
            }
            // Move and wheel expiry share a single repaint.
            if (isInvalidate)
            {
                Invalidate();
            }
            _SkipTmTrackingPoint = Cursor.Position;
        }

        private void NaviMouse_Paint(object sender, PaintEventArgs e)
        {
            // Filling with the transparency key makes every area the images do not cover
            // see-through.
            using (SolidBrush sb = new SolidBrush(TransparencyKey))
            {
                e.Graphics.FillRectangle(sb, 0, 0, ClientSize.Width, ClientSize.Height);
            }
            if (_ImgMouse != null)
            {
                e.Graphics.DrawImage(_ImgMouse
                        , 0, 0, _ImgMouse.Width, _ImgMouse.Height);
            }
            // Overlays are drawn at the origin in a fixed order: buttons, then wheel, then move.
            // Later ones cover earlier ones where they overlap.
            if (_IsRButtonDown && _ImgRClick != null)
            {
                e.Graphics.DrawImage(_ImgRClick
                    , 0, 0, _ImgRClick.Width, _ImgRClick.Height);
            }

            if (_IsLButtonDown && _ImgLClick != null)
            {
                e.Graphics.DrawImage(_ImgLClick
                    , 0, 0, _ImgLClick.Width, _ImgLClick.Height);
            }
            if (_IsMButtonDown && _ImgMClick != null)
            {
                e.Graphics.DrawImage(_ImgMClick
                    , 0, 0, _ImgMClick.Width, _ImgMClick.Height);
            }
            if (_IsX1ButtonDown && _ImgX1Click != null)
            {
                e.Graphics.DrawImage(_ImgX1Click
                    , 0, 0, _ImgX1Click.Width, _ImgX1Click.Height);
            }
            if (_IsX2ButtonDown && _ImgX2Click != null)
            {
                e.Graphics.DrawImage(_ImgX2Click
                    , 0, 0, _ImgX2Click.Width, _ImgX2Click.Height);
            }
            if (_IsMouseWheel > 0 && _ImgMUp != null)
            {
                e.Graphics.DrawImage(_ImgMUp, 0, 0, _ImgMUp.Width, _ImgMUp.Height);
            }
            if (_IsMouseWheel < 0 && _ImgMDown != null)
            {
                e.Graphics.DrawImage(_ImgMDown, 0, 0, _ImgMDown.Width, _ImgMDown.Height);
            }
            if (_IsMouseMove && _ImgMove != null)
            {
                // The move overlay is drawn at the base image's size, not at its own.
                e.Graphics.DrawImage(_ImgMove
                    , 0, 0, _ImgMouse.Width, _ImgMouse.Height);
            }
        }

        private void NaviMouse_MouseDown(object sender, MouseEventArgs e)
        {
            _MouseDownFlag = true;
            _MouseDownPoint = Cursor.Position;
        }

        private void NaviMouse_MouseMove(object sender, MouseEventArgs e)
        {
            if (_MouseDownFlag)
            {
                // The 2-pixel threshold keeps a plain click from starting a move. For example, a
                // press at (100,100) and a move to (102,101) do nothing, but a move to (103,100)
                // starts the drag.
                if (Math.Abs(_MouseDownPoint.X - Cursor.Position.X) > 2 ||
                    Math.Abs(_MouseDownPoint.Y - Cursor.Position.Y) > 2)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // Releasing capture and then sending WM_NCLBUTTONDOWN with HTCAPTION makes
                        // Windows treat the press as one on a title bar, so the system moves the
                        // window for the rest of the drag.
                        Util.ReleaseCapture();
                        Util.SendMessage(Handle, Util.WM_NCLBUTTONDOWN, (IntPtr)Util.HTCAPTION, IntPtr.Zero);
                    }
                }
            }
        }

        private void NaviMouse_MouseUp(object sender, MouseEventArgs e)
        {
            _MouseDownFlag = false;
            if (e.Button == MouseButtons.Right)
            {
                OpenRMenu(Cursor.Position);
            }
        }

        public List<Item.BaseItem> GetMenuItemList()
        {
            // The list is rebuilt on every call. Entries with ID 10 carry a separator label, and
            // the numeric IDs and last arguments are passed to FuncItem as they stand.
            List<Item.BaseItem> ret = new List<Item.BaseItem>() {
                new Item.FuncItem(CForm,421,"ナビマウス設定","","",""),
                new Item.FuncItem(CForm,10,"───（区切り）───","","",""),
                new Item.FuncItem(CForm,423,"マウスカーソル強調サークルを表示","","",""),
                new Item.FuncItem(CForm,424,"クリック時だけ表示","","",""),
                new Item.FuncItem(CForm,10,"───（区切り）───","","",""),
                new Item.FuncItem(CForm,425,"マウス操作画像を表示","","",""),
                new Item.FuncItem(CForm,426,"マウスカーソルを追従","","",""),
            };
            Item.FuncItem fi;
            // The image-choice entry is given CLaunchEnv.NaviMouseImgFolder and an empty child
            // list.
            fi = new Item.FuncItem(CForm, 427, "マウス画像を選択", CLaunchEnv.NaviMouseImgFolder, "", "");
            fi.ItemList = new List<Item.BaseItem>();
            ret.Add(fi);
            ret.Add(new Item.FuncItem(CForm, 10, "───（区切り）───", "", "", ""));
            ret.Add(new Item.FuncItem(CForm, 430, "キーボード操作を表示", "", "", ""));
            fi = new Item.FuncItem(CForm, 431, "キー文字表示対象", "", "", "");
            fi.ItemList = new List<Item.BaseItem>();
            ret.Add(fi);
            // These three entries share ID 432 and differ only in the last argument: "0", "1" and
            // "2".
            fi.ItemList.Add(new Item.FuncItem(CForm, 432, "デスクトップ", "", "", "0"));
            fi.ItemList.Add(new Item.FuncItem(CForm, 432, "アクティブウインドウ", "", "", "1"));
            fi.ItemList.Add(new Item.FuncItem(CForm, 432, "マウス画像付近", "", "", "2"));
            fi = new Item.FuncItem(CForm, 433, "キー文字表示位置", "", "", "");
            fi.ItemList = new List<Item.BaseItem>();
            ret.Add(fi);

            // Position entries share ID 434 and are added in three groups whose last arguments are
            // 0, 3, 6, then 1, 4, 7, then 2, 5, 8, with an ID 14 entry between groups. The list
            // order and the argument order differ, so when reordering, keep each argument with its
            // label.
            fi.ItemList.Add(new Item.FuncItem(CForm, 434, "左上", "", "", "0"));
            fi.ItemList.Add(new Item.FuncItem(CForm, 434, "左中", "", "", "3"));
            fi.ItemList.Add(new Item.FuncItem(CForm, 434, "左下", "", "", "6"));
            fi.ItemList.Add(new Item.FuncItem(CForm, 14, "┼┼┼（折り返し）┼┼┼", "", "", ""));
            fi.ItemList.Add(new Item.FuncItem(CForm, 434, "中上", "", "", "1"));
            fi.ItemList.Add(new Item.FuncItem(CForm, 434, "中央", "", "", "4"));
            fi.ItemList.Add(new Item.FuncItem(CForm, 434, "中下", "", "", "7"));
            fi.ItemList.Add(new Item.FuncItem(CForm, 14, "┼┼┼（折り返し）┼┼┼", "", "", ""));
            fi.ItemList.Add(new Item.FuncItem(CForm, 434, "右上", "", "", "2"));
            fi.ItemList.Add(new Item.FuncItem(CForm, 434, "右中", "", "", "5"));
            fi.ItemList.Add(new Item.FuncItem(CForm, 434, "右下", "", "", "8"));
            ret.Add(new Item.FuncItem(CForm, 10, "───（区切り）───", "", "", ""));
            ret.Add(new Item.FuncItem(CForm, 422, "ナビマウスを閉じる", "", "", ""));
            return ret;
        }

        public void OpenRMenu(Point pt)
        {
            if (_RMenu == null)
            {
                // The FormClosed handler disposes the menu and clears this field, so the menu is
                // never reused after it closes.
                _RMenu = new CLaunchMenu(CForm);
                _RMenu.IsMenuType = CLaunchMenu.MenuType.Cal;
                _RMenu.FormClosed += RMenu_FormClosed;
            }
            // Init runs before the fresh items are appended. The items are then laid out for the
            // point, and the menu is shown there with this form passed as its owner.
            _RMenu.Init();
            _RMenu.ItemList.AddRange(GetMenuItemList());
            _RMenu.RecalcItem(null, pt, false);
            _RMenu.ShowMenu(this, pt, Rectangle.Empty, false, false);
        }

        void RMenu_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_RMenu != null)
            {
                _RMenu.Dispose();
            }
            _RMenu = null;
        }

        public void CloseRMenu()
        {
            if (_RMenu != null)
            {
                // Closes every open level of the menu, then disposes it and clears the field, so
                // the next OpenRMenu starts with a new menu.
                _RMenu.CloseAllMenu();
            }
            if (_RMenu != null)
            {
                _RMenu.Dispose();
            }
            _RMenu = null;
        }

        public void GKMHook_RButtonDownEvent(object sender, MouseEventArg e)
        {
            _IsRButtonDown = true;
            Invalidate(false);
        }

        public void GKMHook_RButtonUpEvent(object sender, MouseEventArg e)
        {
            _IsRButtonDown = false;
            Invalidate(false);
        }

        public void GKMHook_LButtonDownEvent(object sender, MouseEventArg e)
        {
            _IsLButtonDown = true;
            Invalidate(false);
        }

        public void GKMHook_LButtonUpEvent(object sender, MouseEventArg e)
        {
            _IsLButtonDown = false;
            Invalidate(false);
        }

        public void GKMHook_MButtonDownEvent(object sender, MouseEventArg e)
        {
            _IsMButtonDown = true;
            Invalidate(false);
        }

        public void GKMHook_MButtonUpEvent(object sender, MouseEventArg e)
        {
            _IsMButtonDown = false;
            Invalidate(false);
        }

        public void GKMHook_XButtonDownEvent(object sender, MouseEventArg e)
        {
            // Param 1 or 2 selects which X button changed. Any other value changes no flag but
            // still repaints.
            if (e.Param == 1) { _IsX1ButtonDown = true; }
            if (e.Param == 2) { _IsX2ButtonDown = true; }
            Invalidate(false);
        }

        public void GKMHook_XButtonUpEvent(object sender, MouseEventArg e)
        {
            if (e.Param == 1) { _IsX1ButtonDown = false; }
            if (e.Param == 2) { _IsX2ButtonDown = false; }
            Invalidate(false);
        }

        public void GKMHook_MouseWheelEvent(object sender, MouseEventArg e)
        {
            // The timestamp is refreshed on every wheel event so the overlay stays up, but a
            // repaint happens only when the direction changes.
            _PrevMouseWheel = Environment.TickCount;
            if (_IsMouseWheel != e.Param)
            {
                _IsMouseWheel = e.Param;
                Invalidate(false);
            }
        }

        public void GKMHook_MouseMoveEvent(object sender, MouseEventArg e)
        {
            // Repaints only on the first move after the overlay has expired; later moves just
            // refresh the timestamp.
            _PrevMouseMoveTime = Environment.TickCount;
            if (!_IsMouseMove)
            {
                _IsMouseMove = true;
                Invalidate(false);
            }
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
            this.ClientSize = new Size(184, 161);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NaviMouse";
            this.Shown += new EventHandler(this.NaviMouse_Shown);
            this.Paint += new PaintEventHandler(this.NaviMouse_Paint);
            this.MouseDown += new MouseEventHandler(this.NaviMouse_MouseDown);
            this.MouseMove += new MouseEventHandler(this.NaviMouse_MouseMove);
            this.MouseUp += new MouseEventHandler(this.NaviMouse_MouseUp);
            this.ResumeLayout(false);
        }

    }
}
