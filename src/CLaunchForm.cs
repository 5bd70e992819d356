/*
 * Implements the launcher form's pointer, tray-icon, drag-and-drop and menu handling, and builds
 * and opens its left, right and right-right menus. Mouse and drag movement hit-test the cursor
 * with GetItem and pass the result to SelectOverItem, which tracks the hovered item in
 * _MouseOverItem and repaints the old and new item rectangles. A press stores the item in
 * _MouseDownItem, and a release runs BtnExec only when it lands on that same object. Hovering a
 * submenu item arms the TmMOpen timer with that item in its Tag, and the Tick opens the submenu
 * only if the cursor is still on it. Every menu is created lazily and then shown through OpenMenu.
 * CloseAllMenu also clears _DropFilePaths, which decides whether OpenLMenu adds the
 * item-registration entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CLaunch2.Item;

namespace CLaunch2
{
    public partial class CLaunchForm : BaseForm									// WinForm：CLaunch本体
    {
        #region イベント関連
        #region マウスイベント
        #region FormMouse*：フォーム
        /// <summary>
        /// Passes the item already tracked by MouseMove to ChgTtpMsg again, so the tooltip is
        /// refreshed even though the hovered item has not changed.
        /// </summary>
        private void CLaunchForm_MouseHover(object sender, EventArgs e)
        {
            ChgTtpMsg(_MouseOverItem);
        }

        private void CLaunchForm_MouseEnter(object sender, EventArgs e)
        {
            // While a modifier key is held and more than 500 ms have passed since
            // _KeyMouDispTickCount, it only clears FadeVisible and skips the reset below. A 600 ms
            // gap returns early and a 300 ms gap falls through. The int subtraction still gives
            // the right gap when Environment.TickCount wraps.
            if (IsModkey && (Environment.TickCount - _KeyMouDispTickCount) > 500)
            {
                FadeVisible = false; //蛍光灯の明かりを消したくない時があるので、隠さないように
                return;
            }
            // DragEnter calls the same pair. MouseLeave and DragLeave reverse it by calling
            // SetOpacityWnd(true).
            SetOpacityWnd(false);
            SetSideHide(false);
        }

        private void CLaunchForm_MouseLeave(object sender, EventArgs e)
        {
            // Clearing the hover repaints the item that was highlighted and updates the tooltip
            // for "no item".
            SelectOverItem(null);
            SetOpacityWnd(true);
        }

        /// <summary>
        /// マウスが移動したときのイベント
        /// </summary>
        private void CLaunchForm_MouseMove(object sender, MouseEventArgs e)
        {
            // The hit-test is skipped while an item is already hovered and the cursor has not
            // moved, because DragOver re-enters here on every drag message. With no hovered item,
            // the same point is tested again.
            if (_MouseOverItem != null && _SkipMouseMovePoint == Cursor.Position) return;
            _SkipMouseMovePoint = Cursor.Position;
            // Hit-testing uses Cursor.Position rather than e.X/e.Y, so the coordinates in the
            // MouseEventArgs that DragOver builds do not affect the result.
            BaseItem b = GetItem(PointToClient(Cursor.Position));
            SelectOverItem(b);
            // With OnMouseMenu enabled, hovering arms the submenu timer with a 15 ms delay instead
            // of the system menu delay. It is not armed while IsSideAct is set or the command box
            // has focus.
            if (CEnv.OnMouseMenu && !IsSideAct && !IsCmdBoxFocused) TmMOpen_Proc(false, 15);
        }
        /// <summary>
        /// マウスボタンをクリックしたときのイベント
        /// </summary>
        private void CLaunchForm_MouseDown(object sender, MouseEventArgs e)
        {
            // The pending submenu timer is stopped first, so a submenu armed by hovering does not
            // pop up after the click.
            TmMOpen_Stop();
            // クリック時は現在開いている全てのメニューを閉じる
            CloseAllMenu();
            //
            SelectDownItem(GetItem(e.X, e.Y));
            // Only the left button can start a window drag. Other buttons keep the pressed item
            // for MouseUp.
            if (e.Button == MouseButtons.Left)
            {
                // Because && binds tighter than ||, this reads as "pressed item is type 101, or
                // nothing is under the cursor".
                if (_MouseDownItem != null && _MouseDownItem.Type == 101 //置いてあるアイテムが背景か 
                    || _MouseDownItem == null)   //置いてある自身のアイテムがなくても
                {
                    Util.ReleaseCapture();
                    // Sending WM_NCLBUTTONDOWN with HTCAPTION after releasing mouse capture makes
                    // Windows treat the press as a title-bar drag, so a left press on the
                    // background or on empty space moves the window. ReleaseCapture must come
                    // first, or the form keeps the capture and the drag never starts.
                    Util.SendMessage(Handle, Util.WM_NCLBUTTONDOWN, (IntPtr)Util.HTCAPTION, IntPtr.Zero);
                    // _MouseDownItem is cleared directly, without SelectDownItem, and the old
                    // rectangle is repainted. The following MouseUp then finds no matching pressed
                    // item and runs no action after the drag.
                    var itm = _MouseDownItem;
                    _MouseDownItem = null;
                    //フォーム上の隠れている背景部分をクリックしても、ボタンを表示させる
                    InvalidateRect(itm);
                }
            }
        }
        /// <summary>
        /// マウスボタンを離した時のイベント
        /// </summary>
        private void CLaunchForm_MouseUp(object sender, MouseEventArgs e)
        {
            // Repaints the item under the release point so its pressed appearance is redrawn.
            BaseItem itm = GetItem(e.X, e.Y);
            if (itm != null) InvalidateRect(itm);

            //置いてある自身のアイテムが有る場合
            if (itm != null && ReferenceEquals(itm, _MouseDownItem))
            {
                // Runs only when the button is released on the same object that was pressed. A
                // press on one item and a release on another runs nothing, except that a right
                // release falls through to the menu below.
                itm.BtnExec(e.Button, PointToScreen(new Point(e.X, e.Y)));
            }
            //置いてある自身のアイテムがなくても右クリックなら
            //右クリックメニューを開く（隠れている背景クリック）
            else if (e.Button == MouseButtons.Right)
            {
                // No parent item is passed, so GetRMenuItemList builds the general menu without
                // the per-item entries.
                OpenRMenu(Cursor.Position, Rectangle.Empty);
            }
            //
            SelectOverItem(null);
            // While a menu is visible, the pressed item stays selected. Otherwise it is cleared,
            // and the form may hide itself.
            if (!IsMenuVisible)
            {
                SelectDownItem(null);
                // The form hides only when the release was on an item other than type 102, HideWnd
                // is on and the form is visible. A release on empty space never hides it.
                if (itm != null && itm.Type != 102 // 置いてあるアイテムが 隠し部分（多段メニューを表示補助）(右クリックメニューを多段開く関係で前面起動しないように)
                    && CEnv.HideWnd && Visible) //隠す設定だったら
                {
                    Visible = false; // 完全に隠す
                }
            }
        }
        #endregion
        #region NIcoCLaunch*：タスクトレイアイコン
        /// <summary>
        /// Any press on the tray icon closes every open menu before the release action runs.
        /// </summary>
        private void NIcoCLaunch_MouseDown(object sender, MouseEventArgs e)
        {
            CloseAllMenu();
        }
        private void NIcoCLaunch_MouseUp(object sender, MouseEventArgs e)
        {
            // The left button maps to key/mouse action 1 and the right button to action 2. Other
            // buttons do nothing.
            if (e.Button == MouseButtons.Left)
            {
                ExecKeyMouAction(1, "", "", null);
            }
            else if (e.Button == MouseButtons.Right)
            {
                ExecKeyMouAction(2, "", "", null);
            }
        }
        #endregion
        /// <summary>
        /// The early return makes repeated calls with the same item cost nothing. Otherwise it
        /// updates the tooltip and invalidates both the previous and the new rectangle, so the
        /// highlight moves in one repaint.
        /// </summary>
        public void SelectOverItem(BaseItem itm)
        {
            if (ReferenceEquals(_MouseOverItem, itm)) return;
            //
            ChgTtpMsg(itm);
            //
            if (_MouseOverItem != null)
                InvalidateRect(_MouseOverItem);
            if (itm != null)
                InvalidateRect(itm);
            //
            _MouseOverItem = itm;
        }
        /// <summary>
        /// Mirrors SelectOverItem for the pressed item, without tooltip handling.
        /// </summary>
        public void SelectDownItem(BaseItem itm)
        {
            if (ReferenceEquals(_MouseDownItem, itm)) return;
            //
            if (_MouseDownItem != null)
                InvalidateRect(_MouseDownItem);
            if (itm != null)
                InvalidateRect(itm);
            //
            _MouseDownItem = itm;
        }
        #endregion
        #region Drag、Drop関連

        /// <summary>
        /// Forwards the drag to the Util drag helper with this window's handle and the current
        /// effect, then restores the window the same way MouseEnter does.
        /// </summary>
        private void CLaunchForm_DragEnter(object sender, DragEventArgs e)
        {
            Util.DDHDragEnter(Handle, e.Data, e.Effect);
            SetOpacityWnd(false);
            SetSideHide(false);
        }
        private void CLaunchForm_DragOver(object sender, DragEventArgs e)
        {
            // DragEvent coordinates are in screen space, so they are converted and sent through
            // MouseMove. This updates the hovered item and may arm the submenu timer during a
            // drag.
            Point sp = PointToClient(new Point(e.X, e.Y));
            MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 0, sp.X, sp.Y, 0);
            CLaunchForm_MouseMove(sender, me);

            // Only file drops and browser URL drags are accepted. Any other data format falls to
            // the else branch with no effect.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)
                || e.Data.GetDataPresent("UniformResourceLocator")) //「ブラウザでドラッグしたURL」/「ファイル」
            {
                if (_MouseOverItem != null)
                {
                    // Items that accept drops get the Copy effect. Submenu items show a copy image
                    // with their name, and other items show a link image with their name plus the
                    // "open with" suffix.
                    if (_MouseOverItem.IsDropOk)
                    {
                        e.Effect = DragDropEffects.Copy;
                        if (_MouseOverItem.IsSubMenu)
                        {
                            Util.DDHSetDropDescription(
                                e.Data,
                                Util.DropImageType.DROPIMAGE_COPY,
                                _MouseOverItem.Name,
                                null);
                        }
                        else
                        {
                            Util.DDHSetDropDescription(
                                e.Data,
                                Util.DropImageType.DROPIMAGE_LINK,
                                _MouseOverItem.Name + @"で開く",
                                null);
                        }
                        Util.DDHTopmostDragWindow(e.Data);
                        Util.DDHDragOver(e.Effect);
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    // Arms the submenu timer with the default delay, so holding a drag over a
                    // submenu item opens it.
                    TmMOpen_Proc(true);
                }
                else
                {
                    // Over empty space, the Tag is cleared when the armed item's menu is already
                    // open, so a later Tick finds no match and does nothing.
                    if (TmMOpen.Tag != null && ((BaseItem)TmMOpen.Tag).IsOpenMenu)
                    {
                        TmMOpen.Tag = null;
                    }
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

            // Each rejected case ends here, so the drag image shows the "NG" description whichever
            // branch refused the drop.
            if (e.Effect == DragDropEffects.None)
            {
                Util.DDHSetDropDescription(
                    e.Data,
                    Util.DropImageType.DROPIMAGE_NONE,
                    @"NG",
                    null);
                Util.DDHTopmostDragWindow(e.Data);
                Util.DDHDragOver(e.Effect);
            }
        }
        private void CLaunchForm_DragDrop(object sender, DragEventArgs e)
        {
            // The drop goes to the helper first, then to the item that DragOver last marked as
            // hovered. With no hovered item the data is ignored.
            Util.DDHDragDrop(e.Data, e.Effect);

            if (_MouseOverItem == null) return;
            _MouseOverItem.DragDrop(e.Data);
        }
        private void CLaunchForm_DragLeave(object sender, EventArgs e)
        {
            // The Tag is cleared without stopping the timer. A pending Tick then fails its Tag
            // check and opens nothing.
            Util.DDHDragLeave();
            TmMOpen.Tag = null;
            SelectOverItem(null);
            SetOpacityWnd(true);
        }
        #endregion
        #region イベント処理：stop,proc,tick
        #region TmMOpen：メニューを開くタイマー

        /// <summary>
        /// メニューを開くタイマーを停止
        /// </summary>
        private void TmMOpen_Stop()
        {
            // When the timer is idle, the method returns without touching the Tag.
            if (!TmMOpen.Enabled) return;
            TmMOpen.Stop();
            TmMOpen.Tag = null;
        }

        /// <summary>
        /// メニューを開くタイマーを設定
        /// </summary>
        private bool TmMOpen_Proc(bool dragover, int delay = 0)
        {
            // Arms only when nothing is pressed, an item is hovered, that item is not the one
            // already in the Tag, and its menu is not open. The Tag check keeps repeated MouseMove
            // calls on one item from restarting the timer.
            if (_MouseDownItem == null && _MouseOverItem != null &&
                !ReferenceEquals(_MouseOverItem, TmMOpen.Tag) && !_MouseOverItem.IsOpenMenu)
            {
                //
                if (_MouseOverItem.IsSubMenu)
                {
                    // Any open menu is closed and any running timer is stopped, so moving onto
                    // another submenu item replaces the previous pending or shown submenu.
                    CloseAllMenu();
                    if (TmMOpen.Enabled)
                    {
                        TmMOpen.Stop();
                        TmMOpen.Tag = null;
                    }
                    Util.SetFormActive(this); //ウィンドウアクティブ化
                    // A delay of 0 means "use the default", which is the larger of 10 and
                    // SystemInformation.MenuShowDelay. A system delay of 400 gives 400 ms, and a
                    // system delay of 0 gives 10 ms, which keeps Interval above the 1 ms minimum
                    // that Timer.Interval accepts.
                    if (delay != 0)
                    {
                        TmMOpen.Interval = delay;
                    }
                    else
                    {
                        TmMOpen.Interval = Math.Max(10
                                                        , SystemInformation.
                                                            MenuShowDelay);
                    }
                    // The Tag records which item armed the timer, so Tick can check that the
                    // cursor is still on it.
                    TmMOpen.Tag = _MouseOverItem;
                    TmMOpen.Start();

                    return true;
                }
            }
            else if(!TmMOpen.Enabled)
            {
                TmMOpen.Tag = null;
            }
            return false;
        }
        #endregion
        #region TmMOpen_Tick：メニュー表示タイマー

        /// <summary>
        /// メニューを開くタイマー終了時
        /// </summary>
        private void TmMOpen_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so it fires once per arming.
            TmMOpen.Stop();

            //最後に開いたメニューのアイテムだったら（マウスが乗っている）
            if (_MouseOverItem != null &&
                ReferenceEquals(_MouseOverItem, TmMOpen.Tag) && _MouseOverItem.IsSubMenu)
            {
                Util.SetFormActive(this); //ウィンドウアクティブ化
                _MouseOverItem.BtnExec(MouseButtons.Left, Cursor.Position);
            }
        }
        #endregion
        #endregion イベント処理：stop,proc,tick

        #region DeactivateMoveClose
        /// <summary>
        /// Keeps the command list anchored below the clock button's bottom-left corner in screen
        /// coordinates while the form moves.
        /// </summary>
        private void CLaunchForm_Move(object sender, EventArgs e)
        {
            // コマンドリスト再配置
            if (IsCmdListVisible)
            {
                _CmdList.Location = PointToScreen(new Point(_ClockBtn.BtnRect.Left, _ClockBtn.BtnRect.Bottom));
            }
        }
        private void CLaunchForm_Activated(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Losing activation drops the hover highlight and tooltip.
        /// </summary>
        private void CLaunchForm_Deactivate(object sender, EventArgs e)
        {
            SelectOverItem(null);
        }
        #endregion
        #endregion イベント関連

        #region メニューを閉じる
        /// <summary>
        /// Each flag skips closing one window's own right menu: calendar, memo or navigation mouse.
        /// CMenu is left open while IsHold is set. Clearing _DropFilePaths means the registration
        /// entry added by OpenLMenu appears only until the next close. A mouse press also closes
        /// menus, so it clears those paths too.
        /// </summary>
        public void CloseAllMenu(bool calwnd = false, bool memownd = false, bool nvmwnd = false)
        {
            if (IsLMenuVisible) LMenu.CloseChildAll(true, true);
            if (IsRMenuVisible) RMenu.CloseChildAll(true, true);
            if (IsCMenuVisible && !CMenu.IsHold) CMenu.CloseChildAll(true, true);
            if (IsRRMenuVisible) RRMenu.CloseChildAll(true, true);
            if (!calwnd) _Calendar?.CloseRMenu();
            if (!memownd) MemoCloseRMenu();
            if (!nvmwnd) _NaviMouse?.CloseRMenu();
            SelectDownItem(null);
            //
            _DropFilePaths = null;
        }
        #endregion
        #region 左メニューを開く
        /// <summary>
        /// Returns null when there is no clock button. Otherwise it opens the clock's item list
        /// with the clock as parent.
        /// </summary>
        public CLaunchMenu OpenLMenu(Point pt)
        {
            if (_ClockBtn == null) return null;
            return OpenLMenu(pt, Rectangle.Empty, _ClockBtn.GetMenuItemList(), _ClockBtn);
        }
      
        public CLaunchMenu OpenLMenu(Point pt, Rectangle rcBody, List<BaseItem> itmlist, BaseItem pitm, CLaunchMenu.MenuType mtype = CLaunchMenu.MenuType.Normal)
        {
            // An empty or null list normally shows nothing and returns null. With dropped paths
            // pending, the method continues, so an empty group still shows the registration entry,
            // without the separator because the list has no items.
            if (_DropFilePaths == null)
            {
                if (itmlist == null || itmlist.Count == 0) return null;
            }
            //
            if (LMenu == null)
            {
                LMenu = new CLaunchMenu(this);
                LMenu.Owner = this;
            }
            else
            {
                LMenu.Invalidate();
            }

            if ((pitm != null && pitm.IsGrp) && _DropFilePaths != null)
            {
                //右メニューにするとタスクトレイメニューになってしまう可能性があるため
                var itm = new FuncItem(this, 148, @"このファイルをアイテム登録", _DropFilePaths[0]);
                // The target list is stored in Tag so the register action can add the new item to
                // the group's own list (the main list for the clock, whose menu gets a copy). The
                // menu shows a copy with the extra entries, so the group's list is not changed.
                itm.Tag = (pitm is ClockItem) ? CEnv.ItemList : pitm.ItemList;
                // The copy lets the separator and registration entry be added without changing the
                // caller's list.
                itmlist = new List<BaseItem>(itmlist);
                if (itmlist.Count > 0)
                    itmlist.Add(new FuncItem(this, 010, @"───（区切り）───"));
                itmlist.Add(itm);
            }
            // Only the Normal type is changed: a parent of type 2 or 4 is shown as a Folder menu.
            // An explicitly passed type is kept.
            if (mtype == CLaunchMenu.MenuType.Normal && pitm != null)
            {
                if (pitm.Type == 2 || pitm.Type == 4)
                {
                    //フォルダー
                    mtype = CLaunchMenu.MenuType.Folder;
                }
            }
            OpenMenu(LMenu, pt, rcBody, itmlist, pitm, mtype);
            //
            return LMenu;
        }
        #endregion
        #region 右メニューを開く
        /// <summary>
        /// メニューアイテムリストを取得
        /// </summary>
        /// <param name="pitm">左クリックメニューからコールする場合はnull</param>
        /// <param name="onlyMode">短縮系デスクトップメニューかどうか</param>
        /// <returns>メニューアイテムリスト</returns>
        public List<BaseItem> GetRMenuItemList(BaseItem pitm = null, bool onlyMode = false)
        {
            // Builds a new list on every call. A ClipItem parent gets clip actions, and any other
            // parent or null gets the settings menu. A ClipItem whose type matches none of the
            // branches yields an empty list.
            var itmlist = new List<BaseItem>();

            if (pitm is ClipItem cp)
            {
                // Types 911 and 913–916 share the text conversions. The search entry appears only
                // when CmdSearchUrl is non-empty, and only type 911 gets the fixed-phrase
                // registration entry.
                if (cp.Type == 911 || cp.Type == 913 || cp.Type == 914 || cp.Type == 915 || cp.Type == 916)
                {
                    //クリップボードアイテム用のメニュー
                    itmlist.Add(new ClipItem(this, 933, @"引用貼付", '1', cp));
                    itmlist.Add(new ClipItem(this, 010, @"───（区切り）───", '0', null));
                    itmlist.Add(new ClipItem(this, 941, @"大文字変換", '2', cp));
                    itmlist.Add(new ClipItem(this, 942, @"小文字変換", '3', cp));
                    itmlist.Add(new ClipItem(this, 010, @"───（区切り）───", '0', null));
                    itmlist.Add(new ClipItem(this, 943, @"全角変換", '4', cp));
                    itmlist.Add(new ClipItem(this, 944, @"半角変換", '5', cp));
                    itmlist.Add(new ClipItem(this, 010, @"───（区切り）───", '0', null));
                    itmlist.Add(new ClipItem(this, 945, @"ひらがな変換", '6', cp));
                    itmlist.Add(new ClipItem(this, 946, @"カタカナ変換", '7', cp));
                    itmlist.Add(new ClipItem(this, 010, @"───（区切り）───", '0', null));
                    itmlist.Add(new ClipItem(this, 939, @"付箋メモに貼付", 'M', cp));
                    itmlist.Add(new ClipItem(this, 934, @"クリップボードにコピー", 'C', cp));
                    if (CEnv.CmdSearchUrl.Length > 0)
                    {
                        itmlist.Add(new ClipItem(this, 937, @"検索サイトで検索", 'S', cp));
                    }
                    if (cp.Type == 911)
                    {
                        itmlist.Add(new ClipItem(this, 935, @"定型文に登録", 'F', cp));
                    }
                }
                else if (cp.Type == 912)
                {
                    //クリップボードアイテム（画像）用のメニュー
                    itmlist.Add(new ClipItem(this, 939, @"付箋メモに貼付", 'M', cp));
                    itmlist.Add(new ClipItem(this, 934, @"クリップボードにコピー", 'C', cp));
                    itmlist.Add(new ClipItem(this, 938, @"名前を付けて画像を保存", 'S', cp));
                }

                // Edit and lock apply to types 911 and 912 only. A locked item offers only unlock,
                // so delete is available only while it is unlocked.
                if (cp.Type == 911 || cp.Type == 912)
                {
                    itmlist.Add(new ClipItem(this, 932, @"この内容を編集", 'E', cp));
                    itmlist.Add(new ClipItem(this, 010, @"───（区切り）───", '0', null));
                    if (cp.Lock)
                    {
                        itmlist.Add(new ClipItem(this, 940, @"この項目のロック解除", 'U', cp));
                    }
                    else
                    {
                        itmlist.Add(new ClipItem(this, 940, @"この項目をロック", 'L', cp));
                        itmlist.Add(new ClipItem(this, 936, @"この項目を削除", 'D', cp));
                    }
                }
            }
            else
            {
                //右クリックメニュー
                var modeList = new List<BaseItem>();
                // The mode list is always built. It becomes either the whole shortened menu or the
                // submenu of the mode-switch entry.
                var itmTheme =
                    new FuncItem(this, 137, @"テーマカラー (&T)")
                    {
                        ItemList = new List<BaseItem>
                        {
                            new FuncItem(this, 138, @"ライト (&L)"),
                            new FuncItem(this, 139, @"ダーク (&D)"),
                            new FuncItem(this, 140, @"マイカ（ライト）(&M)"),
                            new FuncItem(this, 141, @"マイカ（ダーク）(&N)"),
                            new FuncItem(this, 142, @"アクリル (&A)"),
                            new FuncItem(this, 143, @"カスタム (&C)")
                        }
                    };
                modeList.Add(itmTheme);
                modeList.Add(new FuncItem(this, 133, @"スキン選択 (&S)", CLaunchEnv.SkinFolder, @""));
                modeList.Add(new FuncItem(this, 010, @"───（区切り）───"));
                modeList.Add(new FuncItem(this, 071, @"メールチェッカー"));
                modeList.Add(new FuncItem(this, 072, @"ボリュームコントロール"));
                modeList.Add(new FuncItem(this, 073, @"付箋メモ"));
                modeList.Add(new FuncItem(this, 074, @"アラーム／タイマー"));
                modeList.Add(new FuncItem(this, 075, @"カレンダー"));
                modeList.Add(new FuncItem(this, 076, @"タスクリスト"));
                modeList.Add(new FuncItem(this, 077, @"リソースモニター"));
                modeList.Add(new FuncItem(this, 078, @"スクリーンキャプチャー"));
                modeList.Add(new FuncItem(this, 010, @"───（区切り）───"));
                modeList.Add(new FuncItem(this, 091, @"クリップボード監視"));
                modeList.Add(new FuncItem(this, 092, @"ホットキー"));
                modeList.Add(new FuncItem(this, 093, @"キーボード／マウスフック"));
                modeList.Add(new FuncItem(this, 094, @"ナビマウス"));

                // The shortened desktop menu contains the mode list only, with no settings,
                // folders or exit entries.
                if (onlyMode)
                {
                    //短縮デスクトップメニュー
                    itmlist.AddRange(modeList);
                }
                else
                {
                    // Per-item entries are added only when a parent exists and its type is not in
                    // this excluded set. A right click on the background passes null and skips
                    // this block.
                    if (pitm != null && pitm.Type != 006 && pitm.Type != 101 && pitm.Type != 102 && pitm.Type != 105 && pitm.Type != 106 && pitm.Type != 107 && pitm.Type != 108 && pitm.Type != 109 && pitm.Type != 111 && pitm.Type != 112 && pitm.Type != 113 && pitm.Type != 110 && pitm.Type != 103) {
                        //右クリックメニュー・履歴メニューではない場合

						itmlist.Add(new FuncItem(this, 146, @"これの設定を変える (&T)", pitm)); //右クリックしたアイテムの設定画面を開く

						// Type 051 copies its children into a new list under a separate entry, so
						// the menu does not share the item's own ItemList object.
						if (pitm.Type == 051) {
							var itmFile = new FuncItem(this, 053, @"個別に実行");
                            itmFile.MenuIcon = Util.GetIcon(@"shell32.dll|19", CEnv.MenuIconSize);
                            itmFile.ItemList = new List<BaseItem>();
                            itmFile.ItemList.AddRange(pitm.ItemList);
                            itmlist.Add(itmFile);
                        } else if(pitm.Path is {Length: >0}) { //パスの設定がある場合
                            if (pitm.Path == @"::{645FF040-5081-101B-9F08-00AA002F954E}") {
                                itmlist.Add(new FuncItem(this, 024, @"ごみ箱を空にする (&B)"));
                            }
                            var fi = Util.GetFileInfo(pitm.EnvexpPath);
                            if (fi != null) {
                                //ファイルのみ
                                if (!fi.Attributes.HasFlag(FileAttributes.Directory)) {
                                    // Run-as is offered only for files, not directories. Its label
                                    // switches with the item's Adm flag.
                                    if (pitm.Adm) itmlist.Add(new FuncItem(this, 147, @"ユーザー権限で実行 (&A)", pitm));
                                    else    itmlist.Add(new FuncItem(this, 147, @"管理者として実行 (&A)", pitm));
                                }
                                if (fi.DirectoryName is not null) {
                                    var itm = new FuncItem(this, 003, @"ファイルの場所を開く (&O)", fi.DirectoryName, @"", fi.FullName);
                                    itm.Prm = fi.FullName;
                                    itmlist.Add(itm);
                                }
                                itmlist.Add(new FuncItem(this, 009, @"パスをコピー (&P)", fi.FullName, @""));
							}
						}
                        // The separator closes the per-item block, so it appears only when that
                        // block was built.
                        itmlist.Add(new FuncItem(this, 010, @"───（区切り）───"));
                    }

                    itmlist.Add        (new FuncItem(this, 017, @"環境設定 (&E)"));
                    itmlist.Add(new FuncItem(this, 010, @"───（区切り）───"));
                    // The stop-playback entry appears only while playback is reported. It falls
                    // back to a generic label when no name is returned.
                    if(Util.WmpIsPlay()){
                        var name = Util.WmpGetPlaynm();
                        itmlist.Add        (new FuncItem(this, 150, name != null ? @"停止（" + name + @"）" : @"再生停止"));
                        itmlist.Add(new FuncItem(this, 010, @"───（区切り）───"));
                    }
                    var itmMode = new FuncItem(this, 131, @"モード切替 (&C)");
                    itmMode.ItemList = modeList;
                    itmlist.Add        (itmMode);
                    itmlist.Add   (new FuncItem(this, 002, @"本体フォルダ (&F)", Application.StartupPath, @""));
                    // The settings-folder entry is added only when the settings path differs from
                    // the program folder, so the same folder is never listed twice.
                    if (CLaunchEnv.EnvPath != Application.StartupPath)
                        itmlist.Add(new FuncItem(this, 002, @"設定フォルダ (&U)", CLaunchEnv.EnvPath, @""));
                    itmlist.Add   (new FuncItem(this, 040, @"バージョン情報 (&V)"));
                    itmlist.Add   (new FuncItem(this, 041, @"ログ情報 (&L)"));
                    itmlist.Add   (new FuncItem(this, 042, @"マニュアル (&M)"));
                    itmlist.Add(new FuncItem(this, 010, @"───（区切り）───"));
                    // The label follows the current HideWnd setting, so the entry shows the
                    // opposite of the current state.
                    itmlist.Add   (new FuncItem(this, 136, CEnv.HideWnd ? @"本体を表示 (&S)" : @"本体を隠す (&H)"));
                    itmlist.Add(new FuncItem(this, 010, @"───（区切り）───"));
                    itmlist.Add   (new FuncItem(this, 135, @"終了 (&X)"));

                    //適用 & アイテムが有効
                    if (CEnv.UseMailChk || CEnv.UseVolCtrl || CEnv.UseMemo || CEnv.UseAlarm || CEnv.UseCalendar || CEnv.UseTaskList || CEnv.UseResMon || CEnv.UseColPic) {
                        itmlist.Add    (new FuncItem(this, 014, @"┼┼┼（折り返し）┼┼┼"));
                    }
                    // Each feature submenu needs its setting flag and, except for the task list,
                    // an existing button or window to supply its items.
                    if (CEnv.UseMailChk && _MailChkBtn != null) {
                        var itmItem = new FuncItem(this, 053, @"メールチェッカー"); itmItem.ItemList = _MailChkBtn.GetMenuItemList(); itmlist.Add(itmItem);
                    }
                    if (CEnv.UseVolCtrl && _VolCtrlBtn != null) {
                        var itmItem = new VolCtrlItem(this, 053, @"ボリュームコントロール", null);
                        itmItem.ItemList = _VolCtrlBtn.GetMenuItemList();
                        itmlist.Add(itmItem);
                    }
                    if (CEnv.UseMemo && _MemoBtn != null) {
                        var itmItem = new FuncItem(this, 053, @"付箋メモ"); itmItem.ItemList = _MemoBtn.GetMenuItemList(); itmlist.Add(itmItem);
                    }
                    if (CEnv.UseAlarm && _AlarmBtn != null) {
                        var itmItem = new FuncItem(this, 053, @"アラーム／タイマー"); itmItem.ItemList = _AlarmBtn.GetMenuItemList(); itmlist.Add(itmItem);
                    }
                    if (CEnv.UseCalendar && _Calendar != null) {
                        var itmItem = new FuncItem(this, 053, @"カレンダー"); itmItem.ItemList = _Calendar.GetMenuItemList(); itmlist.Add(itmItem);
                    }
                    if (CEnv.UseTaskList) {
                        var itmItem = new FuncItem(this, 053, @"タスクリスト"); itmItem.ItemList = GetTaskMenuItemList(); itmlist.Add(itmItem);
                    }
                    if (CEnv.UseResMon && _ResmonBtn != null) {
                        var itmItem = new FuncItem(this, 053, @"リソースモニター"); itmItem.ItemList = _ResmonBtn.GetMenuItemList(); itmlist.Add(itmItem);
                    }
                    if (CEnv.UseColPic && _ColPicBtn != null) {
                        var itmItem = new FuncItem(this, 053, @"スクリーンキャプチャー"); itmItem.ItemList = _ColPicBtn.GetMenuItemList(); itmlist.Add(itmItem);
                    }
                }
            }
            return itmlist;
        }
        /// <summary>
        /// The menu is created on first use. It always opens as a Setting menu, and the parent item
        /// is forwarded only when its type is 103.
        /// </summary>
        public void OpenRMenu(Point pt, Rectangle rcBody, BaseItem pitm = null, bool onlyMode = false)
        {
            if (RMenu == null)
            {
                RMenu = new CLaunchMenu(this);
                RMenu.Owner = this;
            }
            OpenMenu(RMenu, pt, rcBody, GetRMenuItemList(pitm, onlyMode), pitm != null && pitm.Type == 103 ? pitm : null, CLaunchMenu.MenuType.Setting);
        }
        #endregion
        #region 右々メニューを開く
        /// <summary>
        /// Opens the given list with no parent, as a Normal menu, creating the menu on first use.
        /// </summary>
        public void OpenRRMenu(Point pt, List<BaseItem> itmlist)
        {
            if (_RRMenu == null)
            {
                _RRMenu = new CLaunchMenu(this);
                _RRMenu.Owner = this;
            }
            OpenMenu(_RRMenu, pt, Rectangle.Empty, itmlist, null, CLaunchMenu.MenuType.Normal);
        }
        #endregion
        #region OpenMenu
        /// <summary>
        /// A null menu is ignored. The tooltip is hidden and the type is set before Init. Items are
        /// added only when the list is non-empty, and RecalcItem runs after they are added and
        /// before ShowMenu, so the layout covers the final list.
        /// </summary>
        public void OpenMenu(CLaunchMenu cmenu, Point pt, Rectangle rcBody, List<BaseItem> itmlist, BaseItem pitm = null, CLaunchMenu.MenuType mtype = CLaunchMenu.MenuType.Normal)
        {
            if (cmenu == null) return;
            HideTtpMsg();
            cmenu.IsMenuType = mtype;
            cmenu.Init();
            if (itmlist != null && itmlist.Count > 0)
            {
                cmenu.ItemList.AddRange(itmlist);
            }
            cmenu.RecalcItem(pitm, pt, false);
            cmenu.ShowMenu(this, pt, rcBody);
            cmenu.Invalidate();
        }
        #endregion
        #region フォームの描画・再描画、リソース解放関連
        /// <summary>
        /// Does nothing when the volume-control button does not exist.
        /// </summary>
        public void InvalidateVolCtrl()
        {
            if (_VolCtrlBtn == null) return;
            InvalidateRect(_VolCtrlBtn);
        }
        /// <summary>
        /// Null items are ignored. Passing false to Invalidate repaints only this form's area, not
        /// child controls.
        /// </summary>
        public void InvalidateRect(BaseItem itm)
        {
            if (itm == null) return;
            Invalidate(itm.BtnRect, false);
        }
        public void InvalidateRect(Rectangle rect)
        {
            Invalidate(rect, false);
        }
        /// <summary>
        /// Draw receives the clip rectangle, so the small invalidations made by the select methods
        /// limit each repaint to the affected buttons.
        /// </summary>
        private void CLaunchForm_Paint(object sender, PaintEventArgs e)
        {
            Draw(e.Graphics, e.ClipRectangle, BtnList);
        }
        #endregion


    }
}
