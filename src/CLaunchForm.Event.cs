/*
 * Handles keyboard moves between launcher buttons and the low-level mouse hook events that drive
 * screen-edge actions, mouse gestures, tray-in of windows and right double-click actions. Each
 * cursor move goes first to the edge check (CornerAct and GetCornerAct). It then becomes a
 * direction code appended to _MGPrmList, and GestureAct matches the list's string against the
 * configured gestures. A right-button gesture is only remembered in _MGHitItem and runs when the
 * right button is released. Every action is queued through TmKeyMouAct_Start with a 50 ms delay.
 * Setting _MGPrevTickCount starts a cooldown that later moves respect.
 */
using CLaunch2.Item;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CLaunch2
{
    /// <summary>
    /// ランチャーウィンドウクラス (イベント処理)
    /// </summary>
    public partial class CLaunchForm
    {
        /// <summary>
        /// KeyDown イベント
        /// </summary>
        private void CLaunchForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Left and Right assign this, so any other key that reaches the end of the switch
            // calls SelectOverItem with null.
            BaseItem newitem = null;

            switch (e.KeyCode)
            {
                case Keys.Left:
                    // Steps one button backward (-1) from the hovered item; Right passes +1 to
                    // step forward.
                    newitem = GetNextItem(_MouseOverItem, -1);
                    break;
                case Keys.Right:
                    newitem = GetNextItem(_MouseOverItem, 1);
                    break;
                // Enter and Down behave like a left click on the hovered button, with the button's
                // bottom-left corner turned into screen coordinates as the position.
                case Keys.Enter:
                case Keys.Down:
                    // With no hovered button these keys do nothing and skip the selection change
                    // below.
                    if (_MouseOverItem == null) return;
                    Point part = new Point(_MouseOverItem.BtnRect.Left, _MouseOverItem.BtnRect.Bottom);
                    _MouseOverItem.BtnExec(MouseButtons.Left, this.PointToScreen(part));
                    return;
                // Up does the same with the right button, from the same bottom-left anchor.
                case Keys.Up:
                    if (_MouseOverItem == null) return;
                    Point part_r = new Point(_MouseOverItem.BtnRect.Left, _MouseOverItem.BtnRect.Bottom);
                    _MouseOverItem.BtnExec(MouseButtons.Right, this.PointToScreen(part_r));
                    return;
            }
            SelectOverItem(newitem);
        }

        /// <summary>
        /// マウス移動イベント (マウスジェスチャー処理)
        /// </summary>
        private void _GKMHook_MouseMoveEvent(object sender, MouseEventArg e)
        {
            // ナビマウスイベント通知
            _NaviCursor?.GKMHook_MouseMoveEvent(sender, e);
            // The navigation helpers get every hook move, including repeats of the same point,
            // before any filtering below.
            _NaviMouse?.GKMHook_MouseMoveEvent(sender, e);

            // 座標重複を省く
            if (_SkipGKMHookMouseMovePoint == Cursor.Position)
            {
                // The hook can report a move while the cursor stays put; comparing with the last
                // handled position drops those repeats.
                return;
            }
            _SkipGKMHookMouseMovePoint = Cursor.Position;

            // コーナーアクションのチェック
            if (_UseCorner)
            {
                // 前回と同じ場合はパスする
                if ((Environment.TickCount - _MGPrevTickCount) < _MGTipWndLifeTime)
                {
                    // _MGPrevTickCount is stamped whenever an edge or gesture action fires, so
                    // moves within _MGTipWndLifeTime ms are ignored; for example, with a 1000 ms
                    // lifetime and an action at tick 5000, moves up to tick 5999 are dropped.
                    return;
                }
                // CornerAct(false) is true while the cursor sits on a configured edge, and it
                // fires the action only on the first such move. _SkipCornerMouseAction then makes
                // later moves on that edge return without firing again until the cursor leaves.
                if (CornerAct(false) == true)
                {
                    // アクション条件に当てはまる時はマウスジェスチャーを抑制する
                    _SkipCornerMouseAction = true;
                    return;
                }
                else
                {
                    _SkipCornerMouseAction = false;
                }
            }

            // マウスジェスチャーアクションのチェック
            if (_UseGesture == false)
            {
                return;
            }
            // While a right-drag of an Explorer or desktop item is detected, gestures are not
            // tracked.
            if (_NowRbtnDrag)
            {
                return;
            }
            if ((Environment.TickCount - _MGPrevTickCount) < _MGTipWndLifeTime)
            {
                // 前回と同じ場合はパスする
                return;
            }
            if (Control.MouseButtons == MouseButtons.Left)
            {
                // 左クリックされていたら
                return;
            }

            // マウスの移動を方向化
            int way = 0;
            // A positive xd means the cursor moved left, and a positive yd means it moved up,
            // because screen Y grows downward.
            int xd = (_MGPrevPoint.X - Cursor.Position.X);
            int yd = (_MGPrevPoint.Y - Cursor.Position.Y);
            // The larger axis decides, and a tie goes to horizontal: 1 left, 2 right, 3 up, 4
            // down. For example, from (100,100) to (70,110) with sensitivity 20, xd=30 and yd=-10,
            // so way=1.
            if (Math.Abs(xd) >= Math.Abs(yd))
            {
                if (xd >= _MGSensitivityPoint)
                {
                    way = 1;
                }
                else if (xd <= -_MGSensitivityPoint)
                {
                    way = 2;
                }
            }
            else
            {
                if (yd >= _MGSensitivityPoint)
                {
                    way = 3;
                }
                else if (yd <= -_MGSensitivityPoint)
                {
                    way = 4;
                }
            }

            // 同一位置は処理を抜ける
            if (way == 0)
            {
                // _MGPrevPoint is not moved on a small step, so small movements add up until one
                // axis reaches _MGSensitivityPoint.
                return;
            }

            // The next direction is measured from here.
            _MGPrevPoint = Cursor.Position;

            // A repeated direction adds no entry, so the list never holds two equal directions in
            // a row: a long leftward drag stays a single "left".
            if (_MGPrmList.Count > 0 && _MGPrmList[_MGPrmList.Count - 1].Way == way)
            {
                // 前回と同じ方向なら、リストの一部更新のみ
                _MGPrmList[0].Time = Environment.TickCount;
                if (_MGHitItem != null)
                {
                    // Passing false only extends the life of a tip that is already shown for a
                    // pending right-button gesture, so it does not fade while the drag continues.
                    ShowTipWnd(_MGHitItem, _MGTipWndLifeTime, false);
                }
                return;
            }

            // リストに登録する
            MouGesPrm prm;
            // Once the list holds 21 entries, the oldest is removed and its object reused, so the
            // list never grows past 21.
            if (_MGPrmList.Count > 20)
            {
                // リストが長すぎたら、頭を削る
                prm = _MGPrmList[0];
                _MGPrmList.RemoveAt(0);
                prm.Way = way;
                prm.Time = Environment.TickCount;
            }
            else
            {
                // リストを追加
                prm = new MouGesPrm(way, Environment.TickCount);
            }
            // Each new direction is checked against the gestures right away.
            _MGPrmList.Add(prm);

            // マウスストロークアクションのチェック
            GestureAct();
        }

        /// <summary>
        /// コーナーアクションランチャー部処理
        /// </summary>
        /// <param name="click">クリックフラグ</param>
        private bool CornerAct(bool click)
        {
            // Returns false when the cursor is on no configured edge, which also lets the caller
            // reset _SkipCornerMouseAction.
            GestureItem gi = GetCornerAct(click);
            if (gi == null)
            {
                return false;
            }
            // On moves, an edge that has already fired reports true without queuing the action
            // again; clicks always fire.
            if (!click && _SkipCornerMouseAction)
            {
                return true;
            }

            // 遅延実行(タイマ開始)
            TmKeyMouAct_Start(50, new KeyMouAct(gi.ActType, gi.ActPath, gi.OptType));
            // Starts the cooldown that the move handler checks before re-evaluating edges and
            // gestures.
            _MGPrevTickCount = Environment.TickCount;
            return true;
        }

        /// <summary>
        /// コーナーアクション取得処理
        /// </summary>
        /// <param name="click">クリックフラグ</param>
        /// <returns>マウスジェスチャー</returns>
        private GestureItem GetCornerAct(bool click)
        {
            Point pt = Cursor.Position;
            // Edges are tested on the screen that contains the cursor, by exact pixel equality.
            Rectangle scr = Util.PtToScreen(pt);
            bool top = (pt.Y == scr.Top);
            // Rectangle Bottom and Right are exclusive, so on a 1920x1080 screen at the origin the
            // last row is y=1079 and the last column is x=1919.
            bool bottom = (pt.Y == scr.Bottom - 1);
            bool left = (pt.X == scr.Left);
            bool right = (pt.X == scr.Right - 1);
            // Entries are tried in list order, and the first match wins.
            foreach (GestureItem gi in _CornerList)
            {
                // Entries flagged for clicks are skipped on plain moves; unflagged entries can
                // match on both moves and clicks.
                if ((gi.Corner & 0b_0000_0010_0000_0000) > 0 && !click)
                {
                    // クリック時のコーナーアクションマウスクリックフラグ
                    continue;
                }
                // Corner flags need both edges at once, while the side flags below exclude the
                // corners, so one pixel never counts as both a corner and a side.
                if ((gi.Corner & 0b_0000_0000_0000_0010) > 0 && (left && top))
                {
                    // 左上
                    return gi;
                }
                else if ((gi.Corner & 0b_0000_0000_0000_0100) > 0 && (left && !(top || bottom)))
                {
                    // 左辺
                    return gi;
                }
                else if ((gi.Corner & 0b_0000_0000_0000_1000) > 0 && (left && bottom))
                {
                    // 左下
                    return gi;
                }
                else if ((gi.Corner & 0b_0000_0000_0001_0000) > 0 && (bottom && !(left || right)))
                {
                    // 下辺
                    return gi;
                }
                else if ((gi.Corner & 0b_0000_0000_0010_0000) > 0 && (bottom && right))
                {
                    // 右下
                    return gi;
                }
                else if ((gi.Corner & 0b_0000_0000_0100_0000) > 0 && (right && !(top || bottom)))
                {
                    // 右辺
                    return gi;
                }
                else if ((gi.Corner & 0b_0000_0000_1000_0000) > 0 && (right && top))
                {
                    // 右上
                    return gi;
                }
                else if ((gi.Corner & 0b_0000_0001_0000_0000) > 0 && (top && !(left || right)))
                {
                    // 上辺
                    return gi;
                }
            }
            return null;
        }

        /// <summary>
        /// マウスストロークアクションマウス移動イベント処理
        /// </summary>
        private bool GestureAct()
        {
            // Builds the stroke string from the whole list, oldest first.
            string mgstr = GetMGStr();
            foreach (GestureItem gi in _GestureList)
            {
                // Only enabled entries with a non-empty gesture are considered.
                if (gi.Chk && gi.Gesture != null && gi.Gesture.Length > 0)
                {
                    // 右クリックストローク
                    if (gi.RbtnClick && Control.MouseButtons != MouseButtons.Right)
                    {
                        continue;
                    }
                    // 右クリックストローク以外
                    if (!gi.RbtnClick && Control.MouseButtons == MouseButtons.Right)
                    {
                        continue;
                    }

                    // The list must end with the gesture. Counting Gesture.Length entries back
                    // from the end gives the entry whose time is compared; for 5 entries and a
                    // length of 2, that is index 3, and it must be within _MGSensitivityTime ms of
                    // now.
                    if (mgstr.EndsWith(gi.Gesture) && ((Environment.TickCount - _MGPrmList[_MGPrmList.Count - (gi.Gesture.Length)].Time) <= _MGSensitivityTime))
                    {
                        // A right-button gesture is only remembered and shown in the tip; the
                        // button-up handler runs it.
                        if (gi.RbtnClick)
                        {
                            // 右クリックストローク対応
                            _MGHitItem = gi;
                            ShowTipWnd(_MGHitItem, _MGTipWndLifeTime, true);
                        }
                        else
                        {
                            // 右クリックストローク以外は、ここで処理実行
                            ClearMGParam();

                            // 遅延実行(タイマ開始)
                            TmKeyMouAct_Start(50, new KeyMouAct(gi.ActType, gi.ActPath, gi.OptType));
                            _MGPrevTickCount = Environment.TickCount;
                        }
                        return true;
                    }
                }
            }

            // When nothing matches, any pending right-button gesture is dropped and its tip
            // hidden, so moving on past a gesture cancels it.
            if (_MGHitItem != null)
            {
                HideTipWnd();
                _MGHitItem = null;
            }
            return false;
        }

        /// <summary>
        /// マウスジェスチャー処理(状態クリア)
        /// </summary>
        private void ClearMGParam()
        {
            // Resets the origin, stroke list and drag flag together so the next gesture starts
            // from the current position.
            _MGPrevPoint = Cursor.Position;
            _MGPrmList.Clear();
            _NowRbtnDrag = false;
        }

        /// <summary>
        /// マウスジェスチャー処理(登録ストリングス取得)
        /// </summary>
        /// <returns>ストリングス</returns>
        private string GetMGStr()
        {
            // Concatenates each entry's WayStr in list order.
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < _MGPrmList.Count; i++)
            {
                s.Append(_MGPrmList[i].WayStr);
            }

            return s.ToString();
        }

        /// <summary>
        /// 低水準右クリック押下イベント
        /// </summary>
        private void _GKMHook_RButtonDownEvent(object sender, MouseEventArg e)
        {
            // ナビマウスイベント通知
            _NaviCursor?.GKMHook_RButtonDownEvent(sender, e);
            _NaviMouse?.GKMHook_RButtonDownEvent(sender, e);

            // Each right press starts a new gesture from the press point.
            ClearMGParam();
            if (_UseGesture)
            {
                // ドラッグ中チェック(50ms 後に確認する)
                Timer tm = new Timer
                {
                    Interval = 50
                };
                tm.Tick += TmRbtn_Tick;
                tm.Start();
            }
        }

        /// <summary>
        /// イベント：タイマーイベント (ドラッグ中チェック)
        /// </summary>
        private void TmRbtn_Tick(object sender, EventArgs e)
        {
            (sender as Timer).Stop();

            // The drag flag is set if an Explorer item or a desktop item is under the cursor. Once
            // set, it stays set until ClearMGParam, and while set the move handler skips gestures.
            if (!_NowRbtnDrag)
            {
                _NowRbtnDrag = (PtIsExplorer(Cursor.Position, CLaunchForm.PtOpt.SelItm) != IntPtr.Zero);
            }
            if (!_NowRbtnDrag)
            {
                _NowRbtnDrag = PtIsDesktop(Cursor.Position, CLaunchForm.PtOpt.SelItm);
            }
        }

        /// <summary>
        /// 低水準右クリック開放イベント
        /// </summary>
        private void _GKMHook_RButtonUpEvent(object sender, MouseEventArg e)
        {
            // ナビマウスイベント通知
            _NaviCursor?.GKMHook_RButtonUpEvent(sender, e);
            _NaviMouse?.GKMHook_RButtonUpEvent(sender, e);

            // Releasing the right button while the left is down runs the left+right action, and
            // this takes priority over every other check here.
            if (_LBtnIsDown && CEnv.LRClickAct.IsUse)
            {
                // 遅延実行(タイマ開始)
                TmKeyMouAct_Start(50, new KeyMouAct(CEnv.LRClickAct.ActType, CEnv.LRClickAct.ActPath, CEnv.LRClickAct.OptType, true));
                return;
            }

            // マウスジェスチャー操作処理
            if (_MGHitItem != null)
            {
                // A pending right-button gesture is consumed here. It runs only if its tip is
                // still visible, so a release after the tip has expired does nothing.
                ClearMGParam();

                if (IsMGTipWndVisible)
                {
                    // 遅延実行(タイマ開始)
                    TmKeyMouAct_Start(50, new KeyMouAct(_MGHitItem.ActType, _MGHitItem.ActPath, _MGHitItem.OptType, true));
                }
                _MGTipWnd?.HideTipWnd();
                _MGHitItem = null;
                // Starts the cooldown so the release does not feed straight into new edge or
                // gesture checks.
                _MGPrevTickCount = Environment.TickCount;
                return;
            }

            // 右クリックでの、タスクトレイのホスト化の戻し
            if (CEnv.RClickTrayIn)
            {
                nint h = Util.WindowFromPoint(Cursor.Position);
                // Right-clicking where the window under the cursor answers WM_NCHITTEST with 20
                // (HTCLOSE, the close button) puts its top-level window (GetAncestor with GA_ROOT)
                // into the tray; the window itself is used if it has no ancestor.
                if (PtIsHotspot(h, Cursor.Position, 20))
                {
                    nint parenth = Util.GetAncestor(h, Util.GA_ROOT);
                    TaskTrayIn(parenth != IntPtr.Zero ? parenth : h);
                    return;
                }
            }

            // 右ダブルクリックアクションチェック
            if (CEnv.RDClickAct.IsUse)
            {
                // 500ms 以内に連続している場合、アクション実行
                if (Environment.TickCount - _RBPrevTickCount < 500)
                {
                    if (Math.Abs(_RBPrevPoint.X - Cursor.Position.X) < 3)
                    {
                        if (Math.Abs(_RBPrevPoint.Y - Cursor.Position.Y) < 3)
                        {
                            // Clearing the stored release means a third quick release starts a new
                            // pair instead of pairing with the second.
                            _RBPrevTickCount = 0;
                            _RBPrevPoint = new Point(-1, -1);

                            // 遅延実行(タイマ開始)
                            TmKeyMouAct_Start(50, new KeyMouAct(CEnv.RDClickAct.ActType, CEnv.RDClickAct.ActPath, CEnv.RDClickAct.OptType, true));
                            return;
                        }
                    }
                }
                // Otherwise this release becomes the first half of a possible pair.
                _RBPrevTickCount = Environment.TickCount;
                _RBPrevPoint = Cursor.Position;
            }
        }
    }
}
