/*
 * Shows a borderless, topmost popup menu of Item.BaseItem entries. It serves as a launcher menu, a
 * cascading submenu, a clipboard list or a special panel such as resource monitor or volume
 * control. A caller fills ItemList, calls RecalcItem to lay out item rectangles and size the
 * window, then calls ShowMenu to place and show it. Paint draws each item shifted by the margin
 * and scroll offset, and the mouse and key handlers hit-test through GetItem before dispatching to
 * MenuExec, OpenSubMenu or drag reordering. Open menus form a chain through ParentMenu and
 * ChildMenu, and every close walks that chain. Static state shared by all instances holds the
 * live-menu registry and remembered per-folder sort choices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CLaunch2;


using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace CLaunch2
{
    public class CLaunchMenu : BaseForm
    {
        /// <summary>
        /// Maps a folder path, or the literal key "null" when the menu has no parent item, to a
        /// sort id from 0 to 3. It is static, so a folder keeps the sort chosen through SortMenu
        /// when it is opened again by a new menu instance. RecalcItem reads it for Folder menus and
        /// lets it override the id stored in the parent item's Prm.
        /// </summary>
        private static System.Collections.Hashtable _SortHash = new System.Collections.Hashtable();
        /// <summary>
        /// Set only by RecalcItem from the sort id: ids 0 and 1 give mode 0, ids 2 and 3 give mode
        /// 1, and any other id falls back to mode 0.
        /// </summary>
        public int SortMode = 0;
        public Item.BaseItem _MouseDownItem = null;
        /// <summary>
        /// Drop-position flag for drag reordering and for external drops: -1 means the pointer is
        /// in the top 4 px of the target item, 1 means the bottom 4 px or empty space below a
        /// column, and 0 means neither. A non-zero value at mouse up triggers a swap, and a
        /// non-zero value at drop triggers new-item registration.
        /// </summary>
        public int _MouseDownItemMoveFlg = 0;
        public Item.BaseItem _MouseOverItem = null;
        public DragImage _MouseDragImage = null;
        /// <summary>
        /// A pinned menu is detached from its parent chain and shown in the taskbar. CloseMenu only
        /// releases the form's main-menu slot for it and leaves the window open.
        /// </summary>
        public bool IsHold = false;
        public CLaunchForm CForm;
        public Item.BaseItem ParentItem = null;
        Item.BaseItem TitleItem = null;
        /// <summary>
        /// ParentMenu and ChildMenu link the open menus into a chain with at most one child per
        /// menu. OpenSubMenu sets both directions and CloseMenu clears both, so a closed menu is
        /// not reached by a later walk.
        /// </summary>
        public CLaunchMenu ParentMenu = null;
        public CLaunchMenu ChildMenu = null;
        /// <summary>
        /// While true, Deactivate does nothing. CloseMenu, drag-image creation and the modal edit
        /// dialog set it so that the focus changes they cause do not close the menus.
        /// </summary>
        public bool _SkipDeactivateEvent = false;
        /// <summary>
        /// Tick count recorded by CMenuActive. Deactivate uses it to ignore, and undo, a focus loss
        /// that arrives within 100 ms of the menu activating itself.
        /// </summary>
        public int _SkipDeactivateEventTickCount = 0;
        /// <summary>
        /// Created only when a Task menu is pinned; it refreshes the task list every 750 ms until
        /// CloseMenu disposes it.
        /// </summary>
        private System.Windows.Forms.Timer _TmHold = null;
        /// <summary>
        /// Used by Resmon menus to repaint four items every second and by VolNotify menus to fade
        /// the window out after 2 seconds.
        /// </summary>
        private System.Windows.Forms.Timer _TmInval = null;
        /// <summary>
        /// Cancels the background refresh loop that runs while a clip menu is pinned; CloseMenu
        /// requests the cancellation.
        /// </summary>
        private System.Threading.CancellationTokenSource _TaskCts = null;
        /// <summary>
        /// Each constructed menu adds itself here, and CloseMenu removes non-main menus before
        /// closing them. IsMenuAlive scans this registry.
        /// </summary>
        public static List<CLaunchMenu> CMenuInstList = new List<CLaunchMenu>();

        public enum MenuType
        {
            Normal = 1,
            Setting = 2,
            Folder = 3,
            Clip = 4,
            ClipFix = 5,
            Task = 6,
            Resmon = 7,
            VolCtrl = 8,
            VolNotify = 9,
            Memo = 10,
            Cal = 11,
            ColPic = 12,
            Ptool = 13,
        }

        /// <summary>
        /// DPI-scaled spacing: _Margin surrounds the item area on every side, and _SepHeight is
        /// both the height of a horizontal separator and the width of a column separator.
        /// </summary>
        public int _Margin = Util.ToDpiInt(4);
        public int _TtlMargin = Util.ToDpiInt(12);
        public int _SepHeight = Util.ToDpiInt(7);
        /// <summary>
        /// Last scroll value handled by ScrollPosChangeChk, so the Scroll and ValueChanged events
        /// together cause only one repaint per actual change.
        /// </summary>
        int _VsbrMenu_Value = 0;
        /// <summary>
        /// Page count and current page of a top-level Clip menu; PageUp, PageDown and the wheel
        /// reopen the menu through CForm.OpenClipMenu with a page number from 1 to PageMax.
        /// </summary>
        public int PageMax = 1;
        public int PageNum = 1;
        public bool SortOrder = true;
        /// <summary>
        /// Set while an external file or URL is dragged over the menu; MouseMove treats it like an
        /// internal item drag when choosing a drop position.
        /// </summary>
        bool _NowDragOver = false;
        /// <summary>
        /// Screen position at mouse down; a move of more than 2 px on either axis from it counts as
        /// the start of a drag.
        /// </summary>
        Point _MouseDownPoint = new Point(-1, -1);
        /// <summary>
        /// Last screen position seen by MouseMove, so repeated MouseMove events at an unchanged
        /// cursor position are ignored.
        /// </summary>
        Point _SkipMouseMovePoint = new Point(-1, -1);
        /// <summary>
        /// Window location at mouse down, restored when a title drag moved the window less than 10
        /// px on both axes.
        /// </summary>
        Point _MouseDownLocation = new Point(-1, -1);
        /// <summary>
        /// Set to null when a non-main menu is torn down, which is why the key and hit-test methods
        /// check it for null first.
        /// </summary>
        public List<Item.BaseItem> ItemList = new List<Item.BaseItem>();
        public MenuType IsMenuType = MenuType.Normal;
        bool _ImageOnlyFlag = false;
        Util.IDropTargetHelper ddHelper = (Util.IDropTargetHelper)new Util.DragDropHelper();
        public Rectangle _ClipRect = Rectangle.Empty;

        /// <summary>
        /// When a handler is attached, MenuExec raises it with the chosen item instead of executing
        /// the item, and OpenSubMenu passes it on to every submenu.
        /// </summary>
        public event EventHandler OwnerExec;



        /// <summary>
        /// Returns the visible menus of the given type that are not disposed, not closing and not
        /// curcm. Clip and ClipFix count as one type, so a query for either returns both kinds. The
        /// result is null rather than an empty list when nothing matches.
        /// </summary>
        public static List<CLaunchMenu> IsMenuAlive(MenuType mtype, CLaunchMenu curcm = null)
        {
            List<CLaunchMenu> list = null;
            foreach (CLaunchMenu cm in CMenuInstList)
            {
                if (cm != null && !cm.IsDisposed && !cm.IsClosing && cm.Visible && cm != curcm)
                {
                    if (mtype == MenuType.Clip || mtype == MenuType.ClipFix)
                    {
                        if (!cm.IsClipMenu)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (mtype != cm.IsMenuType)
                        {
                            continue;
                        }
                    }
                    if (list == null)
                    {
                        list = new List<CLaunchMenu>();
                    }
                    list.Add(cm);
                }
            }
            return list;
        }

       public bool IsClipMenu
        {
            get
            {
                if (IsMenuType == MenuType.Clip || IsMenuType == MenuType.ClipFix)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True when the foreground window is this menu, any menu below it in the ChildMenu chain,
        /// or any menu above it in the ParentMenu chain. Focus moving between menus of one chain
        /// therefore still counts as active.
        /// </summary>
        public override bool IsActive
        {
            get
            {
                IntPtr wnd = Util.GetForegroundWindow();
                CLaunchMenu cm = this;

                if (wnd == Handle)
                {
                    return true;
                }

                do
                {
                    cm = cm.ChildMenu;
                    if (cm != null)
                    {
                        if (cm.Handle == wnd)
                        {
                            return true;
                        }
                    }
                } while (cm != null);

                cm = this;
                do
                {
                    cm = cm.ParentMenu;
                    if (cm != null)
                    {
                        if (cm.Handle == wnd)
                        {
                            return true;
                        }
                    }
                } while (cm != null);

                return false;
            }
        }

     public bool VsbrVisible
        {
            get
            {
                return VsbrMenu.Visible;
            }
        }

      /// <summary>
      /// Only the form's LMenu, RMenu and CMenu count; RRMenu is not a main menu here even though
      /// CloseMenu also keeps it alive.
      /// </summary>
      public bool IsMainMenu
        {
            get
            {
                if (this == LMenu) { return true; }
                if (this == RMenu) { return true; }
                if (this == CMenu) { return true; }
                return false;
            }
        }

 /// <summary>
 /// Judged from the top of this menu's chain. A chain rooted at RRMenu is false while RMenu is
 /// visible. Any other chain not rooted at RMenu is true while RMenu is visible, and a chain not
 /// rooted at RRMenu is true while RRMenu is visible. MouseMove and MouseUp stop early when this is
 /// true, and Activated uses it to close the other right-side chains.
 /// </summary>
 public bool IsOnRMenu
        {
            get
            {
                CLaunchMenu tmenu = TopMenu();
                if (tmenu == RRMenu && CForm.IsRMenuVisible)
                {
                    return false;
                }
                if (tmenu != RMenu && CForm.IsRMenuVisible)
                {
                    return true;
                }
                if (tmenu != RRMenu && CForm.IsRRMenuVisible)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// The menu-slot and environment properties all forward to the owning CLaunchForm and yield
        /// null when the menu has no form.
        /// </summary>
        public CLaunchMenu LMenu
        {
            get
            {
                if (CForm == null) return null;
                return CForm.LMenu;
            }
        }

        public CLaunchMenu RMenu
        {
            get
            {
                if (CForm == null) return null;
                return CForm.RMenu;
            }
        }

        public CLaunchMenu RRMenu
        {
            get
            {
                if (CForm == null) return null;
                return CForm.RRMenu;
            }
        }

        public CLaunchMenu CMenu
        {
            get
            {
                if (CForm == null) return null;
                return CForm.CMenu;
            }
        }

       public CLaunchEnv CEnv
        {
            get
            {
                if (CForm == null) return null;
                return CForm.CEnv;
            }
        }

      /// <summary>
      /// Offsets that turn item coordinates into client coordinates. The Cmt variants ignore the
      /// scroll bar and are used for the title, which never scrolls. For example, with _Margin 4
      /// and a scroll value of 30, OffsetY is -26, so an item at MenuRect.Y 50 is drawn at client y
      /// 24.
      /// </summary>
      public Point OffsetPosCmt
        {
            get
            {
                return new Point(_Margin, _Margin);
            }
        }

      public Point OffsetPos
        {
            get
            {
                return new Point(_Margin, (-VsbrMenu.Value + _Margin));
            }
        }

        public int OffsetX
        {
            get
            {
                return _Margin;
            }
        }
        public int OffsetYCmt
        {
            get
            {
                return _Margin;
            }
        }
        public int OffsetY
        {
            get
            {
                return (-VsbrMenu.Value + _Margin);
            }
        }
        public bool IsVsbarVisible
        {
            get
            {
                return VsbrMenu.Visible;
            }
        }

        /// <summary>
        /// MouseWheel is hooked here for the form and the scroll bar because it is not among the
        /// events wired in InitializeComponent; the new menu also registers itself in
        /// CMenuInstList.
        /// </summary>
        public CLaunchMenu(CLaunchForm cf)
        {
            InitializeComponent();

            DoubleBuffered = true;    // ちらつき防止。

            ShowInTaskbar = false;
            Visible = false;
            Icon = (Icon)Util.ICON_APP.Clone();

            CForm = cf;

            this.MouseWheel += new MouseEventHandler(this.CLaunchMenu_MouseWheel);
            VsbrMenu.MouseWheel += new MouseEventHandler(this.VsbrMenu_MouseWheel);

            CMenuInstList.Add(this);
        }

        /// <summary>
        /// Resets items and selection before reuse; it must run before items are added, since it
        /// clears ItemList. DispToolTip 1 uses the system-drawn tooltip and 2 uses TtpMsg_Draw and
        /// TtpMsg_Popup; other values leave the tooltip mode unchanged.
        /// </summary>
        public void Init()
        {
            ItemList.Clear();
            SelectOverItem(null);
            SelectDownItem(null);

            if (CEnv == null) return;

            switch (CEnv.DispToolTip)
            {
                case 1:
                    TtpMsg.OwnerDraw = false;
                    break;
                case 2:
                    TtpMsg.OwnerDraw = true;
                    break;
            }

            SetShadow(CEnv.MenuShadow);
            SetThemaWnd(CEnv.ThemaColor, true, 4);
        }

        /// <summary>
        /// After the base handling of an activation or position change, the form's MGTipWnd is
        /// raised to topmost again so it is not covered by this topmost menu.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case Util.WM_ACTIVATE:
                case Util.WM_WINDOWPOSCHANGING:
                    if (CForm.MGTipWnd != null)
                    {
                        CForm.MGTipWnd.ShowTopMost();
                    }
                    break;
            }
        }

        /// <summary>
        /// Optionally clears the selection and then selects the item at selidx; an index of -1 or
        /// one past the end of the list is ignored. The tick count is stored before activating, so
        /// that a Deactivate caused by this switch within 100 ms is undone rather than closing the
        /// menus.
        /// </summary>
        public void CMenuActive(bool unsel = false, int selidx = -1)
        {
            if (unsel)
            {
                SelectOverItem(null);
                SelectDownItem(null);
            }
            if (selidx != -1 && selidx < ItemList.Count)
            {
                SelectOverItem(ItemList[selidx]);
            }
            _SkipDeactivateEventTickCount = Environment.TickCount;
            Util.SetFormActive(this);
        }

        public override void ChgTtpMsg(object obj)
        {
            if (CEnv.DispToolTip == 0) return;  // ツールチップ呼出ナシの場合は何もしない。
            base.ChgTtpMsg(obj);
        }

        /// <summary>
        /// Hashtable.Add throws on a duplicate key, hence the Remove first. The relayout runs in
        /// resize mode, so the title and ".." rows already in ItemList are not inserted again
        /// before sorting.
        /// </summary>
        public void SortMenu(int sortid)
        {
            string folderpath = ParentItem != null ? ParentItem.Path : "null";
            if (_SortHash[folderpath] != null)
            {
                _SortHash.Remove(folderpath);
            }
            _SortHash.Add(folderpath, sortid);
            RecalcItem(ParentItem, Location, true);
            Invalidate();
        }

        /// <summary>
        /// Pinning detaches the menu: the parent link is cleared, Owner is cleared except for Ptool
        /// menus, and the menu appears in the taskbar. IsHold is set before the former chain is
        /// closed, so when that close reaches this menu, CloseMenu returns early and the window
        /// stays open, while its own submenus are still closed. Unpinning clears IsHold first so
        /// that CloseMenu really closes it.
        /// </summary>
        public void HoldMenu(bool hold)
        {
            if (IsHold == hold)
            {
                return;
            }

            if (hold == true)
            {
                CLaunchMenu pmenu = ParentMenu;
                IsHold = true;
                ParentMenu = null;
                if (IsMenuType != MenuType.Ptool)
                {
                    Owner = null;    // 固定化if条件にMenuType.Ptoolを加えてpToolActiveの操作で出てこないようにする。
                }
                ShowInTaskbar = true;

                if (_MenuShadowEnv != (int)CLaunchEnv.MenuShadowEnvList.DropShadow)    // 0:なし、1:ドロップシャドウ、2:Aeroシャドウ
                {
                    if (Util.OS_VER == 11)    // 影がWin11でおかしくなるのでWin11は影無しを強制
                    {
                        SetRoundWindow(true, true);
                    }
                    else
                    {
                        SetDropShadow(true);        // Aeroシャドウを廃止したので、Vista-10はWS_EX_NOACTIVATE時に枠が灰色表示バグを修正するためドロップシャドウを復活
                    }
                }

                if (pmenu != null)
                {
                    pmenu.CloseAllMenu();
                }

                // A pinned task list refreshes itself every 750 ms through TmHold_Tick; the timer
                // is created once and reused if the menu is pinned again.
                if (IsMenuType == MenuType.Task)
                {
                    if (_TmHold == null)
                    {
                        _TmHold = new System.Windows.Forms.Timer();
                        _TmHold.Tick += new System.EventHandler(this.TmHold_Tick);
                    }
                    _TmHold.Interval = 750;
                    _TmHold.Start();
                }
                else if (IsClipMenu == true)
                {
                    // A pinned clip menu starts a worker loop that calls CForm.UpdateFocusWnd
                    // every 1500 ms until CloseMenu cancels the token; any earlier token source is
                    // disposed before a new one replaces it.
                    if (_TaskCts != null)
                    {
                        _TaskCts.Dispose();
                    }
                    _TaskCts = new CancellationTokenSource();
                    Task.Run(() =>
                    {
                        while (true)
                        {
                            Thread.Sleep(1500);
                            if (_TaskCts.Token.IsCancellationRequested)
                            {
                                throw new OperationCanceledException("cancel");
                            }
                            else
                            {
                                _TaskCts.Token.ThrowIfCancellationRequested();
                                Point pt;
                                CForm.UpdateFocusWnd(out pt);
                            }
                        }
                    }, _TaskCts.Token);
                }

                if (CEnv.ThemaColor == 3) // 透明度設定時は常時アクティブ
                {
                    SetThemaWnd(CEnv.ThemaColor, true, 4);
                }
            }
            else
            {
                ShowInTaskbar = false;
                IsHold = false;
                CloseMenu();
            }
        }
        private void TmHold_Tick(object sender, System.EventArgs e)
        {
            if (IsMenuType == MenuType.Task)
            {
                CForm.UpdateTaskWnd(this, true);
            }
        }

        /// <summary>
        /// Closes the whole chain from its top menu and clears the selection on this menu and,
        /// except for Memo and Cal menus, on CForm. When HideWnd is set, CForm is also hidden
        /// unless it is the foreground window.
        /// </summary>
        public void CloseAllMenu()
        {
            CLaunchMenu pm = TopMenu();

            pm.CloseChildAll(true);
            if (IsMenuType != MenuType.Memo && IsMenuType != MenuType.Cal)
            {
                CForm.SelectOverItem(null);
                CForm.SelectDownItem(null);
            }
            SelectOverItem(null);
            SelectDownItem(null);

            if (CEnv.HideWnd == true)
            {
                if (CForm.Visible)
                {
                    if (Util.GetForegroundWindow() != CForm.Handle)
                    {
                        CForm.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Follows ParentMenu links recursively up to the menu that has none.
        /// </summary>
        public CLaunchMenu TopMenu()
        {
            if (ParentMenu != null) return ParentMenu.TopMenu();
            return this;
        }

        /// <summary>
        /// Closes the child chain depth-first before dropping the link. With closeme set, this menu
        /// closes as well. When it is RMenu or RRMenu and mmclose is true, the chains of LMenu and
        /// CMenu close too, and RRMenu also closes RMenu's chain. These nested calls end because
        /// LMenu and CMenu never cascade, and RMenu never closes itself again.
        /// </summary>
        public void CloseChildAll(bool closeme = false, bool mmclose = true)
        {
            if (ChildMenu != null)
            {
                ChildMenu.CloseChildAll(true);
            }
            ChildMenu = null;
            if (closeme)
            {
                CloseMenu();
                if (this == RMenu || this == RRMenu)
                {
                    if (mmclose)
                    {
                        if (LMenu != null) { LMenu.CloseChildAll(true); }
                        if (CMenu != null) { CMenu.CloseChildAll(true); }
                        if (this != RMenu)
                        {
                            if (RMenu != null) { RMenu.CloseChildAll(true); }
                        }
                    }
                }
            }
        }

        // メニューを畳む
        public void CloseMenu()
        {
            if (this.IsDisposed)    // メニューの親が破棄されたらメニューが子から閉じに来るので単独で破棄されているか確認
            {
                return;
            }

            // A second close request on a menu already being torn down, for example from its
            // parent's chain walk, does nothing.
            if (IsClosing)
            {
                return;
            }
            HideSearchTbx(true, false);

            if (ParentItem != null)
            {
                ParentItem.IsOpenMenu = false;
            }
            _MouseOverItem = null;
            _MouseDownItem = null;
            _MouseDownItemMoveFlg = 0;

            // Hiding the window would otherwise raise Deactivate and start another close-all pass.
            _SkipDeactivateEvent = true;
            StopMenuTimer();

            // A pinned menu only gives up its LMenu or RMenu slot on CForm and stays open.
            if (IsHold == true)
            {
                if (this == CForm.LMenu)
                {
                    CForm.LMenu = null;
                }
                if (this == CForm.RMenu)
                {
                    CForm.RMenu = null;
                }
                return;
            }

            // Both timers are disposed and the pinned clip loop is cancelled for every unpinned
            // close, including main menus that are only hidden.
            if (_TmHold != null)
            {
                _TmHold.Dispose();
                _TmHold = null;
            }
            if (_TmInval != null)
            {
                _TmInval.Dispose();
                _TmInval = null;
            }
            if (_TaskCts != null)
            {
                _TaskCts.Cancel();
            }
            _ImageOnlyFlag = false;
            // Main menus, including RRMenu, are kept and only hidden so they can be shown again.
            // Any other menu is torn down: its items and links are cleared in both directions, it
            // leaves the registry and the form is closed.
            if (this == LMenu || this == RMenu || this == CMenu || this == RRMenu)
            {
                Visible = false;
            }
            else
            {
                Visible = false;
                IsClosing = true;
                ItemList = null;
                ParentItem = null;
                if (ParentMenu != null)
                {
                    ParentMenu.ChildMenu = null;
                }
                if (ChildMenu != null)
                {
                    ChildMenu.ParentMenu = null;
                    ChildMenu = null;
                }
                CMenuInstList.Remove(this);
                Close();
            }
        }

        /// <summary>
        /// When another right-side chain is open, that chain is closed without cascading to the
        /// main menus and this menu's selection is cleared. Then any submenu of this menu is
        /// closed. Activating a pinned menu also asks CForm to close its other menus.
        /// </summary>
        private void CLaunchMenu_Activated(object sender, EventArgs e)
        {
            CLaunchMenu tm = TopMenu();

            if (IsOnRMenu)
            {
                if (tm != RMenu && RMenu != null)
                {
                    RMenu.CloseChildAll(true, false);
                }
                if (tm != RRMenu && RRMenu != null)
                {
                    RRMenu.CloseChildAll(true, false);
                }
                SelectOverItem(null);
                SelectDownItem(null);
            }
            CloseChildAll(false, true);

            if (IsHold)
            {
                CForm.CloseAllMenu(false, false, false);
            }
        }

        /// <summary>
        /// Skips hidden, suppressed or closing menus. A focus loss within 100 ms of CMenuActive
        /// re-activates this menu instead. Otherwise the decision is deferred 100 ms to
        /// TmCloseAll_Tick so that focus can settle first.
        /// </summary>
        private void CLaunchMenu_Deactivate(object sender, EventArgs e)
        {
            if (!Visible) return;
            if (_SkipDeactivateEvent) return;
            if (IsClosing) return;  // メインメニュー固定化や設定等の非表示化のfadevisible操作などで他のアイテムのfadevisibleからメニュー閉じる手順に来るのでここには通らないようにする。
            if (Environment.TickCount - _SkipDeactivateEventTickCount < 100)
            {
                Util.SetFormActive(this);
                return;
            }

            // キー操作は即反映される様にしたので、100ms待って妥当性を判定
            System.Windows.Forms.Timer tmCloseAll = new System.Windows.Forms.Timer();
            tmCloseAll.Interval = 100;
            tmCloseAll.Tag = this;
            tmCloseAll.Tick += new EventHandler(TmCloseAll_Tick);
            tmCloseAll.Start();
        }

        /// <summary>
        /// Keeps the menus open when focus has moved to another menu, recognised by having the same
        /// window class, or to a launcher or tip window recognised by its title. Tip and navigation
        /// windows are raised to topmost and this menu is re-activated. A same-class window titled
        /// WND_TTL_CPIC, or any unrelated foreground window, closes the whole chain.
        /// </summary>
        private void TmCloseAll_Tick(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Timer tm = sender as System.Windows.Forms.Timer;
            tm.Stop();
            if (this.IsDisposed)
            {
                return;
            }
            if (IsClosing)
            {
                return;
            }
            string ownerWndClassName = Util.GetWindowClassName(this.Handle);
            IntPtr wnd = Util.GetForegroundWindow();
            string fWndClassName = Util.GetWindowClassName(wnd);
            string fTitle = Util.GetWindowTitle(wnd);
            if (fWndClassName == ownerWndClassName
             || fTitle == Util.CL2_TITLE
             || fTitle == Util.WND_TTL_TIPW
             || fTitle == Util.WND_TTL_TIPW_FIX
             || fTitle == Util.WND_TTL_NAVI_CUR
             || fTitle == Util.WND_TTL_NAVI_KEY)
            {
                // サブメニューへカーソルを移動すると検索バーが隠れる現象が発生するため最前面化
                if (fTitle == Util.WND_TTL_TIPW || fTitle == Util.WND_TTL_TIPW_FIX || fTitle == Util.WND_TTL_NAVI_CUR || fTitle == Util.WND_TTL_NAVI_KEY)
                {
                    Util.SetFormActive(this);
                    Util.SetWindowPos(wnd, Util.HWND_TOPMOST, 0, 0, 0, 0, Util.SWP_NOMOVE | Util.SWP_NOSIZE | Util.SWP_NOACTIVATE);
                }
                if (fTitle != Util.WND_TTL_CPIC)
                {
                    return;
                }
            }
            CloseAllMenu();
        }

        /// <summary>
        /// Keys on the scroll bar are routed to the menu's own key handler, and the scroll bar's
        /// own KeyPress and KeyDown are swallowed, so arrow keys move the selection rather than
        /// scroll.
        /// </summary>
        private void VsbrMenu_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            CLaunchMenu_PreviewKeyDown(this, e);
        }

        private void VsbrMenu_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void VsbrMenu_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// First pass: a ClipItem whose KeyChar matches ignoring case, or an item whose Name
        /// contains "&amp;" followed by the key, is selected and executed at once. Second pass: the
        /// first name starting with the key is only selected. That search begins after the current
        /// item and wraps round, so with "Apple", "Banana" and "Avocado" and "Apple" selected,
        /// pressing a selects "Avocado", and pressing it again returns to "Apple".
        /// </summary>
        private void CLaunchMenu_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (ItemList == null)
            {
                return;
            }
            Item.BaseItem itm = null;
            string srchstr = "&" + e.KeyChar.ToString();
            char srchkeychar = char.ToUpper(e.KeyChar);

            // ショートカットキーを優先する。
            foreach (Item.BaseItem btm in ItemList)
            {
                if (btm.IsSepBreak) continue;

                if (btm is Item.ClipItem && char.ToUpper(((Item.ClipItem)btm).KeyChar) == srchkeychar)
                {
                    itm = btm;
                    break;
                }
                if (btm.Name != null)
                {
                    if (btm.Name.IndexOf(srchstr, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        itm = btm;
                        break;
                    }
                    continue;
                }
            }

            // ショートカットキーがなかったときは、前後から検索
            if (itm == null)
            {
                string chartxt = e.KeyChar.ToString();
                int pos = 0;
                if (_MouseOverItem != null)
                {
                    pos = ItemList.IndexOf(_MouseOverItem) + 1;
                }
                for (int x = pos; x < ItemList.Count; x++)
                {
                    Item.BaseItem btm = ItemList[x];
                    if (btm.Name != null)
                    {
                        if (btm.Name.StartsWith(chartxt, StringComparison.OrdinalIgnoreCase))
                        {
                            SelectOverItem(btm);
                            return;
                        }
                    }
                }
                if (pos > 0)
                {
                    for (int x = 0; x < pos; x++)
                    {
                        Item.BaseItem btm = ItemList[x];
                        if (btm.Name != null)
                        {
                            if (btm.Name.StartsWith(chartxt, StringComparison.OrdinalIgnoreCase))
                            {
                                SelectOverItem(btm);
                                return;
                            }
                        }
                    }
                }
            }
            if (itm != null)
            {
                SelectOverItem(itm);
                MenuExec(itm, MouseButtons.Left, Cursor.Position);
            }
        }

        /// <summary>
        /// Escape and Left close, Enter and Right execute, and Up and Down cycle with wrap-around.
        /// Keys that reach the final SelectOverItem without choosing an item (Tab, PageUp,
        /// PageDown, or Delete outside a top-level Clip menu) clear the selection. Keys in the
        /// default branch leave it unchanged.
        /// </summary>
        private void CLaunchMenu_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            Item.BaseItem selitm = null;
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    {
                        KeyDownClose();
                        return;
                    }
                case Keys.Enter:
                    {
                        MenuExec(_MouseOverItem, MouseButtons.Left, Cursor.Position);
                        return;
                    }
                case Keys.Up:
                    {
                        selitm = GetNextItem(_MouseOverItem, -1);
                        break;
                    }
                case Keys.Tab:
                    {
                        // On a top-level clip menu Tab reopens the clip menu through
                        // CForm.OpenClipMenu, passing 1 from a Clip menu and 0 from a ClipFix
                        // menu.
                        if (IsClipMenu && ParentMenu == null)
                        {
                            CForm.OpenClipMenu(Location, Rectangle.Empty, true, (IsMenuType == MenuType.Clip ? 1 : 0), 1);
                        }
                        break;
                    }
                case Keys.Down:
                    {
                        selitm = GetNextItem(_MouseOverItem);
                        break;
                    }
                case Keys.Left:    // ←でESCキー相当の操作
                    {
                        if (IsClipMenu && ParentMenu == null)
                        {
                            CForm.OpenClipMenu(Location, Rectangle.Empty, true, (IsMenuType == MenuType.Clip ? 1 : 0), 1);
                            return;
                        }
                        KeyDownClose(false);
                        return;
                    }
                case Keys.Right:    // →でENTERキー相当の操作
                    {
                        if (IsClipMenu && ParentMenu == null && _MouseOverItem == null)
                        {
                            CForm.OpenClipMenu(Location, Rectangle.Empty, true, (IsMenuType == MenuType.Clip ? 1 : 0), 1);
                            return;
                        }
                        MenuExec(_MouseOverItem, MouseButtons.Left, Cursor.Position);
                        return;
                    }
                // Paging applies only to a top-level Clip menu and stays within 1 to PageMax; on
                // the first or last page the key does nothing but clear the selection.
                case Keys.PageUp:
                    {
                        if (IsMenuType == MenuType.Clip && ParentMenu == null)
                        {
                            if (PageNum > 1)
                            {
                                CForm.OpenClipMenu(Location, Rectangle.Empty, true, -1, PageNum - 1);
                                break;
                            }
                        }
                        break;
                    }
                case Keys.PageDown:
                    {
                        if (IsMenuType == MenuType.Clip && ParentMenu == null)
                        {
                            if (PageNum < PageMax)
                            {
                                CForm.OpenClipMenu(Location, Rectangle.Empty, true, -1, PageNum + 1);
                                break;
                            }
                        }
                        break;
                    }
                // Deletes the selected entry of a top-level Clip menu through CForm.DelClipList
                // unless it is a locked ClipItem; the return keeps the selection from being
                // cleared.
                case Keys.Delete:
                    {
                        if (IsMenuType == MenuType.Clip && ParentMenu == null)
                        {
                            if (_MouseOverItem != null)
                            {
                                Item.ClipItem itm = _MouseOverItem as Item.ClipItem;
                                if (itm != null && itm.Lock)
                                {
                                    // ロックされていると削除しない
                                    return;
                                }
                                CForm.DelClipList(itm, true, this);
                                return;
                            }
                        }
                        break;
                    }
                // Ctrl+F in a Clip menu shows the search box and selects the item stored in its
                // Tag, which is the item the box was last bound to.
                case Keys.F:
                    {
                        if (e.Control && IsMenuType == MenuType.Clip)
                        {
                            ShowSearchTbx();
                            TbxSearch.SelectAll();
                            SelectOverItem(TbxSearch.Tag as Item.BaseItem);
                        }
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
            SelectOverItem(selitm);
        }

        /// <summary>
        /// Works through the current state in order, stopping at the first that applies: an active
        /// drag image is always ended, then a pressed item is released, then an external drag-over
        /// state is dropped, and only then is a menu closed. A top-level menu closes everything
        /// only for Escape, so Left does nothing there. A submenu closes itself and its children
        /// and hands activation back to its parent.
        /// </summary>
        private void KeyDownClose(bool esckey = true)
        {
            ItmDragEnd();
            if (_MouseDownItem != null)
            {
                SelectOverItem(null);
                SelectDownItem(null);
                return;
            }
            if (_NowDragOver)
            {
                _NowDragOver = false;
                return;
            }
            if (ParentMenu == null)
            {
                if (esckey == true)
                {
                    CloseAllMenu();
                }
            }
            else
            {
                CloseChildAll(true);
                ParentMenu.CMenuActive(false, -1);
            }
        }

        /// <summary>
        /// The selected item gets the wheel first. The volume-control entry forwards it to the type
        /// 181 part of its open VolCtrl submenu. Otherwise the scroll value moves by the wheel
        /// delta and is clamped to Minimum through Maximum minus LargeChange plus 1. With Maximum
        /// 599 and LargeChange 400 the top value is 200, so a value of 150 and a delta of -120 ends
        /// at 200, not 270. A paged clip menu additionally turns the page: up goes back and down
        /// goes forward.
        /// </summary>
        private void CLaunchMenu_MouseWheel(object sender, MouseEventArgs e)
        {
            if (_MouseOverItem != null)
            {
                if (_MouseOverItem.Name == "ボリュームコントロール" && ChildMenu != null && ChildMenu.IsMenuType == MenuType.VolCtrl)
                {
                    Item.BaseItem itm = ChildMenu.GetItem(181);
                    if (itm != null)
                    {
                        itm.MouseWheel(sender, e);
                    }
                    return;
                }
                else if (_MouseOverItem.MouseWheel(sender, e) == true)
                {
                    return;
                }
            }
            if (VsbrMenu.Visible == true)
            {
                int newvalue = VsbrMenu.Value - e.Delta;
                VsbrMenu.Value = Math.Max(Math.Min(newvalue, VsbrMenu.Maximum - VsbrMenu.LargeChange + 1), VsbrMenu.Minimum);
            }
            if (IsClipMenu == true && PageMax > 1)
            {
                if (e.Delta > 0 && PageNum > 1)
                {
                    CForm.OpenClipMenu(Location, Rectangle.Empty, true, -1, PageNum - 1);
                }
                else if (e.Delta < 0 && PageNum < PageMax)
                {
                    CForm.OpenClipMenu(Location, Rectangle.Empty, true, -1, PageNum + 1);
                }
            }
        }

        /// <summary>
        /// Entering the scroll bar clears the selection and closes any submenu, since no item is
        /// under the pointer.
        /// </summary>
        private void VsbrMenu_MouseEnter(object sender, EventArgs e)
        {
            SelectOverItem(null);
            CloseChildAll(false, true);
        }

        private void VsbrMenu_MouseWheel(object sender, MouseEventArgs e)
        {
            if (VsbrMenu.Visible == false)
            {
                return;
            }
            int newvalue = VsbrMenu.Value - e.Delta;
            VsbrMenu.Value = Math.Max(Math.Min(newvalue, VsbrMenu.Maximum - VsbrMenu.LargeChange + 1), VsbrMenu.Minimum);
        }

        private void VsbrMenu_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollPosChangeChk();
        }

        private void VsbrMenu_ValueChanged(object sender, EventArgs e)
        {
            ScrollPosChangeChk();
        }

        /// <summary>
        /// Repaints and closes submenus only when the value really changed, since a child's
        /// position no longer matches its scrolled parent item. Re-activating the menu takes focus
        /// back from the scroll bar.
        /// </summary>
        private void ScrollPosChangeChk()
        {
            if (VsbrMenu.Visible == false)
            {
                return;
            }
            if (_VsbrMenu_Value != VsbrMenu.Value)
            {
                Invalidate(false);
                _VsbrMenu_Value = VsbrMenu.Value;
                CloseChildAll(false, true);
                CMenuActive(false, -1);
            }
        }

        /// <summary>
        /// Returns the top of the chain, the same menu TopMenu returns.
        /// </summary>
        public CLaunchMenu BtmCMenu()
        {
            if (ParentMenu != null)
            {
                return ParentMenu.TopMenu();
            }
            return this;
        }

        // ここにマウスオーバー処理を行う
        private void CLaunchMenu_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsOnRMenu)
            {
                return;
            }
            // ShowMenu seeds the stored position with the cursor, so a menu that appears under a
            // resting pointer does not select an item until the pointer moves.
            if (_SkipMouseMovePoint.Equals(Cursor.Position))
            {
                return;
            }
            _SkipMouseMovePoint = Cursor.Position;

            if(_MouseDownItem != null)
            {
                // The pressed item receives its item-space position and the offset from the
                // mouse-down point, computed as start minus current, so moving right or down gives
                // negative values.
                _MouseDownItem.MouseMove(e.X - OffsetX, e.Y - OffsetY, _MouseDownPoint.X - Cursor.Position.X, _MouseDownPoint.Y - Cursor.Position.Y);
            }

            Item.BaseItem itm = GetItem(e.X - OffsetX, e.Y - OffsetY);
            bool dragstart = (Math.Abs(_MouseDownPoint.X - Cursor.Position.X) > 2 || Math.Abs(_MouseDownPoint.Y - Cursor.Position.Y) > 2);
            if (itm != null && itm == _MouseDownItem)
            {
                // A title drag is handed to Windows by releasing capture and sending a caption
                // click, which runs the system move loop until the button is released. The
                // location checks after it therefore see the final position.
                if (dragstart == true && itm.IsDragOkTtl)    // ドラッグ移動
                {
                    Util.ReleaseCapture();
                    Util.SendMessage(Handle, Util.WM_NCLBUTTONDOWN, (IntPtr)Util.HTCAPTION, (IntPtr)0);
                    _MouseDownItem = null;
                    _MouseDownItemMoveFlg = 0;

                    // If the window moved less than 10 px both horizontally and vertically, the move
                    // is undone and the menu is not pinned.
                    if (Math.Abs(_MouseDownLocation.X - Location.X) < 10)
                    {
                        if (Math.Abs(_MouseDownLocation.Y - Location.Y) < 10)
                        {
                            Location = _MouseDownLocation;
                            return;
                        }
                    }

                    // A real move of an unpinned, non-clip menu pins it, after first telling the
                    // type 144 part, if present, about the new state.
                    if (IsHold == false && IsClipMenu == false)
                    {
                        Item.BaseItem holditm = GetItem(144);
                        if (holditm != null)
                        {
                            holditm.HoldMenu(this, true);
                        }
                        HoldMenu(true);
                    }
                    return;
                }
            }
            // Keeps the parent's hover on the item that opened this submenu and stops its pending
            // timers, so the parent does not close this menu or open another one.
            if (ParentMenu != null)
            {
                ParentMenu.StopMenuTimer();
                ParentMenu.SelectOverItem(ParentItem);
            }

            // Because && binds tighter than ||, this is true either for a drag of more than 2 px
            // that started on a draggable item, or for any external drag over the menu.
            bool ddswap = dragstart &&
                          _MouseDownItem != null &&
                          _MouseDownItem.IsDragOkItm ||
                          _NowDragOver;

            bool sortmouseover = false;
            // Over empty space in a Normal menu during a drag, the last item above the pointer in
            // that column becomes the target with flag 1, so dropping there places the dragged
            // item after it.
            if (itm == null && ddswap && !CEnv.NotDDSwap && IsMenuType == MenuType.Normal)    // どこのアイテムでもないときはソートスワップかどうかをテストする。
            {
                itm = GetBeforeItem(new Point(e.X - OffsetX, e.Y - OffsetY));
                _MouseDownItemMoveFlg = 1;
                sortmouseover = true;
            }

            if (itm != _MouseOverItem)
            {
                SelectOverItem(itm);
                // Leaving submenu items while a child is open schedules its close after the system
                // menu delay, with a floor of 10 ms. The Tag records which child was open, so the
                // close is skipped if another child replaced it in the meantime.
                if ((_MouseOverItem == null) || !_MouseOverItem.IsSubMenu)
                {
                    if (ChildMenu != null && TmMClose.Enabled == false)
                    {
                        Util.SetFormActive(CForm);
                        TmMClose.Interval = Math.Max(10, SystemInformation.MenuShowDelay);
                        TmMClose.Tag = ChildMenu;
                        TmMClose.Start();
                    }
                }
                // Hovering a submenu item with no item pressed restarts the open timer;
                // TmMOpen_Tick opens it only if the pointer is still on the same item.
                if ((_MouseOverItem != null) && _MouseOverItem.IsSubMenu && (_MouseDownItem == null))
                {
                    if (TmMOpen.Enabled == true)
                    {
                        TmMOpen.Stop();
                    }
                    TmMOpen.Interval = Math.Max(10, SystemInformation.MenuShowDelay);
                    TmMOpen.Tag = _MouseOverItem;
                    TmMOpen.Start();
                }
                // With OnMouseMenu set, hovering a tab executes it when it leads to a different
                // menu: type 44 unless this is a Normal menu, 45 unless Setting, 953 unless Clip
                // and 954 unless ClipFix.
                if (CEnv.OnMouseMenu)
                {
                    if (_MouseOverItem != null && _MouseOverItem.IsTab)
                    {
                        if ((_MouseOverItem.Type == 44 && IsMenuType != MenuType.Normal) ||
                            (_MouseOverItem.Type == 45 && IsMenuType != MenuType.Setting) ||
                            (_MouseOverItem.Type == 953 && IsMenuType != MenuType.Clip) ||
                            (_MouseOverItem.Type == 954 && IsMenuType != MenuType.ClipFix))
                        {
                            MenuExec(_MouseOverItem, MouseButtons.Left, Cursor.Position);
                        }
                    }
                }
            }

            // The drop position comes from the pointer's item-space y. With MenuRect Top 40 and
            // Bottom 62, y 42 gives -1, y 60 gives 1 and y 50 gives 0. The tooltip and repaint
            // change only when the flag changes, and the tooltip is left alone while the shell
            // drag helper shows its own target text.
            if (e.Button == MouseButtons.Left && itm != null && itm.IsDragOkItm == true)
            {
                if (ddswap && sortmouseover == false && !CEnv.NotDDSwap)    // ドラッグ・アンド・ドロップ実行
                {
                    ItmDragStart(_MouseDownItem);
                    int dropflg = 0;
                    int rely = e.Y - OffsetY;
                    if (rely >= itm.MenuRect.Top && rely <= itm.MenuRect.Top + 4)
                    {
                        dropflg = -1;
                    }
                    else if (rely >= itm.MenuRect.Bottom - 4 && rely <= itm.MenuRect.Bottom)
                    {
                        dropflg = 1;
                    }
                    else
                    {
                        dropflg = 0;
                    }
                    if (dropflg != _MouseDownItemMoveFlg)
                    {
                        _MouseDownItemMoveFlg = dropflg;
                        if (!_NowDragOver || (_NowDragOver && !Util.DDHEnableTarget))
                        {
                            if (dropflg != 0)
                            {
                                SetTtpMsg(_NowDragOver ? "ここにアイテム登録" : "ここに移動", "");
                            }
                            else
                            {
                                if (itm != null)
                                {
                                    SetTtpMsg(itm.TipString(Util.TipStat.Title), itm.TipString(Util.TipStat.PathPrm));
                                }
                            }
                        }
                        InvalidateRect(itm);
                    }
                }
            }
            else
            {
                // Outside a drag the flag is reset, except when the empty-space sort case above
                // has just set it.
                if (!sortmouseover)
                {
                    _MouseDownItemMoveFlg = 0;
                }
            }
        }

        private void TmMOpen_Tick(object sender, System.EventArgs e)
        {
            TmMOpen.Stop();
            if (TmMOpen.Tag == _MouseOverItem && _MouseOverItem != null)
            {
                OpenSubMenu(_MouseOverItem);
            }
        }

        /// <summary>
        /// Closes the child only if it is still the one the timer was started for. The menu is
        /// re-activated unless a new submenu is about to open.
        /// </summary>
        private void TmMClose_Tick(object sender, System.EventArgs e)
        {
            TmMClose.Stop();
            if (TmMClose.Tag == ChildMenu)
            {
                CloseChildAll(false, true);
                if (!TmMOpen.Enabled)
                {
                    CMenuActive();
                }
            }
            TmMClose.Tag = null;
        }

        /// <summary>
        /// Clearing the tags as well as stopping the timers keeps an already queued tick from
        /// matching the current item or child.
        /// </summary>
        public void StopMenuTimer()
        {
            if (TmMOpen.Enabled)
            {
                TmMOpen.Tag = null;
                TmMOpen.Stop();
            }
            if (TmMClose.Enabled)
            {
                TmMClose.Tag = null;
                TmMClose.Stop();
            }
        }

        /// <summary>
        /// Records the start point and window location for drag detection, then marks the item as
        /// both hovered and pressed directly, bypassing SelectOverItem and its tooltip update.
        /// </summary>
        private void CLaunchMenu_MouseDown(object sender, MouseEventArgs e)
        {
            _MouseDownPoint = Cursor.Position;
            _MouseDownLocation = Location;
            _MouseDownItem = GetItem(e.X - OffsetX, e.Y - OffsetY);
            _MouseOverItem = _MouseDownItem;
            if (_MouseDownItem != null)
            {
                InvalidateRect(_MouseDownItem);
                _MouseDownItem.MouseDown(e.X - OffsetX, e.Y - OffsetY);
            }
        }

        private void CLaunchMenu_MouseUp(object sender, MouseEventArgs e)
        {
            // The first extra mouse button behaves like Escape.
            if (e.Button == MouseButtons.XButton1)
            {
                CLaunchMenu_PreviewKeyDown(null, new PreviewKeyDownEventArgs(Keys.Escape));
                ItmDragEnd();
                return;
            }

            StopMenuTimer();
            Item.BaseItem itm = GetItem(e.X - OffsetX, e.Y - OffsetY);
            if (itm != null)
            {
                InvalidateRect(itm);
            }
            // Releasing on the item that was pressed executes it, unless a drag image is showing,
            // in which case the drag is simply cancelled. After a successful execution the menu
            // may already be closed, so the method returns at once.
            if (itm != null && itm == _MouseDownItem)
            {
                if (_MouseDragImage != null)
                {
                    SelectOverItem(null);
                    SelectDownItem(null);
                    ItmDragEnd();
                    return;
                }

                if (MenuExec(itm, e.Button, PointToScreen(new Point(e.X, e.Y))))
                {
                    return;
                }

                if (IsOnRMenu)
                {
                    return;
                }
            }

            // A reorder swaps the two items in this menu's list, re-lays out and repaints. The
            // same swap is then applied to the backing data: the form's ClipList for clip items,
            // otherwise the sublist of CEnv.ItemList that holds the dragged item. Finally the form
            // is told the list changed and its buttons are rebuilt.
            if (_MouseDownItem != null
             && _MouseDownItemMoveFlg != 0
             && _MouseOverItem != null)
            {
                CEnv.SwapItem(ItemList, _MouseDownItem, _MouseOverItem, _MouseDownItemMoveFlg);
                RecalcItem(ParentItem, Location, true);
                this.Invalidate(false);

                if (_MouseOverItem.GetType() == typeof(Item.ClipItem))
                {
                    CEnv.SwapItem(CForm.ClipList, _MouseDownItem as Item.ClipItem, _MouseOverItem as Item.ClipItem, _MouseDownItemMoveFlg);
                }
                else
                {
                    CEnv.SwapItem(CEnv.GetItemList(CEnv.ItemList, _MouseDownItem), _MouseDownItem, _MouseOverItem, _MouseDownItemMoveFlg);
                }
                CForm.ItemListChanged = true;
                CForm.InitBtnList(true);
            }
            SelectOverItem(null);
            SelectDownItem(null);
            ItmDragEnd();
        }

        /// <summary>
        /// Returns true when the click was handled. A left click on a submenu item opens the
        /// submenu, unless it is already open for that item, and keeps the chain open. A right
        /// click on one closes the child and goes on to execute the item. When the item or the
        /// paste reports failure, false is returned and the menus stay open. When the top menu is
        /// owned by a window other than CForm, that owner is activated and the menus stay open;
        /// otherwise everything closes and, with HideWnd, CForm is hidden.
        /// </summary>
        private bool MenuExec(Item.BaseItem itm, MouseButtons mb, Point pt)
        {
            if (itm == null)
            {
                return false;
            }

            if (itm.IsSubMenu)
            {
                if (mb == MouseButtons.Left)
                {
                    if (ChildMenu == null || ChildMenu.ParentItem != itm)
                    {
                        OpenSubMenu(itm);
                    }
                    SelectDownItem(null);
                    return true;
                }
                else if (itm.IsSubMenu && mb == MouseButtons.Right)
                {
                    CloseChildAll(false, true);
                }
            }
            if (OwnerExec != null)
            {
                OwnerExec(itm, System.EventArgs.Empty);
            }
            else
            {
                // Shift held on a clip item pastes it through CForm.PasteClipItem instead of
                // running the item's own MenuExec.
                if (itm is Item.ClipItem && (ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    if (CForm.PasteClipItem(itm as Item.ClipItem, true) == false)
                    {
                        return false;
                    }
                }
                else if (itm.MenuExec(mb, pt) == false)
                {
                    return false;
                }
                CLaunchMenu pm = TopMenu();
                if (pm.Owner != null && CForm.Handle != pm.Owner.Handle)
                {
                    Util.SetFormActive(pm.Owner);
                    return true;
                }
            }
            CloseAllMenu();
            if (CEnv.HideWnd == true)
            {
                if (CForm.Visible)
                {
                    CForm.Visible = false;
                }
            }
            return true;
        }

        /// <summary>
        /// For hovered items of types 2, 4, 133 and 427, a temporary type 3 item with the same name
        /// and path and empty parameters is executed instead, and all menus close.
        /// </summary>
        private void CLaunchMenu_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_MouseOverItem != null)
            {
                if (_MouseOverItem.Type == 2 || _MouseOverItem.Type == 4 || _MouseOverItem.Type == 133 || _MouseOverItem.Type == 427)
                {
                    Item.BaseItem newitm = new Item.BaseItem(CForm);
                    {
                        newitm.Type = 3;
                        newitm.Name = _MouseOverItem.Name;
                        newitm.Path = _MouseOverItem.Path;
                        newitm.Prm = "";
                    }
                    ;
                    newitm.MenuExec(MouseButtons.Left, PointToScreen(new Point(e.X, e.Y)));
                    CloseAllMenu();
                }
            }
        }

        /// <summary>
        /// Does nothing when the item is already hovered; otherwise it updates the tooltip and
        /// repaints the old and new rectangles. Hovering a type 952 item brings up the search box
        /// over it.
        /// </summary>
        public void SelectOverItem(Item.BaseItem itm)
        {
            if (_MouseOverItem == itm)
            {
                return;
            }
            ChgTtpMsg(itm);
            if (_MouseOverItem != null)
            {
                InvalidateRect(_MouseOverItem);
            }
            if (itm != null)
            {
                InvalidateRect(itm);
                if (itm.Type == 952)
                {
                    ShowSearchTbx(itm);
                }
            }
            _MouseOverItem = itm;
        }

        /// <summary>
        /// Passing null always resets the drop flag, even when no item was pressed.
        /// </summary>
        public void SelectDownItem(Item.BaseItem itm)
        {
            if (itm == null)
            {
                _MouseDownItemMoveFlg = 0;
            }
            if (_MouseDownItem == itm)
            {
                return;
            }
            if (_MouseDownItem != null)
            {
                InvalidateRect(_MouseDownItem);
            }
            if (itm != null)
            {
                InvalidateRect(itm);
            }
            _MouseDownItem = itm;
        }

        /// <summary>
        /// Creates the floating drag image once per drag by drawing the item in its pressed state
        /// into a bitmap. The offset is the item's screen corner minus the cursor, so the image
        /// keeps the grip point. Deactivation is suppressed while the image window appears, and the
        /// menu takes focus back afterwards.
        /// </summary>
        private void ItmDragStart(Item.BaseItem itm)
        {
            if (_MouseDragImage == null)
            {
                if (itm != null)
                {
                    Bitmap picture = new Bitmap(itm.MenuRect.Width, itm.MenuRect.Height);
                    using (Graphics g = Graphics.FromImage(picture))
                    {
                        Point pt = PointToScreen(new Point(itm.MenuRect.X + _Margin, itm.MenuRect.Y + _Margin + OffsetY));
                        pt.X = pt.X - Cursor.Position.X;
                        pt.Y = pt.Y - Cursor.Position.Y;
                        _SkipDeactivateEvent = true;
                        itm.DrawMenu(g, new Rectangle(0, 0, itm.MenuRect.Width, itm.MenuRect.Height), Util.MouseStat.Down);
                        _MouseDragImage = new DragImage(picture, pt, new Point(-1, -1));
                        _MouseDragImage.Show();
                        _SkipDeactivateEvent = false;
                        CMenuActive(false, -1);
                    }
                }
            }
        }
        private void ItmDragEnd()
        {
            if (_MouseDragImage != null)
            {
                _MouseDragImage.DragEnd();
            }
            _MouseDragImage = null;
        }

        /// <summary>
        /// Activates the menu so it can receive the drag and lets the shell drag helper draw its
        /// image.
        /// </summary>
        private void CLaunchMenu_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            CMenuActive();
            Util.DDHDragEnter(Handle, e.Data, e.Effect);
        }

        /// <summary>
        /// Reuses the MouseMove logic with a synthesized left-button move to get the hover item and
        /// drop flag. Only file drops and URLs are accepted. The drop description reads as
        /// registration when the flag is set, as no action over submenus, titles and separators,
        /// and as opening with the item otherwise.
        /// </summary>
        private void CLaunchMenu_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Point pt = this.PointToClient(new Point(e.X, e.Y));

            MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 0, pt.X, pt.Y, 0);
            this.CLaunchMenu_MouseMove(sender, me);

            if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("UniformResourceLocator"))
            {
                e.Effect = DragDropEffects.Copy;
                _NowDragOver = true; // パネルにドラッグされてきた場合は、フラグを立てる
                if (_MouseOverItem != null)
                {
                    if (_MouseDownItemMoveFlg != 0)
                    {
                        Util.DDHSetDropDescription(e.Data, Util.DropImageType.DROPIMAGE_COPY, "ここにアイテム登録", null);
                    }
                    else if (_MouseOverItem.IsSubMenu || _MouseOverItem.IsTtl || _MouseOverItem.IsSepBreak)
                    {
                        Util.DDHSetDropDescription(e.Data, Util.DropImageType.DROPIMAGE_NONE, _MouseOverItem.Name, null);
                    }
                    else
                    {
                        Util.DDHSetDropDescription(e.Data, Util.DropImageType.DROPIMAGE_LINK, _MouseOverItem.Name + "で開く", null);
                    }
                }
                else
                {
                    Util.DDHSetDropDescription(e.Data, Util.DropImageType.DROPIMAGE_NONE, "NG", null);
                }

                Util.DDHTopmostDragWindow(e.Data);
                Util.DDHDragOver(e.Effect);
            }
            else
            {
                e.Effect = DragDropEffects.None;
                _NowDragOver = false;
            }
        }

        /// <summary>
        /// With a drop flag set, a new item is built from the first dropped file or from the URL
        /// text and passed to the edit dialog for insertion next to the hovered item. Without it,
        /// the data goes to the hovered item unless it is a submenu.
        /// </summary>
        private void CLaunchMenu_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Util.DDHDragDrop(e.Data, e.Effect);

            _NowDragOver = false;
            if (e.Data.GetDataPresent(DataFormats.FileDrop) == false && e.Data.GetDataPresent("UniformResourceLocator") == false)
            {
                return;
            }

            if (_MouseDownItemMoveFlg != 0)
            {
                Item.BaseItem itm;
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] filepath = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                    itm = new Item.BaseItem(CForm, filepath[0]);
                }
                else if (e.Data.GetDataPresent("UniformResourceLocator"))
                {
                    string url = e.Data.GetData(DataFormats.Text).ToString();
                    itm = new Item.BaseItem(CForm, 1, url, url, "", "");
                }
                else
                {
                    return;
                }
                CloseChildAll(false, true);
                DlgEditItem(itm, _MouseOverItem, _MouseDownItemMoveFlg);
            }
            else
            {
                if (_MouseOverItem != null)
                {
                    if (!_MouseOverItem.IsSubMenu)
                    {
                        _MouseOverItem.DragDrop(e.Data);
                    }
                }
            }
        }

        private void CLaunchMenu_DragLeave(object sender, System.EventArgs e)
        {
            Util.DDHDragLeave();
            _NowDragOver = false;
        }

        /// <summary>
        /// The modal dialog runs with deactivation suppressed. OK copies the edits back and, for an
        /// insertion, inserts the item both into this menu and into the backing list that holds the
        /// insert position. Abort removes the item from both. Either result re-lays out the menu,
        /// saves the item list, rebuilds the form's buttons, and then the menu is re-activated with
        /// a cleared selection.
        /// </summary>
        public void DlgEditItem(Item.BaseItem tgtitm, Item.BaseItem insert_positm = null, int insert_flag = 0)
        {
            bool insert = (insert_positm != null && insert_flag != 0);
            DlgItem dlg = new DlgItem(insert);
            dlg.SetEnv(tgtitm);
            _SkipDeactivateEvent = true;
            DialogResult dres = dlg.ShowDialog(this);
            if (dres == DialogResult.OK)
            {
                dlg.GetEnv(tgtitm);
                if (insert)
                {
                    CEnv.InsertItem(this.ItemList, insert_positm, insert_flag, tgtitm);
                    CEnv.InsertItem(CEnv.GetItemList(CEnv.ItemList, insert_positm), insert_positm, insert_flag, tgtitm);
                }
            }
            else if (dres == DialogResult.Abort)
            {
                CEnv.RemoveItm(tgtitm, this.ItemList);
                CEnv.RemoveItm(tgtitm);
            }
            if (dres == DialogResult.OK || dres == DialogResult.Abort)
            {
                RecalcItem(ParentItem, Location, true);
                this.Invalidate(false);
                CEnv.WriteXml_ItemList();
                CForm.ItemListChanged = false;
                CForm.InitBtnList(true);
            }

            _SkipDeactivateEvent = false;
            CMenuActive(true);
        }

        protected bool OpenSubMenu(Item.BaseItem itm, bool keyevt = false)
        {
            if (itm == null)
            {
                return false;
            }
            return OpenSubMenu(itm, itm.GetMenuItemList(), keyevt);
        }

        /// <summary>
        /// Replaces any open child with a new menu that inherits this menu's type, OwnerExec and
        /// ownership. Named function items and item types 8, 2 and 4 override that type. Init must
        /// come before adding items because it clears ItemList, and RecalcItem must come before
        /// ShowMenu, which positions by the computed size.
        /// </summary>
        protected bool OpenSubMenu(Item.BaseItem pitm, List<Item.BaseItem> itmlist, bool keyevt = false)
        {
            if (pitm == null) return false;

            StopMenuTimer();
            if (ChildMenu != null)
            {
                CloseChildAll(false, true);
            }

            CLaunchMenu ccm = new CLaunchMenu(CForm);
            ChildMenu = ccm;
            if (OwnerExec != null)
            {
                ccm.OwnerExec = OwnerExec;
            }
            ccm.Owner = this;
            ccm.ParentMenu = this;
            ccm.ParentItem = pitm;
            ccm.IsMenuType = IsMenuType;

            if (pitm is Item.FuncItem)
            {
                if (pitm.Name == "タスクリスト")
                {
                    ccm.IsMenuType = MenuType.Task;
                }
                else if (pitm.Name == "リソースモニター")
                {
                    ccm.IsMenuType = MenuType.Resmon;
                }
                else if (pitm.Name == "ボリュームコントロール")
                {
                    ccm.IsMenuType = MenuType.VolCtrl;
                }
                else if (pitm.Name == "スクリーンキャプチャー")
                {
                    ccm.IsMenuType = MenuType.ColPic;
                }
                else if (pitm.Type == 8)
                {
                    ccm.IsMenuType = MenuType.Normal;
                }
            }
            else if (pitm != null)
            {
                if (pitm.Type == 2 || pitm.Type == 4)
                {
                    ccm.IsMenuType = MenuType.Folder;
                }
            }

            // The child opens to the right of the item, or below it for bottom-menu items,
            // overlapping by 3 DPI-scaled px. For an item with MenuRect.Right 180, OffsetX 4 and
            // 100% scaling, its client x is 181.
            Point mpos;
            if (pitm.IsBtmMenu)
            {
                mpos = PointToScreen(new Point(pitm.MenuRect.Left +
                                               OffsetX -
                                               Util.ToDpiInt(3),
                                               pitm.MenuRect.Bottom +
                                               OffsetY -
                                               Util.ToDpiInt(3)));
            }
            else
            {
                mpos = PointToScreen(new Point(pitm.MenuRect.Right +
                                               OffsetX -
                                               Util.ToDpiInt(3),
                                               pitm.MenuRect.Top +
                                               OffsetY -
                                               Util.ToDpiInt(3)));
            }

            ccm.Init();
            if (itmlist != null && itmlist.Count > 0)
            {
                ccm.ItemList.AddRange(itmlist);
            }

            // While files are being dropped, a group also lists a separator and a registration
            // entry for the first file, with the group's item list in its Tag.
            if (pitm != null && pitm.IsGrp && CForm.DropFilePaths != null)     // ドロップ操作時にグループの上に乗った場合の追加メニュー
            {
                ccm.ItemList.Add(new Item.FuncItem(CForm, 10, "───（区切り）───", "", "", "") as Item.BaseItem);
                Item.FuncItem itm2 = new Item.FuncItem(CForm, 148, "このファイルをアイテム登録", CForm.DropFilePaths[0], "", "");
                itm2.Tag = itmlist;

                ccm.ItemList.Add(itm2);
            }
            ccm.RecalcItem(pitm, mpos);
            ccm.Invalidate();
            ccm.ShowMenu(this, mpos, Rectangle.Empty, keyevt);
            HideTtpMsg();
            return true;
        }

        /// <summary>
        /// A menu opened at the pointer shifts 2 px up and left so the pointer lies inside it. Clip
        /// menus place their tab item under the pointer instead: a tab at X 100, width 60, height
        /// 22 with offsets 4 gives a location 134 px left of and 26 px above the pointer.
        /// </summary>
        public void ShowMenu(Form pfrom, Point pt, Rectangle rcBody, bool keyevt = false, bool noactive = false)
        {
            _SkipDeactivateEvent = false;
            if (pt == Cursor.Position)
            {
                Location = new Point(pt.X - 2, pt.Y - 2);

                Item.BaseItem itm;
                switch (IsMenuType)
                {
                    case MenuType.Clip:
                        itm = GetItem(953);
                        if (itm != null)
                        {
                            Location = new Point(pt.X - (OffsetX + itm.MenuRect.X + (itm.MenuRect.Width / 2)), pt.Y - (OffsetY + itm.MenuRect.Height));
                        }
                        break;
                    case MenuType.ClipFix:
                        itm = GetItem(954);
                        if (itm != null)
                        {
                            Location = new Point(pt.X - (OffsetX + itm.MenuRect.X + (itm.MenuRect.Width / 2)), pt.Y - (OffsetY + itm.MenuRect.Height));
                        }
                        break;
                    case MenuType.VolCtrl:
                        Location = new Point(pt.X - (10 + Util.ToDpiInt(145)), pt.Y - 10);
                        break;
                }
            }
            else
            {
                Location = pt;
            }
            // If the menu would run off the bottom of the screen and there is room above the
            // point, it opens upwards from the point.
            Rectangle rc = System.Windows.Forms.Screen.FromPoint(pt).Bounds;
            if (Bottom > rc.Bottom && (pt.Y - rc.Y) > Height)
            {
                Location = new Point(Location.X, pt.Y - Height);
            }
            Util.InnerBounds(this, rc);
            // A main menu overlapping the body rectangle moves off it: to the left when vertical,
            // otherwise above, then to the right, then to the left, trying each in turn while it
            // still overlaps.
            if (rcBody != Rectangle.Empty && IsMainMenu == true && rcBody.IntersectsWith(this.Bounds))
            {
                Point btmpt = Location;
                if (CEnv.Vertical == true)
                {
                    if (rcBody.Right > Left)
                    {
                        Location = new Point(rcBody.Left - this.Width, btmpt.Y);
                        Util.InnerBounds(this, rc);
                    }
                }
                else
                {
                    if (rcBody.Bottom > Top)
                    {
                        Location = new Point(btmpt.X, rcBody.Top - this.Height);
                        Util.InnerBounds(this, rc);
                        if (rcBody.Top < Bottom)
                        {
                            Location = new Point(rcBody.Right, btmpt.Y);
                            Util.InnerBounds(this, rc);
                            if (rcBody.Right > Left)
                            {
                                Location = new Point(rcBody.Left - this.Width, btmpt.Y);
                                Util.InnerBounds(this, rc);
                            }
                        }
                    }
                }
            }
            else if (ParentMenu != null && ParentItem != null)
            {
                // A submenu covering its parent item is moved to open leftwards instead.
                Rectangle prc = ParentMenu.RectangleToScreen(ParentItem.MenuRect);
                if (prc.Bottom > Top && Left < prc.Right)
                {
                    Location = new Point(prc.Left - this.Width + _Margin + 2, Location.Y);
                    Util.InnerBounds(this, rc);
                }
            }

            if (ParentItem != null)
            {
                ParentItem.IsOpenMenu = true;
            }
            _SkipMouseMovePoint = Cursor.Position; // マウスイベントより先に表示動作している場合は現状の座標をポイントにする
            if (IsMenuType == MenuType.VolNotify) { Util.CenterForm(this, Cursor.Position); }

            // Menus with a shadow setting appear through FadeVisible, the rest by setting Visible
            // directly; VolNotify menus are not activated.
            if (!Visible)
            {
                if (CEnv.MenuShadow != 0) { FadeVisible = true; } else { Visible = true; }
            }
            if (noactive == false)
            {
                if (IsMenuType != MenuType.VolNotify)
                {
                    CMenuActive(false, -1);
                }
            }

            if (_TmInval != null)
            {
                _TmInval.Stop();
            }
            // Per-type follow-up after showing: keyboard-opened clip menus select their first
            // selectable item, VolCtrl selects its type 181 part, and Resmon and VolNotify start
            // their timers.
            switch (IsMenuType)
            {
                case MenuType.Clip:
                case MenuType.ClipFix:
                    {
                        if (keyevt)
                        {
                            SelectOverItem(GetNextItem(null));
                        }
                        break;
                    }

                case MenuType.VolCtrl:
                    {
                        SelectOverItem(GetItem(181));
                        break;
                    }

                case MenuType.Resmon:
                    {
                        if (_TmInval == null)
                        {
                            _TmInval = new System.Windows.Forms.Timer();
                            _TmInval.Tick += new System.EventHandler(TmInval_Tick);
                        }
                        _TmInval.Tag = new Item.BaseItem[] {
                            GetItem(351), GetItem(353), GetItem(354), GetItem(355)
                        };
                        _TmInval.Interval = 1000;
                        if (_TmInval.Enabled == false)
                        {
                            _TmInval.Start();
                        }
                        break;
                    }

                case MenuType.VolNotify:
                    {
                        if (_TmInval == null)
                        {
                            _TmInval = new System.Windows.Forms.Timer();
                            _TmInval.Tick += new System.EventHandler(TmInval_Tick);
                        }
                        _TmInval.Interval = 2000;
                        if (_TmInval.Enabled == false)
                        {
                            _TmInval.Start();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Resmon repaints only the four items captured in the Tag, or the whole menu if none were
        /// captured. VolNotify fades out on the first tick, 2 seconds after showing.
        /// </summary>
        private void TmInval_Tick(object sender, System.EventArgs e)
        {
            switch (IsMenuType)
            {
                case MenuType.Resmon:
                    {
                        if (_TmInval.Tag != null)
                        {
                            Item.BaseItem[] itms = (Item.BaseItem[])_TmInval.Tag;
                            foreach (Item.BaseItem itm in itms)
                            {
                                InvalidateRect(itm);
                            }
                        }
                        else
                        {
                            Invalidate();
                        }
                        break;
                    }
                case MenuType.VolNotify:
                    {
                        _TmInval.Stop();
                        FadeVisible = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds the final item list and lays it out: header rows, window title, folder sorting,
        /// then rectangles, columns, window size and scroll bar. pt only selects the screen whose
        /// height limits the menu. In resize mode the header rows are not inserted again, since
        /// they are already in ItemList.
        /// </summary>
        public void RecalcItem(Item.BaseItem pitm, Point pt, bool resizemode = false)
        {
            ParentItem = pitm;
            int sortid = 0;
            string folderpath = "null";

            if (pitm != null)
            {
                if (pitm.Type == 2 || pitm.Type == 4)
                {
                    folderpath = pitm.Path;
                }
            }

            if (pitm != null && !resizemode)
            {
                // For folder-like parents (types 2, 4 and 5), a type 7 title row is inserted
                // first. Its name comes from the parent, or for a ".." parent from the last path
                // segment; a root path such as C:\ has none, so the full path is used. A ".." row
                // to the parent directory follows when that directory exists.
                if (pitm.Type == 2 || pitm.Type == 4 || pitm.Type == 5)
                {
                    string fpath = "";
                    if (pitm.Name == "..")
                    {
                        fpath = System.IO.Path.GetFileName(pitm.Path);
                        if (fpath == null || fpath.Length == 0)
                        {
                            fpath = pitm.Path;
                        }
                    }
                    else
                    {
                        fpath = pitm.Name;
                    }
                    ItemList.Insert(0, new Item.FileItem(CForm, 7, fpath, pitm.Path, ""));
                    fpath = System.IO.Path.GetDirectoryName(pitm.Path);
                    if (System.IO.Directory.Exists(fpath))
                    {
                        ItemList.Insert(1, new Item.FileItem(CForm, (pitm.Type == 2 ? 2 : 5), "..", fpath, ""));
                    }
                    // The sort id comes from the parent's Prm only when this menu was not opened
                    // from a Folder menu; a stored choice in _SortHash overrides it below.
                    if (ParentMenu == null || ParentMenu.IsMenuType != MenuType.Folder)
                    {
                        sortid = Util.ToInt(pitm.Prm);
                    }
                }
                else
                {
                    // With DispTitleBar set, a type 102 parent gets a title row carrying the
                    // form's history list, and other pinnable parents of Normal menus get a title
                    // row with the parent's name and a copy of its icon.
                    if (CEnv.DispTitleBar && pitm.Type == 102)
                    {
                        Item.FuncItem fritm = new Item.FuncItem(CForm, 43, "タイトルバー", "", "", "");
                        fritm.ItemList = CForm.HistList;
                        ItemList.Insert(0, fritm);
                    }
                    else if (CEnv.DispTitleBar && !pitm.IsNotPin && IsMenuType == MenuType.Normal)
                    {
                        Item.FuncItem fritm = new Item.FuncItem(CForm, 52, pitm.Name, pitm.MenuIcon != null ? (Bitmap)pitm.MenuIcon.Clone() : null);
                        ItemList.Insert(0, fritm);
                    }
                }
            }

            if (IsClipMenu == true)
            {
                Text = Util.WND_TTL_CLIP;
            }
            else if (IsMenuType == MenuType.Folder)
            {
                if (_SortHash[folderpath] != null)
                {
                    sortid = (int)_SortHash[folderpath];
                }
                switch (sortid)
                {
                    case 0:
                        SortMode = 0;
                        SortOrder = true;
                        break;
                    case 1:
                        SortMode = 0;
                        SortOrder = false;
                        break;
                    case 2:
                        SortMode = 1;
                        SortOrder = true;
                        break;
                    case 3:
                        SortMode = 1;
                        SortOrder = false;
                        break;
                    default:
                        SortMode = 0;
                        SortOrder = true;
                        break;
                }
                // Sorts every entry after the title and, when present, "..", which keep their
                // places.
                int sidx = (ItemList.Count > 1 && ItemList[1].Name == "..") ? 2 : 1;
                ItemList.Sort(sidx, ItemList.Count - sidx, new Item.BaseItem.ItemComparer(SortMode, SortOrder));
            }
            else if (pitm != null)
            {
                Text = pitm.Name;
            }
            else
            {
                Text = Util.WND_TTL_MENU;
            }

            // Items are stacked top to bottom in columns. t_w is the widest item in the current
            // column, t_h the tallest column so far, and x the left edge of the current column.
            Graphics g = CreateGraphics();
            Rectangle rc = System.Windows.Forms.Screen.FromPoint(pt).Bounds;
            int maxheight = rc.Height - CEnv.MenuHeight;
            bool haveTitle = false;
            int x = 0;
            int y = 0;
            int itm_h = 0;
            int itm_w = 0;
            int t_w = 0;
            int t_h = 0;
            int maxwidth = Util.ToDpiInt(CEnv.MenuWidthMax);
            int rgrpidx = 0;

            TitleItem = null;
            for (int i = 0; i < ItemList.Count; i++)
            {
                Item.BaseItem itm = ItemList[i];
                itm.PMenu = this;
                if (itm.IsTtl)
                {
                    TitleItem = itm;
                }
                switch (itm.Type)
                {
                    // A group separator ends a column: the finished column's items get a common
                    // width, the separator becomes a _SepHeight-wide bar to its right, and the
                    // next column starts after the bar, just below the title row.
                    case 14:    // GroupSepItem
                    case 923:   // WClipItem
                        {
                            // 後始末
                            haveTitle = true;
                            ResetWidth(ItemList, rgrpidx, i - 1, t_w, false);
                            itm.MenuRect = new Rectangle(x + t_w, 0, _SepHeight, 0);
                            rgrpidx = i + 1;
                            x = itm.MenuRect.Right;
                            y = (TitleItem != null) ? TitleItem.MenuRect.Height : 0;
                            t_w = 0;
                            continue;
                        }
                    case 10:    // SepItem
                    case 922:
                        {
                            itm_h = _SepHeight;
                            break;
                        }
                    // Types 351 to 355 and 181 take their measured size without icon space, and
                    // ResetWidth later leaves their width alone.
                    case 351:
                    case 352:
                    case 353:
                    case 354:
                    case 355:
                    case 181:
                        {
                            Size sz = itm.MeasureText(g, CEnv.MenuFont);
                            itm_h = sz.Height;
                            itm_w = sz.Width;
                            break;
                        }
                    default:
                        {
                            Size sz = itm.MeasureText(g, CEnv.MenuFont);
                            itm_w = CEnv.MenuMainIconWidth(itm) + sz.Width + CEnv.MenuSubIconWidth;
                            itm_h = Math.Max(sz.Height, CEnv.MenuHeight);
                            break;
                        }
                }
                itm_w = Math.Min(itm_w, maxwidth);
                itm.MenuRect = new Rectangle(x, y, itm_w, itm_h);
                y += itm_h;
                t_w = Math.Max(itm_w, t_w);
                t_h = Math.Max(y, t_h);
            }

            g.Dispose();
            // A scroll bar is needed only when the content is taller than the screen height minus
            // one menu row, and never for multi-column menus.
            bool needSbar = t_h > maxheight;
            if (haveTitle == true)
            {
                needSbar = false;
            }
            // A top-level single-column clip menu gets a fixed width of 18 menu rows, for example
            // 396 px when MenuHeight is 22.
            if (ParentMenu == null)
            {
                if (IsClipMenu == true && haveTitle == false)
                {
                    t_w = CEnv.MenuHeight * 18;
                }
            }
            ResetWidth(ItemList, rgrpidx, ItemList.Count - 1, t_w, needSbar);
            // With a first column 150 wide, a 7 px separator and a second column 120 wide, x is
            // 157 and wid 277, so the client width is 285 with a margin of 4.
            int wid = x + t_w + ((needSbar) ? VsbrMenu.Width : 0);
            int hgt = Math.Min(t_h, maxheight);
            ClientSize = new Size(wid + _Margin * 2, hgt + _Margin * 2);

            if (TitleItem != null)
            {
                TitleItem.MenuRect = new Rectangle(TitleItem.MenuRect.X, TitleItem.MenuRect.Y, wid, TitleItem.MenuRect.Height);
                TitleItem.CreatePart(this);
            }
            if (haveTitle == true)
            {
                ResetHeight(ItemList, hgt, (TitleItem != null) ? TitleItem.MenuRect.Height : 0);
            }

            // Maximum t_h - 1 with LargeChange hgt gives scroll values from 0 to t_h - hgt; for
            // t_h 900 and hgt 700 that is 0 to 200. The bar sits below the title row.
            if (needSbar == true)
            {
                VsbrMenu.Minimum = 0;
                VsbrMenu.Maximum = t_h - 1;
                VsbrMenu.SmallChange = CEnv.MenuHeight;
                VsbrMenu.LargeChange = hgt;
                VsbrMenu.Value = 0;
                int pheight = (TitleItem != null) ? TitleItem.MenuRect.Height : 0;
                VsbrMenu.Bounds = new Rectangle(wid + _Margin - (VsbrMenu.Width + 1), pheight + 1, VsbrMenu.Width, hgt - pheight);
                VsbrMenu.Visible = true;
            }
            else
            {
                VsbrMenu.Visible = false;
                VsbrMenu.Minimum = 0;
                VsbrMenu.Maximum = 0;
                VsbrMenu.Value = 0;
            }
            // A pinned menu tells its type 144 part again after every relayout, since the parts
            // were recreated.
            if (IsHold)
            {
                Item.BaseItem holditm = GetItem(144);
                if (holditm != null)
                {
                    holditm.HoldMenu(this, true);
                }
            }
        }

        /// <summary>
        /// Called on a worker task from Draw. It loads each missing icon at the configured size,
        /// stops as soon as the menu is closing or disposed, and repaints the item when the menu is
        /// visible.
        /// </summary>
        private void TaskGetIcon(List<Item.BaseItem> itmlist)
        {
            if (itmlist == null)
            {
                return;
            }
            foreach (Item.BaseItem itm in itmlist)
            {
                if (IsClosing || this.IsDisposed)
                {
                    return;
                }
                if (itm.MenuIcon == null)
                {
                    itm.MenuIcon = itm.GetIcon(CEnv.MenuIconSize);
                    itm._ReadMenuIcon = true;
                    if (this.Visible)
                    {
                        InvalidateRect(itm);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the common width to the inclusive index range and rebuilds each item's parts for
        /// it; titles and types 351 to 355 keep their own width.
        /// </summary>
        private void ResetWidth(List<Item.BaseItem> itmlist, int sidx, int eidx, int t_w, bool needSbar)
        {
            for (int idx = sidx; idx <= eidx; idx++)
            {
                Item.BaseItem itm = itmlist[idx];
                if (itm.Type == 351 || itm.Type == 352
                    || itm.Type == 353 || itm.Type == 354 || itm.Type == 355
                    || itm.IsTtl)
                {
                    continue;
                }
                itm.MenuRect = new Rectangle(itm.MenuRect.X, itm.MenuRect.Y, t_w, itm.MenuRect.Height);
                itm.CreatePart(this);
            }
        }

        /// <summary>
        /// Stretches column separators from below the title, whose height is passed as sbar_h, to
        /// the bottom of the item area.
        /// </summary>
        private void ResetHeight(List<Item.BaseItem> itmlist, int t_h, int sbar_h = 0)
        {
            foreach (Item.BaseItem itm in itmlist)
            {
                if (itm.Type == 14 || itm.Type == 923)
                {
                    itm.MenuRect.Y = sbar_h;
                    itm.MenuRect.Height = t_h - sbar_h;
                }
            }
        }

        /// <summary>
        /// Returns the first item or first-level part with the given type, checking each item
        /// before its parts, or null when there is none.
        /// </summary>
        public Item.BaseItem GetItem(int type)
        {
            if (ItemList == null || ItemList.Count == 0)
            {
                return null;
            }
            foreach (Item.BaseItem itm in ItemList)
            {
                if (itm.Type == type)
                {
                    return itm;
                }
                if (itm.PartList != null && itm.PartList.Count > 0)     // パートのヒットテストを追加
                {
                    foreach (Item.BaseItem p in itm.PartList)
                    {
                        if (p.Type == type)
                        {
                            return p;
                        }
                    }
                }
            }
            return null;
        }
        public Item.BaseItem GetItem(Point pt)
        {
            return GetItem(pt.X, pt.Y);
        }
        /// <summary>
        /// x and y are in scrolled item space. Above the scroll bar's top edge, OffsetY is added
        /// back and the title's parts, then the title itself, are tested unscrolled. Everything
        /// else is searched from the end of the list, so a later entry wins where rectangles
        /// overlap, and a hit part is returned in place of its item.
        /// </summary>
        public Item.BaseItem GetItem(int x, int y)
        {
            if (ItemList == null || ItemList.Count == 0)
            {
                return null;
            }
            if (TitleItem != null && VsbrMenu.Top > y + OffsetY)
            {
                foreach (Item.BaseItem c in TitleItem.PartList.Reverse<Item.BaseItem>())
                {
                    if (c.MenuRect.Contains(x, y + OffsetY))
                    {
                        return c;
                    }
                }
                return TitleItem;
            }
            foreach (Item.BaseItem itm in ItemList.Reverse<Item.BaseItem>())
            {
                if (itm.MenuRect.Contains(x, y))
                {
                    if (itm.PartList != null && itm.PartList.Count > 0)     // パートのヒットテストを追加
                    {
                        foreach (Item.BaseItem p in itm.PartList.Reverse<Item.BaseItem>())
                        {
                            if (p.MenuRect.Contains(x, y))
                            {
                                return p;
                            }
                        }
                    }
                    return itm;
                }
            }
            return null;
        }

        private Item.BaseItem GetNextItem(Item.BaseItem itm)
        {
            return GetNextItem(itm, 1);
        }
        /// <summary>
        /// Steps through the list with wrap-around, and when starting from null begins at the first
        /// entry. Unselectable titles and separators are skipped by recursion, so the list needs at
        /// least one selectable entry.
        /// </summary>
        private Item.BaseItem GetNextItem(Item.BaseItem itm, int add)
        {
            Item.BaseItem nextitm = null;
            if (itm == null)
            {
                nextitm = ItemList[0];
            }
            else
            {
                int idx = ItemList.IndexOf(itm) + add;
                if (idx < 0)
                {
                    idx = ItemList.Count - 1;
                }
                else if (idx >= ItemList.Count)
                {
                    idx = 0;
                }
                nextitm = ItemList[idx];
            }
            if (nextitm.IsTtlNotSel || nextitm.IsSepBreak)
            {
                return GetNextItem(nextitm, add);
            }
            return nextitm;
        }

        /// <summary>
        /// Scans from the end down to index 1, so the first entry is never returned. It finds the
        /// lowest item whose horizontal span contains pt.X and whose bottom lies above pt.Y, which
        /// is the last item above the pointer in that column.
        /// </summary>
        private Item.BaseItem GetBeforeItem(Point pt)
        {
            if (ItemList == null || ItemList.Count == 0)
            {
                return null;
            }
            for (int i = ItemList.Count - 1; i > 0; i--)
            {
                Item.BaseItem itm = ItemList[i];
                if (itm.MenuRect.Left < pt.X && pt.X < itm.MenuRect.Right && itm.MenuRect.Bottom < pt.Y)
                {
                    return itm;
                }
            }
            return null;
        }
        /// <summary>
        /// Titles, and parts whose Tag is a title, are unscrolled; other items use the scroll
        /// offset. The rectangle grows 2 px on every side to cover drawing just outside the item.
        /// </summary>
        public void InvalidateRect(Item.BaseItem itm)
        {
            if (itm == null)
            {
                return;
            }
            Rectangle rc;
            if (itm.IsTtl || (itm.Tag is Item.BaseItem && ((Item.BaseItem)itm.Tag).IsTtl))    // タイトルから呼ばれた時
            {
                rc = new Rectangle(itm.MenuRect.X + OffsetX, itm.MenuRect.Y + OffsetYCmt, itm.MenuRect.Width, itm.MenuRect.Height);
            }
            else    // それ以外
            {
                rc = new Rectangle(itm.MenuRect.X + OffsetX, itm.MenuRect.Y + OffsetY, itm.MenuRect.Width, itm.MenuRect.Height);
            }
            rc.Inflate(2, 2);
            Invalidate(rc, false);
        }

        /// <summary>
        /// Only shifted by the scrolled offset, with no extra border.
        /// </summary>
        public void InvalidateRect(Rectangle rect)
        {
            Rectangle rc = new Rectangle(rect.X + OffsetX, rect.Y + OffsetY, rect.Width, rect.Height);
            Invalidate(rc, false);
        }

        /// <summary>
        /// Repaints this menu and every menu above and below it in the chain.
        /// </summary>
        public void InvalidateAllMenu()
        {
            Invalidate();
            if (ParentMenu != null)
            {
                ParentMenu.InvalidateParentMenu();
            }
            if (ChildMenu != null)
            {
                ChildMenu.InvalidateChildMenu();
            }
        }

        public void InvalidateParentMenu()
        {
            Invalidate();
            if (ParentMenu != null)
            {
                ParentMenu.InvalidateParentMenu();
            }
        }

        public void InvalidateChildMenu()
        {
            Invalidate();
            if (ChildMenu != null)
            {
                ChildMenu.InvalidateChildMenu();
            }
        }

        private void CLaunchMenu_Paint(object sender, PaintEventArgs e)
        {
            Draw(e.Graphics, e.ClipRectangle, ItemList);
        }
        /// <summary>
        /// Converts the clip rectangle to item space and draws the title always and other items
        /// only when they intersect it and are not scrolled under the title. The hovered item also
        /// receives the drop flag so it can draw the insert marker.
        /// </summary>
        public void Draw(Graphics g, Rectangle clipRect, List<Item.BaseItem> itmList)
        {
            Rectangle rcClip = new Rectangle(clipRect.X - OffsetX, clipRect.Y - OffsetY, clipRect.Width, clipRect.Height);
            g.FillRectangle(CEnv.BrBack, 0, 0, ClientSize.Width, ClientSize.Height);

            List<Item.BaseItem> drawlist = new List<Item.BaseItem>();
            foreach (Item.BaseItem itm in ItemList.Reverse<Item.BaseItem>())
            {
                Point ofspos;
                if (itm.IsTtl)
                {
                    ofspos = OffsetPosCmt;
                    Rectangle rc2 = new Rectangle(itm.MenuRect.X + ofspos.X, itm.MenuRect.Y + ofspos.Y, itm.MenuRect.Width, itm.MenuRect.Height);
                    if (_MouseDownItem == itm)
                    {
                        itm.DrawMenu(g, rc2, Util.MouseStat.Down);
                    }
                    else if (_MouseOverItem == itm)
                    {
                        itm.DrawMenu(g, rc2, Util.MouseStat.Over);
                    }
                    else
                    {
                        itm.DrawMenu(g, rc2, Util.MouseStat.None);
                    }
                    DrawPartList(g, ofspos, itm.PartList);
                }
                else
                {
                    if (rcClip.IntersectsWith(itm.MenuRect) == false || (TitleItem != null && TitleItem.MenuRect.Bottom > itm.MenuRect.Bottom + OffsetY))
                    {
                        continue;   // 見えてないんだからスルー。
                    }
                    ofspos = OffsetPos;
                    Rectangle rc2 = new Rectangle(itm.MenuRect.X + ofspos.X, itm.MenuRect.Y + ofspos.Y, itm.MenuRect.Width, itm.MenuRect.Height);
                    if (_MouseDownItem == itm)
                    {
                        itm.DrawMenu(g, rc2, Util.MouseStat.Down);
                    }
                    else if (_MouseOverItem == itm)
                    {
                        itm.DrawMenu(g, rc2, Util.MouseStat.Over, _MouseDownItemMoveFlg);
                    }
                    else
                    {
                        itm.DrawMenu(g, rc2, Util.MouseStat.None);
                    }
                    DrawPartList(g, ofspos, itm.PartList);
                }
                // Items whose icons are still unread are collected in list order, since inserting
                // at the front undoes the reversed loop. They are marked as read so later paints
                // do not queue them again, and they are loaded on a worker task when DispMenuIcon
                // is 1.
                if (itm.IsOwngetIcon == false && itm._ReadMenuIcon == false)
                {
                    drawlist.Insert(0, itm);
                    itm._ReadMenuIcon = true;
                }
            }
            // Theme 4 draws no border.
            if (CEnv.ThemaColor != 4)
            {
                g.DrawRectangle(CEnv.PenBorder, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
            if (CEnv.DispMenuIcon == 1 && drawlist.Count > 0)
            {
                Task.Run(() =>
                {
                    TaskGetIcon(drawlist);
                });
            }
        }
        public void DrawPartList(Graphics g, Point ofspos, List<Item.BaseItem> itmList)
        {
            if (itmList == null || itmList.Count == 0)
            {
                return;
            }
            foreach (Item.BaseItem itm in itmList)
            {
                Rectangle rc = new Rectangle(itm.MenuRect.X + ofspos.X, itm.MenuRect.Y + ofspos.Y, itm.MenuRect.Width, itm.MenuRect.Height);
                if (_MouseDownItem == itm)
                {
                    itm.DrawPart(g, rc, Util.MouseStat.Down);
                }
                else if (_MouseOverItem == itm)
                {
                    itm.DrawPart(g, rc, Util.MouseStat.Over);
                }
                else
                {
                    itm.DrawPart(g, rc, Util.MouseStat.None);
                }
            }
        }

        int _TtpImgSize = 400;
        int _TtpMargin = 3;

        /// <summary>
        /// Sizes the owner-drawn tooltip: the bold title over the text, plus an optional picture
        /// below and a 3 px margin on each side. The previous picture is disposed first.
        /// </summary>
        private void TtpMsg_Popup(object sender, System.Windows.Forms.PopupEventArgs e)
        {
            if (CEnv.DispToolTip == 2)
            {
                if (TtpMsg.Tag is Image)
                {
                    ((Image)TtpMsg.Tag).Dispose();
                    TtpMsg.Tag = null;
                }
                if (_MouseOverItem == null)
                {
                    return;
                }

                try
                {
                    Size boxSize = new Size(0, 0);
                    System.Drawing.Image img;
                    using (System.Drawing.Graphics g = this.CreateGraphics())
                    {
                        TextFormatFlags flags = TextFormatFlags.VerticalCenter;
                        Size sizeTitle;
                        using (System.Drawing.Font titleFont = new System.Drawing.Font(
                                                                 SystemFonts.StatusFont.Name,
                                                                 SystemFonts.StatusFont.Size,
                                                                 System.Drawing.FontStyle.Bold))
                        {
                            sizeTitle = TextRenderer.MeasureText(g, TtpMsg.ToolTipTitle, titleFont, new Size(Int32.MaxValue, Int32.MaxValue), flags);
                        }
                        Size sizeText = TextRenderer.MeasureText(g, TtpMsg.GetToolTip(e.AssociatedControl), SystemFonts.StatusFont, new Size(Int32.MaxValue, Int32.MaxValue), flags);
                        boxSize.Width = Math.Max(sizeTitle.Width, sizeText.Width);
                        boxSize.Height = sizeTitle.Height + sizeText.Height;
                    }
                    // ツールチップに画像を表示する
                    img = null;
                    // Type 912 shows the clip item's image and image files are loaded from their
                    // path. A clone is stored in the Tag, so a loaded file image is disposed here,
                    // while a clip item's own image is left alone.
                    if (_MouseOverItem.Type == 912)
                    {
                        img = (_MouseOverItem as Item.ClipItem).ClipImg;
                    }
                    else if (_MouseOverItem.IsImageFile)
                    {
                        img = Util.GetImage(_MouseOverItem.Path);
                    }
                    // 大きい画像は条件に応じて縮小する
                    if (img != null)
                    {
                        // The longer side is scaled down to 400 px; a 1600 by 900 image gives r
                        // 0.25 and shows at 400 by 225.
                        float r = 1;
                        if (Math.Max(img.Width, img.Height) > _TtpImgSize)
                        {
                            r = (float)_TtpImgSize / Math.Max(img.Width, img.Height);
                        }
                        Size pictSize = new Size((int)(img.Width * r), (int)(img.Height * r));
                        boxSize.Width = Math.Max(boxSize.Width, pictSize.Width);
                        boxSize.Height = (boxSize.Height + pictSize.Height);

                        TtpMsg.Tag = img.Clone();
                        if (_MouseOverItem.IsImageFile)
                        {
                            img?.Dispose();
                        }
                    }
                    // ツールチップのサイズに余白を追加する
                    boxSize.Width += (_TtpMargin * 2);
                    boxSize.Height += (_TtpMargin * 2);
                    e.ToolTipSize = boxSize;
                }
                catch (Exception ex)
                {
                    Util.WriteErr(this.GetType().Name + "." + MethodInfo.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// Draws in the order TtpMsg_Popup sized for: title at the margin, text below it, then the
        /// stored picture scaled by the same rule.
        /// </summary>
        private void TtpMsg_Draw(object sender, System.Windows.Forms.DrawToolTipEventArgs e)
        {
            //ToolTipの背景を描く 
            e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Info, e.Bounds);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter;
            Size titleSize;
            Rectangle sizeRect;
            using (System.Drawing.Font titleFont = new System.Drawing.Font(
                                                     SystemFonts.StatusFont.Name,
                                                     SystemFonts.StatusFont.Size,
                                                     System.Drawing.FontStyle.Bold))
            {
                titleSize = TextRenderer.MeasureText(e.Graphics, TtpMsg.ToolTipTitle, titleFont, new Size(Int32.MaxValue, Int32.MaxValue), flags);
                sizeRect = new Rectangle(_TtpMargin, _TtpMargin, titleSize.Width, titleSize.Height);
                //タイトルを描く 
                TextRenderer.DrawText(e.Graphics, TtpMsg.ToolTipTitle, titleFont, sizeRect, System.Drawing.SystemColors.InfoText, TextFormatFlags.VerticalCenter);
            }

            Size textSize = TextRenderer.MeasureText(e.Graphics, TtpMsg.GetToolTip(e.AssociatedControl), SystemFonts.StatusFont, new Size(Int32.MaxValue, Int32.MaxValue), flags);
            sizeRect = new Rectangle(_TtpMargin, _TtpMargin + titleSize.Height, textSize.Width, textSize.Height);
            //ToolTipのテキストを描く 
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, System.Drawing.SystemFonts.StatusFont, sizeRect, System.Drawing.SystemColors.InfoText, TextFormatFlags.VerticalCenter);

            System.Drawing.Image img = TtpMsg.Tag as Image;
            if (img != null)
            {
                float r = 1;
                if ((Math.Max(img.Width, img.Height)) > _TtpImgSize)
                {
                    r = (float)_TtpImgSize / Math.Max(img.Width, img.Height);
                }
                sizeRect = new Rectangle(_TtpMargin, _TtpMargin + titleSize.Height + textSize.Height, (int)(img.Width * r), (int)(img.Height * r));
                e.Graphics.DrawImage((Image)TtpMsg.Tag, sizeRect);
            }
        }

        public bool ImageOnlyFlag
        {
            get
            {
                return _ImageOnlyFlag;
            }
        }
        /// <summary>
        /// Only a top-level Clip menu toggles the filter, and it reopens the menu at page 1 so the
        /// list is rebuilt.
        /// </summary>
        public void ImageOnlyFilter()
        {
            if (IsMenuType == MenuType.Clip && ParentMenu == null)
            {
                _ImageOnlyFlag = !_ImageOnlyFlag;
                CForm.OpenClipMenu(Location, Rectangle.Empty, true, 0, 1);
            }
        }

        public bool IsTbxSearchVisible
        {
            get
            {
                return TbxSearch.Visible;
            }
        }
        public string TbxSearchText
        {
            get
            {
                return TbxSearch.Text;
            }
        }

        /// <summary>
        /// Styles the box from the environment and, when an item is given, binds it and places it
        /// over the item's text area after the main icon. It is centred vertically, its width is
        /// reduced by the main icon width and twice the sub icon width, and its position includes
        /// _Margin.
        /// </summary>
        public void ShowSearchTbx(Item.BaseItem itm = null, bool disp = true)
        {

            TbxSearch.Font = CEnv.MenuFont;
            TbxSearch.ForeColor = CEnv.ColorText;
            TbxSearch.BackColor = CEnv.ColorBack;

            if (itm != null)
            {
                TbxSearch.Tag = itm;
                int widinc = CEnv.MenuMainIconWidth(itm);
                TbxSearch.Bounds = new Rectangle(itm.MenuRect.Left + widinc + _Margin + 3,
                                                 itm.MenuRect.Top + _Margin + (itm.MenuRect.Height - TbxSearch.Height) / 2,
                                                 itm.MenuRect.Width - (widinc + CEnv.MenuSubIconWidth * 2),
                                                 itm.MenuRect.Height);
            }

            if (disp)
            {
                TbxSearch.Visible = true;
                TbxSearch.Focus();
            }
        }
        public void HideSearchTbx(bool clstxt, bool movefocus)
        {
            if (clstxt)
            {
                TbxSearch.Text = "";
                TbxSearch.Tag = null;
            }
            TbxSearch.Visible = false;
            if (movefocus)
            {
                Focus();
            }
        }
        /// <summary>
        /// Clearing non-empty text raises TextChanged, which reopens a top-level Clip menu; the
        /// explicit reopen covers the empty case, where no TextChanged fires.
        /// </summary>
        public void ClsSearchTbx()
        {
            if (_ImageOnlyFlag == true)
            {
                _ImageOnlyFlag = false;
                if (TbxSearch.Text.Length == 0)
                {
                    CForm.OpenClipMenu(Location, Rectangle.Empty, true, 0, 1);
                }
            }
            TbxSearch.Text = "";
        }

        /// <summary>
        /// Enter and Escape characters are swallowed so the box does not process them.
        /// </summary>
        private void TbxSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((int)e.KeyChar == (int)'\r' || (int)e.KeyChar == 27)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// While the box is hidden, keys go to the menu. Escape hides it but keeps the text,
        /// navigation keys hide it and are then handled by the menu, and caret keys stay in the
        /// box.
        /// </summary>
        private void TbxSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (TbxSearch.Visible == false)
            {
                CLaunchMenu_PreviewKeyDown(this, e);
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    HideSearchTbx(false, true);
                    break;
                case Keys.Tab:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Up:
                case Keys.Down:
                    HideSearchTbx(false, true);
                    CLaunchMenu_PreviewKeyDown(this, e);
                    break;
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Right:
                    break;
            }
        }

        /// <summary>
        /// Each edit reopens a top-level Clip menu at page 1, which rebuilds the list from the
        /// current box text.
        /// </summary>
        private void TbxSearch_TextChanged(object sender, EventArgs e)
        {
            if (IsMenuType == MenuType.Clip && ParentMenu == null)
            {
                CForm.OpenClipMenu(Location, Rectangle.Empty, true, 0, 1);
            }
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The one-second intervals set in InitializeComponent are replaced by the system menu
        /// delay before each start.
        /// </summary>
        private System.Windows.Forms.Timer TmMClose;
        private System.Windows.Forms.Timer TmMOpen;
        private System.Windows.Forms.VScrollBar VsbrMenu;
        private System.Windows.Forms.TextBox TbxSearch;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を破棄しない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TmMClose = new System.Windows.Forms.Timer(this.components);
            this.TmMOpen = new System.Windows.Forms.Timer(this.components);
            this.VsbrMenu = new System.Windows.Forms.VScrollBar();
            this.TbxSearch = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // TtpMsg
            // 
            this.TtpMsg.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.TtpMsg_Draw);
            this.TtpMsg.Popup += new System.Windows.Forms.PopupEventHandler(this.TtpMsg_Popup);
            // 
            // TmMClose
            // 
            this.TmMClose.Interval = 1000;
            this.TmMClose.Tick += new System.EventHandler(this.TmMClose_Tick);
            // 
            // TmMOpen
            // 
            this.TmMOpen.Interval = 1000;
            this.TmMOpen.Tick += new System.EventHandler(this.TmMOpen_Tick);
            // 
            // VsbrMenu
            // 
            this.VsbrMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.VsbrMenu.Location = new System.Drawing.Point(165, 00);
            this.VsbrMenu.Name = "VsbrMenu";
            this.VsbrMenu.Size = new System.Drawing.Size(15, 230);
            this.VsbrMenu.TabIndex = 0;
            this.VsbrMenu.Scroll += new System.Windows.Forms.ScrollEventHandler(this.VsbrMenu_Scroll);
            this.VsbrMenu.ValueChanged += new System.EventHandler(this.VsbrMenu_ValueChanged);
            this.VsbrMenu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VsbrMenu_KeyDown);
            this.VsbrMenu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VsbrMenu_KeyPress);
            this.VsbrMenu.MouseEnter += new System.EventHandler(this.VsbrMenu_MouseEnter);
            this.VsbrMenu.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.VsbrMenu_PreviewKeyDown);
            // 
            // TbxSearch
            // 
            this.TbxSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TbxSearch.Location = new System.Drawing.Point(5, 5);
            this.TbxSearch.Name = "TbxSearch";
            this.TbxSearch.Size = new System.Drawing.Size(120, 12);
            this.TbxSearch.TabIndex = 1;
            this.TbxSearch.Visible = false;
            this.TbxSearch.TextChanged += new System.EventHandler(this.TbxSearch_TextChanged);
            this.TbxSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TbxSearch_KeyPress);
            this.TbxSearch.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TbxSearch_PreviewKeyDown);
            // 
            // CLaunchMenu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(180, 230);
            this.Controls.Add(this.TbxSearch);
            this.Controls.Add(this.VsbrMenu);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CLaunchMenu";
            this.Text = "CLaunchMenu";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.CLaunchMenu_Activated);
            this.Deactivate += new System.EventHandler(this.CLaunchMenu_Deactivate);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.CLaunchMenu_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.CLaunchMenu_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.CLaunchMenu_DragOver);
            this.DragLeave += new System.EventHandler(this.CLaunchMenu_DragLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CLaunchMenu_Paint);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CLaunchMenu_KeyPress);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.CLaunchMenu_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CLaunchMenu_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CLaunchMenu_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CLaunchMenu_MouseUp);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.CLaunchMenu_PreviewKeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
