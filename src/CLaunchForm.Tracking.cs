/*
 * Switches the launcher's optional features on and off. These are the navigation helpers, alarms,
 * volume control, resource monitor, task list, memo, colour samples, mail check, calendar with its
 * tray icon, and clipboard history. Each feature is switched by creating or dropping its item and,
 * by default, rebuilding the buttons with InitBtnList. The file also shows the gesture tip window
 * and the version, help and settings windows. When settings are accepted, hooks are stopped, CEnv
 * is replaced and written out, and then the form is re-initialised or restarted. The clock timer
 * tick, aligned to whole seconds, drives date-change notices, alarms, mail polling, repaints,
 * auto-hide, and pausing hooks while listed programs run.
 */
using CLaunch2.Item;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CLaunch2
{
    /// <summary>
    /// ランチャーウィンドウクラス (トラッキング関連処理)
    /// </summary>
    public partial class CLaunchForm
    {
        /// <summary>
        /// ナビマウス処理
        /// </summary>
        public void OnNaviMouse()
        {
            // Each helper needs the global hook and the navigation mouse setting as well as its
            // own flag.
            OnNaviMouse(
                (CEnv.UseKMHook && CEnv.UseNaviMouse && CEnv.NaviCursor),
                (CEnv.UseKMHook && CEnv.UseNaviMouse && CEnv.NaviMouseImg),
                (CEnv.UseKMHook && CEnv.UseNaviMouse && CEnv.NaviKeyboard));
        }

        /// <summary>
        /// ナビマウス処理
        /// </summary>
        /// <param name="navicursor">ナビ画像を使うフラグ</param>
        /// <param name="navimouse">移動先座標ガイドを使うフラグ</param>
        /// <param name="navikey">隣接アイコン表示を使うフラグ</param>
        public void OnNaviMouse(bool navicursor, bool navimouse, bool navikey)
        {
            // 初期化
            if (navicursor || navimouse || navikey)
            {
                // Any helper needs both the mouse and keyboard hooks. If only one is installed,
                // both are removed and installed again together; if neither is, both are
                // installed.
                if (!_GKMHook.IsMouseHook || !_GKMHook.IsKeyboardHook)
                {
                    if (_GKMHook.IsMouseHook || _GKMHook.IsKeyboardHook)
                    {
                        _GKMHook.UnHook();
                        _GKMHook.Hook(this.Handle, true, true);
                    }
                    else
                    {
                        _GKMHook.Hook(this.Handle, true, true);
                    }
                }
            }
            if (navicursor)
            {
                if (_NaviCursor == null)
                    _NaviCursor = new NaviCursor(this);
                // An existing cursor helper is re-initialised and shown again on every call, and
                // it is ended and dropped when switched off.
                _NaviCursor.InitNavi();
                _NaviCursor.Show();
            }
            else if (_NaviCursor != null)
            {
                _NaviCursor.EndNavi();
                _NaviCursor = null;
            }
            if (navimouse)
            {
                // Tells InitNavi whether the instance was just created, so it can tell a first
                // start from a refresh.
                bool newnavi = false;
                if (_NaviMouse == null)
                {
                    _NaviMouse = new NaviMouse(this);
                    newnavi = true;
                }
                _NaviMouse.InitNavi(newnavi);
                _NaviMouse.Show();
            }
            else if (_NaviMouse != null)
            {
                _NaviMouse.EndNavi();
                _NaviMouse = null;
            }
            if (navikey)
            {
                if (_NaviKeyboard == null)
                    _NaviKeyboard = new NaviKeyboard(this);
                _NaviKeyboard.InitNavi();
            }
            else if (_NaviKeyboard != null)
            {
                _NaviKeyboard.EndNavi();
                _NaviKeyboard = null;
            }

            // タイマ制御
            if ((navicursor == true && CEnv.NaviCursorClick == false) || navimouse || navikey)
            {
                if (TmNaviMouse.Enabled == false)
                {
                    TmNaviMouse.Interval = 10;
                    TmNaviMouse.Start();
                }
            }
            else
            {
                if (TmNaviMouse.Enabled == true)
                    TmNaviMouse.Stop();
            }
        }

        /// <summary>
        /// イベント：タイマーイベント (ナビマウス処理)
        /// </summary>
        private void TmNaviMouse_Tick(object sender, EventArgs e)
        {
            // A single timer feeds whichever helpers currently exist.
            _NaviCursor?.TmTracking_Tick(sender, e);
            _NaviMouse?.TmTracking_Tick(sender, e);
            _NaviKeyboard?.TmTracking_Tick(sender, e);
        }

        /// <summary>
        /// 時計アラーム処理
        /// </summary>
        /// <param name="enable">アラーム有効</param>
        /// <param name="remakebtn">ボタンリストを作り直すフラグ</param>
        public void OnAlarm(bool enable, bool remakebtn = true)
        {
            if (enable)
            {
                // The item is kept across calls, while the countdown and every alarm are
                // re-initialised on each enable.
                if (_AlarmBtn == null)
                {
                    _AlarmBtn = new AlarmItem(this);
                }
                if (CEnv.AlmCdt != null)
                {
                    CEnv.AlmCdt.Init(true);
                }
                foreach (AlarmItem.Alarm alm in CEnv.AlarmList)
                {
                    alm.Init(true);
                }
            }
            else
            {
                // Disabling re-initialises every alarm with false and drops the button; the
                // countdown is not touched.
                foreach (AlarmItem.Alarm alm in CEnv.AlarmList)
                {
                    alm.Init(false);
                }
                _AlarmBtn = null;
            }
            // Callers can pass false to skip the button rebuild.
            if (remakebtn)
            {
                InitBtnList(true);
            }
        }

        /// <summary>
        /// 音量調節器処理
        /// </summary>
        /// <param name="enable">音量調整器を使うフラグ</param>
        /// <param name="remakebtn">ボタンリストを作り直すフラグ</param>
        public void OnVolCtrl(bool enable, bool remakebtn = true)
        {
            if (enable)
            {
                if (_VolCtrlBtn == null)
                {
                    _VolCtrlBtn = new VolCtrlItem(this);
                }
            }
            else
            {
                // Dropping the item is enough to remove it from the buttons at the next rebuild.
                _VolCtrlBtn = null;
            }
            if (remakebtn)
            {
                InitBtnList(true);
            }
        }

        /// <summary>
        /// システムリソースモニタ処理
        /// </summary>
        /// <param name="enable">システムリソースモニタを使うフラグ</param>
        /// <param name="remakebtn">ボタンリストを作り直すフラグ</param>
        public void OnResMon(bool enable, bool remakebtn = true)
        {
            if (enable)
            {
                if (_ResmonBtn == null)
                {
                    _ResmonBtn = new ResMonItem(this);
                }
            }
            else
            {
                _ResmonBtn = null;
                // Any held resource-monitor menu is closed, since its item is gone.
                CloseHoldMenu(CLaunchMenu.MenuType.Resmon);
            }
            if (remakebtn)
            {
                InitBtnList(true);
            }
        }

        /// <summary>
        /// タスクリスト処理
        /// </summary>
        /// <param name="enable">タスクリストを使うフラグ</param>
        /// <param name="remakebtn">ボタンリストを作り直すフラグ</param>
        public void OnTaskList(bool enable, bool remakebtn = true)
        {
            // 無効時にメニュー表示中の場合は閉じる
            if (!enable)
            {
                // The task list has no item of its own; disabling it closes its held menu and
                // calls TaskTrayOutAll, the counterpart of TaskTrayIn.
                CloseHoldMenu(CLaunchMenu.MenuType.Task);
                TaskTrayOutAll();
            }
            if (remakebtn)
            {
                InitBtnList(true);
            }
        }

        /// <summary>
        /// メモ帳処理
        /// </summary>
        /// <param name="enable">メモ帳を使うフラグ</param>
        /// <param name="remakebtn">ボタンリストを作り直すフラグ</param>
        public void OnMemo(bool enable, bool remakebtn = true)
        {
            if (enable)
            {
                if (_MemoBtn == null)
                {
                    _MemoBtn = new MemoItem(this);
                    // Memos are read from storage only when the item is first created, not on a
                    // repeated enable.
                    MemoReadList();
                }
            }
            else
            {
                if (_MemoBtn != null)
                {
                    // They are written back only if the item existed, so a second disable does not
                    // write again.
                    MemoWriteList();
                }
                _MemoBtn = null;
            }
            if (remakebtn)
            {
                InitBtnList(true);
            }
        }

        /// <summary>
        /// 色見本処理
        /// </summary>
        /// <param name="enable">使用するフラグ</param>
        /// <param name="remakebtn">ボタンリストを作り直すフラグ</param>
        public void OnColPic(bool enable, bool remakebtn = true)
        {
            if (enable)
            {
                if (_ColPicBtn == null)
                {
                    _ColPicBtn = new ColPicItem(this);
                }
            }
            else
            {
                // The colour item's windows are closed before the item is dropped.
                _ColPicBtn?.CloceAll();
                _ColPicBtn = null;
                CloseHoldMenu(CLaunchMenu.MenuType.ColPic);
            }
            if (remakebtn)
            {
                InitBtnList(true);
            }
        }

        /// <summary>
        /// メール確認処理
        /// </summary>
        /// <param name="enable">メール確認を使うフラグ</param>
        /// <param name="remakebtn">ボタンコンテナを作り直すフラグ</param>
        public void OnMailChk(bool enable, bool remakebtn = true)
        {
            if (enable)
            {
                if (_MailChkBtn == null)
                {
                    // The one-shot 5 s timer is created only with a new item, so the first
                    // received-count check runs 5 seconds after enabling.
                    _MailChkBtn = new MailChkItem(this);
                    Timer tm = new Timer
                    {
                        Interval = 5000
                    };
                    tm.Tick += TmMailChk_Tick;
                    tm.Start();
                }
            }
            else
            {
                if (_MailChkBtn != null)
                {
                    _MailChkBtn = null;
                }
            }
            if (remakebtn)
            {
                InitBtnList(true);
            }
        }

        /// <summary>
        /// イベント：タイマーイベント (メール確認処理)
        /// </summary>
        private void TmMailChk_Tick(object sender, EventArgs e)
        {
            (sender as Timer).Stop();
            // The item may have been disabled before the timer fires, so the null check turns that
            // case into no call.
            _MailChkBtn?.MailChk(MailChkItem.ChkMode.RcvCnt);
        }

        /// <summary>
        /// カレンダー処理
        /// </summary>
        /// <param name="enable">カレンダーを使うフラグ</param>
        /// <param name="remakebtn">ボタンリストを作り直すフラグ</param>
        public void OnCalendar(bool enable, bool remakebtn = true)
        {
            if (enable)
            {
                if (_Calendar == null)
                {
                    _Calendar = new CLaunchCal(this);
                }
                // Init runs on every enable, even for an existing calendar.
                _Calendar.Init();
                _Calendar.Invalidate(false);
            }
            else
            {
                if (_Calendar != null)
                {
                    // The window position is saved to settings before disposal.
                    CEnv.CalXpos = _Calendar.Location.X;
                    CEnv.CalYpos = _Calendar.Location.Y;
                    _Calendar.Visible = false;
                    _Calendar.Dispose();
                    _Calendar = null;
                }
            }
            // The tray icon is shown only while the calendar is enabled and set either to always
            // show in the tray or to hide its window.
            if (enable && (CEnv.CalAlwaysTray || CEnv.CalHideWnd))
            {
                OnCalendarNIco(true);
            }
            else
            {
                OnCalendarNIco(false);
            }
            if (remakebtn)
            {
                InitBtnList(true);
            }
        }

        /// <summary>
        /// カレンダーの NotifyIcon 処理
        /// </summary>
        /// <param name="visible">表示フラグ</param>
        private void OnCalendarNIco(bool visible)
        {
            if (visible)
            {
                // 「16x16」かつ「PixelFormat.Format32bppArgb」じゃないと、Icon.FromHandle で透過が効かない
                // 直接 Icon を生成して NotifyIcon に設定できないので、一旦 Icon → Bitmap → Icon と変換する
                Bitmap newbmp = new Bitmap(Util.ToDpiInt(16), Util.ToDpiInt(16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                Graphics g = Graphics.FromImage(newbmp);
                using (Bitmap imgico = Util.ICON_CALTRAY.ToBitmap())
                {
                    g.DrawImage(imgico, new Rectangle(0, 0, Util.ToDpiInt(16), Util.ToDpiInt(16)));
                }
                Font fnt = new Font(CEnv.CalFontPrm.Name, Util.ToDpiInt(12), FontStyle.Bold, GraphicsUnit.Pixel);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // The day number is centred in a rectangle from x=-8 to x=24, whose centre is x=8,
                // the middle of the 16 px icon, so two-digit days are not clipped horizontally.
                g.DrawString(DateTime.Now.Day.ToString(), fnt, Brushes.Black, Util.ToDpiRect(-8, 2, 32, 14), sf);
                sf.Dispose();
                fnt.Dispose();
                // The icon is built from the bitmap's handle before the bitmap is disposed.
                NIcoCal.Icon = Icon.FromHandle(newbmp.GetHicon());
                g.Dispose();
                newbmp.Dispose();
                // The tray tooltip shows today's date with the weekday.
                NIcoCal.Text = DateTime.Today.ToString("yyyy年M月d日(ddd)");
                NIcoCal.Visible = true;
            }
            else
            {
                NIcoCal.Visible = false;
            }
        }

        /// <summary>
        /// クリップボード履歴処理
        /// </summary>
        /// <param name="enable">クリップボード履歴を使うフラグ</param>
        public void OnClipChk(bool enable)
        {
            if (enable)
            {
                if (CEnv.ClipHisSave)
                {
                    // Saved history is loaded only when history saving is on.
                    ClipList = ClipItem.ReadClipList(CLaunchEnv.DatPath_ClipHist, this);
                }
                // Registers the form's window with the Windows clipboard format listener so it
                // receives clipboard update messages.
                Util.AddClipboardFormatListener(this.Handle);
            }
            else
            {
                // On disable the listener is removed first, then the history is written if saving
                // is on.
                Util.RemoveClipboardFormatListener(this.Handle);
                if (CEnv.ClipHisSave)
                {
                    ClipItem.WriteClipList(CLaunchEnv.DatPath_ClipHist, ClipList, false);
                }
            }
        }

        /// <summary>
        /// 変更処理(割当て解除)
        /// </summary>
        /// <param name="obj">対象オブジェクト</param>
        public override void ChgTtpMsg(object obj)
        {
            // A tooltip setting of 0 turns all tooltip changes off.
            if (CEnv.DispToolTip == 0)
            {
                return;
            }
            // While a menu is open, the tooltip is hidden and the object is only remembered in
            // _PrevMouseOverItem.
            if (IsMenuVisible)
            {
                HideTtpMsg();
                _PrevMouseOverItem = obj;
                return;
            }
            base.ChgTtpMsg(obj);
        }

        /// <summary>
        /// マウスジェスチャー用 TipWnd への参照
        /// </summary>
        public TipWnd MGTipWnd
        {
            get { return _MGTipWnd; }
        }

        /// <summary>
        /// マウスジェスチャー用 TipWnd の表示状態
        /// </summary>
        public bool IsMGTipWndVisible
        {
            // False when no tip window has been created yet.
            get { return _MGTipWnd != null && _MGTipWnd.Visible; }
        }

        /// <summary>
        /// TipWnd 表示処理(残り秒更新)
        /// </summary>
        /// <param name="gi">マウスジェスチャーアイテム</param>
        /// <param name="lifetime">残り時間(ミリ秒)</param>
        /// <param name="showtip">TipWnd 表示状態に合わせるフラグ(false：残り時間更新優先)</param>
        private void ShowTipWnd(GestureItem gi, int lifetime, bool showtip)
        {
            // With showtip true, the window is created on first use and shown. With false, only an
            // existing window's remaining time is set, and no window is created.
            if (gi == null)
            {
                return;
            }
            if (showtip)
            {
                _MGTipWnd ??= new TipWnd();
                _MGTipWnd.FadeOutAct = FadeOutActType.Hidden;
                _MGTipWnd.ShowTipWnd(gi, lifetime);
            }
            else
            {
                _MGTipWnd?.SetLifeTime(lifetime);
            }
        }

        /// <summary>
        /// TipWnd 表示処理
        /// </summary>
        /// <param name="tiptext">対象文字列</param>
        /// <param name="lifetime">残り時間(ミリ秒)</param>
        private void ShowTipWnd(string tiptext, int lifetime)
        {
            // The same tip window serves text messages as well as gestures.
            _MGTipWnd ??= new TipWnd();
            _MGTipWnd.FadeOutAct = FadeOutActType.Hidden;
            _MGTipWnd.ShowTipWnd(tiptext, lifetime);
        }

        /// <summary>
        /// TipWnd 非表示処理
        /// </summary>
        private void HideTipWnd()
        {
            _MGTipWnd?.HideTipWnd();
        }

        /// <summary>
        /// バージョン情報の表示
        /// </summary>
        /// <param name="type">起動タイプ (23:起動直後 41:コマンド)</param>
        public bool VerInfo(int type)
        {
            // Open menus are closed before the modal dialog; the dialog is told whether it was
            // opened by the command type, 41.
            CloseAllMenu(false, false, false);

            DlgVerInfo dlg = new DlgVerInfo(type == 41);
            _ = dlg.ShowDialog(this);

            return true;
        }

        /// <summary>
        /// ヘルプの表示
        /// </summary>
        public bool AppHelp()
        {
            CloseAllMenu(false, false, false);

            // Menus are closed before the help page is opened through Util.ProcessStart.
            Util.ProcessStart("https://help.example/claunch2/manual", "", false);
            return true;
        }

        /// <summary>
        /// 環境設定ダイアログの表示
        /// </summary>
        /// <param name="startepname">開始時ページ名</param>
        public bool DlgCEnv(string startepname = null)
        {
            // 既に表示済の場合はアクティブにして終了
            if (_DlgEnv != null)
            {
                // Only one settings window may exist; a second request brings it to the front and
                // returns false.
                Util.SetFormActive(_DlgEnv, 0);
                return false;
            }

            CloseAllMenu(false, false, false);

            // It is modeless with the launcher as owner, and opens on the requested page or else
            // the last one used.
            _DlgEnv = new DlgEnv(this, CEnv)
            {
                EnvPageName = (startepname != null) ? startepname : CEnv.EnvPageName,
                Owner = this
            };
            _DlgEnv.Show();
            return true;
        }

        /// <summary>
        /// 環境設定ダイアログの OK ボタンが押されたイベント処理
        /// </summary>
        /// <param name="d">ダイアログ</param>
        public void DlgCEnv_Ok(DlgEnv d)
        {
            // Clearing the reference lets the settings window be opened again.
            _DlgEnv = null;

            // 事前情報取得
            int preshadow = CEnv.MenuShadow;
            // 事前情報取得
            bool premshowtaskbar = CEnv.MemoShowTaskbar;
            // 事前情報取得
            bool prenoscrcap = CEnv.NoScrCap;

            // 停止
            OnKMHook(false);
            OnHotkey(false);
            OnClipChk(false);

            // 設定取得
            CEnv = d.GetEnv();
            // 開始処理
            CEnv.Init();

            // 入出力位置保存
            CEnv.EnvDlgExRect = d.Bounds;
            // The window's bounds and page are stored in the new settings so the next open
            // restores them.
            CEnv.EnvPageName = d.EnvPageName;

            // 設定書き出し
            WriteCEnv(true, true, CEnv.AutoBackup);

            // 影の設定反映には再起動が必要なため終了
            if (preshadow != CEnv.MenuShadow)
            {
                // A shadow change offers a restart. If accepted, a 250 ms timer exits the app and
                // Init is skipped; if declined, the new settings apply without a restart.
                if (MsgBox.ShowDialog(d, "影の設定を反映するには ClockLauncher2 の再起動が必要です。\r\n再起動しますか？",
                        "再起動確認", MsgBox.IconStat.Question, 0) == DialogResult.Yes)
                {
                    Timer tm = new Timer
                    {
                        Interval = 250
                    };
                    tm.Tick += TmExit_Tick;
                    tm.Start();
                    return;
                }
            }

            // This runs after the settings are written, whether or not the shadow setting changed.
            Init(false);
            if (premshowtaskbar != CEnv.MemoShowTaskbar)
            {
                MemoShowTaskbar(CEnv.MemoShowTaskbar);
            }

            // The screen-capture setting is applied to the launcher, all memos and the calendar
            // only when it changed.
            if (prenoscrcap != CEnv.NoScrCap)
            {
                SetNoScrCap(CEnv.NoScrCap);
                MemoAllNoScrCap(CEnv.NoScrCap);
                _Calendar?.SetNoScrCap(CEnv.NoScrCap);
            }
        }

        /// <summary>
        /// 環境設定ダイアログの Cancel ボタンが押されたイベント処理
        /// </summary>
        /// <param name="d">ダイアログ</param>
        public void DlgCEnv_Cancel(DlgEnv d)
        {
            // Cancel discards the edits but keeps the window's bounds and last page.
            _DlgEnv = null;

            CEnv.EnvDlgExRect = d.Bounds;
            CEnv.EnvPageName = d.EnvPageName;
        }

        /// <summary>
        /// イベント：タイマーイベント(再起動)
        /// </summary>
        private void TmExit_Tick(object sender, EventArgs e)
        {
            (sender as Timer).Stop();
            // Marks the exit as a restart before exiting.
            _RestartCL2 = true;
            AppExit(0, false);
        }

        /// <summary>
        /// CLaunch2 のウィンドウアクティブ処理
        /// </summary>
        /// <param name="itmsel">アイテムを選択状態にするフラグ</param>
        /// <param name="showcmd">コマンド表示を出すフラグ</param>
        public bool CFormActive(bool itmsel = false, bool showcmd = false)
        {
            // The form is moved onto the desktop before it is activated.
            Util.InnerDesktop(this);
            Util.SetFormActive(this, 0, showcmd ? 1 : 0);
            if (itmsel)
            {
                SelectOverItem(_ClockBtn);
            }
            // Either flag turns off see-through and side-hide so the form is fully shown.
            if (itmsel || showcmd)
            {
                SetOpacityWnd(false);
                SetSideHide(false);
            }
            return true;
        }

        /// <summary>
        /// イベント：時計タイマ
        /// </summary>
        private void TmClock_Tick(object sender, EventArgs e)
        {
            // Realigns the next tick to the next whole second; at 12:00:00.300 the interval
            // becomes 700 ms.
            TmClock.Interval = 1000 - DateTime.Now.Millisecond;

            // 経過チェック(分経過による処理)
            if (_PrevTime.Minute != DateTime.Now.Minute)
            {
                if (_PrevTime.Day != DateTime.Now.Day)
                {
                    // 日付変更時の処理
                    if (CEnv.UseCalendar && _Calendar != null)
                    {
                        _Calendar.RecalcCal(DateTime.Today);
                        _Calendar.Invalidate();

                        // The tray icon is redrawn so it shows the new day number.
                        if (CEnv.CalAlwaysTray || CEnv.CalHideWnd)
                        {
                            OnCalendarNIco(true);
                        }
                    }
                    NotificationDayMsg();
                }
                _PrevTime = DateTime.Now;

                // アラームチェック
                if (CEnv.UseAlarm)
                {
                    foreach (AlarmItem.Alarm alm in CEnv.AlarmList)
                    {
                        // Alarms are checked once per minute against the time stored just above.
                        if (alm.Chk && alm.ChkDtm(_PrevTime))
                        {
                            alm.Action();
                        }
                    }
                }
                // メール確認自動実行
                if (CEnv.UseMailChk && _MailChkBtn != null)
                {
                    _MailChkBtn.AutoMailChk();
                }
            }

            // 経過チェック
            if (CEnv.UseAlarm && CEnv.AlmCdt != null && CEnv.AlmCdt.Chk)
            {
                if (CEnv.AlmCdt.ChkDtm(DateTime.Now))
                {
                    // Chk is cleared before Action, so the countdown fires only once.
                    CEnv.AlmCdt.Chk = false;
                    CEnv.AlmCdt.Action();
                    InvalidateRect(_AlarmBtn);
                }
            }

            // システムリソースモニタ描画
            if (CEnv.UseResMon && _ResmonBtn != null)
            {
                _ResmonBtn.UpdateResmon();
                InvalidateRect(_ResmonBtn);
                // An open tooltip for the monitor is refreshed with the new figures.
                if (_MouseOverItem == _ResmonBtn && TtpMsg.Active)
                {
                    SetTtpMsg(_MouseOverItem);
                }
            }

            // ゴミ箱アイコン描画
            if (_GomibakoBtn != null)
            {
                // Both icons are cleared and the button repainted every second.
                _GomibakoBtn.BtnIcon = null;
                _GomibakoBtn.MenuIcon = null;
                InvalidateRect(_GomibakoBtn);
            }

            // 時計ボタン再描画
            InvalidateRect(_ClockBtn);

            // サイド隠し
            SetSideHide(true);
            // 不透明化
            SetOpacityWnd(true);

            // メモ帳サイド隠し処理
            if (CEnv.UseMemo && _MemoBtn != null)
            {
                MemoAllSideHide(CEnv.MemoSideAct);
            }
            // カレンダーサイド隠し処理
            if (CEnv.UseCalendar && _Calendar != null)
            {
                _Calendar.SetSideHide(true);
            }

            // 非表示設定でアクティブではないならウィンドウを隠す
            if (CEnv.HideWnd && this.Visible && !IsActive)
            {
                // With the hide setting on, the form fades out whenever it is not active.
                FadeVisible = false;
            }

            // 非表示設定でない、非表示中、ModKey ではないならウィンドウを表示する
            if (!CEnv.HideWnd && !this.Visible && !IsModkey)
            {
                // It is not shown again while hooks are paused for a listed program and that pause
                // is set to hide the launcher.
                if (!_HotKeyMouStop || !CEnv.NgPgInvisi)
                {
                    FadeVisible = true;
                }
            }

            // コマンド説明ウィンドウ非表示
            CmdHideTbox(false);

            // キーマウ／ホットキー機能が有効時
            if (CEnv.UseKMHook || CEnv.UseHotkey)
            {
                // 5 秒経ったか
                if (DateTime.Now.Second % 5 == 0)
                {
                    // キーマウ／ホットキー無効プログラムがあるなら
                    if (CEnv.NgPgList.Count > 0)
                    {
                        // キーマウ／ホットキー無効プログラムの有無
                        if (ExistsTaskList(EnumTaskList(true), CEnv.NgPgList))
                        {
                            // 無効化
                            if (!_HotKeyMouStop)
                            {
                                // _HotKeyMouStop makes pausing and resuming happen only on a
                                // change, so the notice shows once per transition.
                                OnKMHook(false);
                                OnHotkey(false);
                                OnNaviMouse(false, false, false);
                                _HotKeyMouStop = true;

                                // トースト表示
                                System.Text.StringBuilder nottmsg = new System.Text.StringBuilder();
                                nottmsg.Append("キーマウ／ホットキー無効プログラムを検出しました。\r\n");
                                nottmsg.Append("キーマウ／ホットキーアクションを 無効 にします。");
                                if (CEnv.NgPgInvisi)
                                {
                                    nottmsg.Append("\r\n併せて、ランチャー本体を 非表示 にします。");
                                    FadeVisible = false;
                                }
                                TipWnd.ShowTipWnd(nottmsg.ToString(), 3000, Util.GetIcon("imageres.dll|100", 32));
                            }
                        }
                        else
                        {
                            // 有効化
                            if (_HotKeyMouStop)
                            {
                                _HotKeyMouStop = false;
                                // Resuming restores each feature from the current settings rather
                                // than turning all of them on.
                                OnKMHook(CEnv.UseKMHook);
                                OnHotkey(CEnv.UseHotkey);
                                OnNaviMouse();

                                // トースト表示
                                System.Text.StringBuilder nottmsg = new System.Text.StringBuilder();
                                nottmsg.Append("キーマウ／ホットキー無効プログラムが無くなりました。\r\n");
                                nottmsg.Append("キーマウ／ホットキーアクションを 有効 にします。");
                                if (CEnv.NgPgInvisi)
                                {
                                    nottmsg.Append("\r\n併せて、ランチャー本体を 表示 します。");
                                    FadeVisible = true;
                                }
                                TipWnd.ShowTipWnd(nottmsg.ToString(), 3000, Util.GetIcon("imageres.dll|101", 32));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// キーマウ／ホットキー無効プログラムの実行有無チェック
        /// </summary>
        /// <param name="tasklist">タスクリスト</param>
        /// <param name="ngpglist">無効プログラムリスト</param>
        /// <returns>該当するプログラムが実行中なら true</returns>
        private bool ExistsTaskList(List<BaseItem> tasklist, List<NgPgItem> ngpglist)
        {
            // Read once, so every entry compares against the same foreground window.
            IntPtr fgwnd = Util.GetForegroundWindow();
            foreach (NgPgItem ngpg in ngpglist)
            {
                if (!ngpg.Chk)
                {
                    continue;
                }
                // ワイルドカード(*)を正規表現に変換
                string pattern = Regex.Escape(ngpg.Path).Replace("\\*", ".*");
                foreach (BaseItem task in tasklist)
                {
                    // アクティブ時のみ対象の場合は前面ウィンドウ以外を除外
                    if (ngpg.OnlyActive && (IntPtr)task.Tag != fgwnd)
                    {
                        continue;
                    }
                    if (Regex.IsMatch(task.Path, pattern, RegexOptions.IgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 日付変更時の通知処理
        /// </summary>
        private void NotificationDayMsg()
        {
            // The settings file's write time serves as the "already notified" mark. A write today
            // suppresses the day notice, and a write this year suppresses the new-year notice. If
            // the file is missing or reading it fails, both stay enabled.
            bool daymsg = true;
            bool yearmsg = true;
            try
            {
                // 設定ファイルの更新日時で本日／本年の通知済みを判定
                if (File.Exists(CLaunchEnv.XmlPath_CLaunch))
                {
                    FileInfo fi = new FileInfo(CLaunchEnv.XmlPath_CLaunch);
                    if (fi.LastWriteTime.Date >= DateTime.Today)
                    {
                        daymsg = false;
                    }
                    if (fi.LastWriteTime.Year >= DateTime.Today.Year)
                    {
                        yearmsg = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, null, false);
            }

            // カレンダーメモの通知
            if (daymsg && CEnv.UseCalendar && _Calendar != null)
            {
                // Today's calendar memo is shown for 10 seconds when the calendar is on and the
                // memo is not empty.
                string memo = CalGetMemo(DateTime.Now);
                if (memo != null && memo.Length > 0)
                {
                    System.Text.StringBuilder nottmsg = new System.Text.StringBuilder();
                    nottmsg.Append("【");
                    nottmsg.Append(DateTime.Now.ToString(Util.DTM_FMT_YMDD));
                    nottmsg.Append("】\r\n");
                    nottmsg.Append(memo);
                    TipWnd.ShowTipWnd(nottmsg.ToString(), 10000, Util.ICON_CAL.ToBitmap());
                }
            }

            // 年始の挨拶
            if (yearmsg && DateTime.Today.Day <= 7 && DateTime.Today.Month == 1)
            {
                Icon ico;
                // The current millisecond modulo 5 picks one of five icons.
                switch (DateTime.Now.Millisecond % 5)
                {
                    case 1:
                        ico = Util.GetResIcon("CLaunch2.Res.AHNY2.ico");
                        break;
                    case 2:
                        ico = Util.GetResIcon("CLaunch2.Res.AHNY3.ico");
                        break;
                    case 3:
                        ico = Util.GetResIcon("CLaunch2.Res.AHNY4.ico");
                        break;
                    case 4:
                        ico = Util.GetResIcon("CLaunch2.Res.AHNY5.ico");
                        break;
                    default:
                        ico = Util.GetResIcon("CLaunch2.Res.AHNY.ico");
                        break;
                }
                TipWnd.ShowTipWnd("【ClockLauncher2】\r\nあけまして、おめでとうございます。\r\n今年もよろしくお願いします。", 10000, ico.ToBitmap());
            }
        }
    }
}
