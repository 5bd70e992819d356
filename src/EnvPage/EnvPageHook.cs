/*
 * Settings page for keyboard/mouse hooks, mouse gestures and the navigation-mouse overlay. SetEnv
 * copies a CLaunchEnv into the controls, and GetEnv writes the controls back into that same
 * object, so SetEnv must run first. The enable-state handlers chain together: the hook check box
 * gates every group, the navi-mouse check box gates its three sub-groups, and each sub-group also
 * needs its own check box. Gesture rows keep their GestureItem in Tag, so edits change that object
 * in place. The three opacity trackbars run 0–20 in steps of 5%.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace CLaunch2.EnvPage
{
   public partial class EnvPageHook : EnvPageBase
   {
      /// <summary>
      /// Stores the settings dialog and main form, which later go to ClActCtrl.SetClActCtrl and
      /// DlgGesture.
      /// </summary>
      public EnvPageHook(DlgEnv de, CLaunchForm cf)
      {
         InitializeComponent();
         // Sends PnlFixViewPoint to the back of the z-order so the three setting panels, which
         // share its area, draw on top of it.
         PnlFixViewPoint.SendToBack();
         _DlgEnv = de;
         _CForm = cf;

         // Under DPI scaling only these twelve action controls have their width converted with
         // Util.ToDpiInt; every other control keeps its designer size here.
         if (Util.IsDpiScale)
         {
            CacDtpDClick.Width  = Util.ToDpiInt(CacDtpDClick.Width);
            CacTbarDClick.Width = Util.ToDpiInt(CacTbarDClick.Width);
            CacDtpWheel.Width   = Util.ToDpiInt(CacDtpWheel.Width);
            CacTbarWheel.Width  = Util.ToDpiInt(CacTbarWheel.Width);
            CacDtpMClick.Width  = Util.ToDpiInt(CacDtpMClick.Width);
            CacTbarMClick.Width = Util.ToDpiInt(CacTbarMClick.Width);
            CacTtlMClick.Width  = Util.ToDpiInt(CacTtlMClick.Width);
            CacLRClick.Width    = Util.ToDpiInt(CacLRClick.Width);
            CacRDClick.Width    = Util.ToDpiInt(CacRDClick.Width);
            CacCtrlDDown.Width  = Util.ToDpiInt(CacCtrlDDown.Width);
            CacShiftDDown.Width = Util.ToDpiInt(CacShiftDDown.Width);
            CacAltDDown.Width   = Util.ToDpiInt(CacAltDDown.Width);
         }
      }

      // タブページを変更
      public void ChangeTabPage(string tpname)
      {
         // Hides all three panels first so exactly one is visible after the switch.
         PnlKeyMou.Visible   = false;
         PnlGesture.Visible  = false;
         PnlNaviMou.Visible  = false;

         switch(tpname)
         {
            // Any unmatched name, including null, falls to default and shows the key/mouse hook
            // panel.
            default:
            case "キーマウフック":
               PnlKeyMou.Visible   = true;
            break;

            case "マウスジェスチャー":
               PnlGesture.Visible  = true;
            break;

            case "ナビマウス":
               PnlNaviMou.Visible  = true;
            break;
         }
      }

      // 環境情報を変数にセット
      public override bool SetEnv(CLaunchEnv env)
      {
         _CEnv = env;
         // _IsSetup is true only while controls are being filled; the finally block resets it even
         // when loading throws.
         _IsSetup = true;

         try
         {
            ChkUseKMHook.Checked  = _CEnv.UseKMHook;

            FillLvwGesture(_CEnv.GestureList);
            CacDtpDClick.SetClActCtrl(_CEnv.DtpDClickAct, _CForm, _CEnv);
            CacTbarDClick.SetClActCtrl(_CEnv.TbarDClickAct, _CForm, _CEnv);
            CacDtpWheel.SetClActCtrl(_CEnv.DtpWheelAct, _CForm, _CEnv);
            CacTbarWheel.SetClActCtrl(_CEnv.TbarWheelAct, _CForm, _CEnv);
            CacDtpMClick.SetClActCtrl(_CEnv.DtpMClickAct, _CForm, _CEnv);
            CacTbarMClick.SetClActCtrl(_CEnv.TbarMClickAct, _CForm, _CEnv);
            CacTtlMClick.SetClActCtrl(_CEnv.TtlMClickAct, _CForm, _CEnv);
            ChkDtpMClickNoDtp.Checked  = _CEnv.DtpMClickNoDtp;
            CacLRClick.SetClActCtrl(_CEnv.LRClickAct, _CForm, _CEnv);
            CacRDClick.SetClActCtrl(_CEnv.RDClickAct, _CForm, _CEnv);
            CmbExpDClick.SelectedIndex = _CEnv.ExpDClickType;
            CmbExpMClick.SelectedIndex = _CEnv.ExpMClickType;
            ChkInnerDtp.Checked  = _CEnv.InnerDtpType;
            // InnerDtpOpt is a bit mask: 0x01 left, 0x02 bottom, 0x04 right, 0x08 top. For
            // example, 0x05 checks the left and right buttons. GetEnv rebuilds the same mask.
            ChkCnrL.Checked      = (_CEnv.InnerDtpOpt & 0x01) > 0;
            ChkCnrB.Checked      = (_CEnv.InnerDtpOpt & 0x02) > 0;
            ChkCnrR.Checked      = (_CEnv.InnerDtpOpt & 0x04) > 0;
            ChkCnrT.Checked      = (_CEnv.InnerDtpOpt & 0x08) > 0;
            ChkRClickTrayIn.Checked = _CEnv.RClickTrayIn;
            CacCtrlDDown.SetClActCtrl(_CEnv.CtrlDDAct, _CForm, _CEnv);
            CacShiftDDown.SetClActCtrl(_CEnv.ShiftDDAct, _CForm, _CEnv);
            CacAltDDown.SetClActCtrl(_CEnv.AltDDAct, _CForm, _CEnv);

            ChkUseNaviMouse.Checked = _CEnv.UseNaviMouse;
            ChkNaviCursor.Checked = _CEnv.NaviCursor;
            LblNaviCursorColor.BackColor = _CEnv.NaviCursorColor;
            // Opacity is stored as a fraction; times 20 gives the trackbar step, truncated by the
            // cast. For example, 0.75 gives 15 and shows "75%", while 0.33 gives 6.6, which
            // becomes 6 and shows "30%".
            TbrNaviCursorOpacityVal.Value = (int)(_CEnv.NaviCursorOpacityVal * 20);
            LblCircleOpacityVal.Text = (TbrNaviCursorOpacityVal.Value * 5).ToString() + "%";
            // The size is stored in pixels and integer-divided by 10, so 95 becomes step 9 and
            // shows "90px". A result outside the trackbar's 1–30 range makes the setter throw, and
            // the catch returns false.
            TbrNaviCursorSize.Value = _CEnv.NaviCursorSize /10;
            LblCircleSize.Text = (TbrNaviCursorSize.Value * 10).ToString() + "px";
            ChkNaviCursorClick.Checked = _CEnv.NaviCursorClick;

            ChkNaviMouseImg.Checked = _CEnv.NaviMouseImg;
            TbxNaviMouseImgPath.Text = _CEnv.NaviMouseImgPath;
            TbrNaviMouseOpacityVal.Value = (int)(_CEnv.NaviMouseOpacityVal * 20);
            LblMouseOpacityVal.Text = (TbrNaviMouseOpacityVal.Value * 5).ToString() + "%";
            ChkNaviMouseTracking.Checked = _CEnv.NaviMouseTracking;

            ChkNaviKeyboard.Checked = _CEnv.NaviKeyboard;
            // Only the font name and size are shown, in read-only boxes; the font itself changes
            // only through BtnNaviKeyFont_Click.
            TbxNaviKeyFont.Text = _CEnv.NaviKeyFontPrm.Name;
            TbxNaviKeyFontSize.Text = _CEnv.NaviKeyFontPrm.Size.ToString();
            TbrNaviKeyOpacityVal.Value = (int)(_CEnv.NaviKeyOpacityVal * 20);
            LblKeyOpacityVal.Text = (TbrNaviKeyOpacityVal.Value * 5).ToString() + "%";
            // Selects one of the nine position radio buttons; ids outside 0–8 select position 0.
            SetNaviKeyDispPos(_CEnv.NaviKeyDispPos);
            CmbNaviKeyDispTgt.SelectedIndex = _CEnv.NaviKeyDispTgt;
            NudNaviKeyDispOfs.Value = _CEnv.NaviKeyDispOfs;
            LblNaviKeyColorFg.BackColor = _CEnv.NaviKeyColorFg;
            LblNaviKeyColorBg.BackColor = _CEnv.NaviKeyColorBg;

            // The handlers are called directly because CheckedChanged fires only when a value
            // actually changes. Without these calls, a loaded value equal to the designer default
            // would leave the enabled states stale.
            ChkUseMHook_CheckedChanged(null, EventArgs.Empty);
            ChkNDtpMClick_CheckedChanged(null, EventArgs.Empty);
            ChkInnerDtp_CheckedChanged(null, EventArgs.Empty);
         }
         catch(Exception ex)
         {
            // The error is logged under "ClassName.SetEnv" and the method returns false. Controls
            // filled before the exception keep their new values.
            Util.WriteErr(this.GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            return false;
         }
         finally
         {
            _IsSetup = false;
         }

         return true;
      }

      // 環境情報を変数に取得
      public override bool GetEnv()
      {
         // Returns false and leaves everything untouched if SetEnv never supplied an environment.
         if (_CEnv == null) return false;

         _CEnv.UseKMHook    = ChkUseKMHook.Checked;
         // The list holds the same GestureItem objects stored in the row Tags, with each one's Chk
         // refreshed from its row's check box.
         _CEnv.GestureList     = GetLvwGesture();
         _CEnv.DtpDClickAct    = CacDtpDClick.GetClActCtrl();
         _CEnv.TbarDClickAct   = CacTbarDClick.GetClActCtrl();
         _CEnv.DtpWheelAct     = CacDtpWheel.GetClActCtrl();
         _CEnv.TbarWheelAct    = CacTbarWheel.GetClActCtrl();
         _CEnv.DtpMClickAct    = CacDtpMClick.GetClActCtrl();
         _CEnv.TbarMClickAct   = CacTbarMClick.GetClActCtrl();
         _CEnv.TtlMClickAct    = CacTtlMClick.GetClActCtrl();
         _CEnv.DtpMClickNoDtp  = ChkDtpMClickNoDtp.Checked;
         _CEnv.LRClickAct      = CacLRClick.GetClActCtrl();
         _CEnv.RDClickAct      = CacRDClick.GetClActCtrl();
         _CEnv.ExpDClickType   = CmbExpDClick.SelectedIndex;
         _CEnv.ExpMClickType   = CmbExpMClick.SelectedIndex;
         _CEnv.InnerDtpType    = ChkInnerDtp.Checked;
         _CEnv.InnerDtpOpt     = (ChkCnrL.Checked ? 0x01 : 0) |
                                 (ChkCnrB.Checked ? 0x02 : 0) |
                                 (ChkCnrR.Checked ? 0x04 : 0) |
                                 (ChkCnrT.Checked ? 0x08 : 0);
         _CEnv.RClickTrayIn    = ChkRClickTrayIn.Checked;
         _CEnv.CtrlDDAct       = CacCtrlDDown.GetClActCtrl();
         _CEnv.ShiftDDAct      = CacShiftDDown.GetClActCtrl();
         _CEnv.AltDDAct        = CacAltDDown.GetClActCtrl();

         _CEnv.UseNaviMouse = ChkUseNaviMouse.Checked;
         _CEnv.NaviCursor = ChkNaviCursor.Checked;
         // Converts the trackbar step back to pixels; step 9 stores 90.
         _CEnv.NaviCursorSize = TbrNaviCursorSize.Value * 10;
         _CEnv.NaviCursorColor = LblNaviCursorColor.BackColor;
         // The step is divided by Maximum (20), with a floor of 0.1. Step 0 or 1 stores 0.1, and
         // step 15 stores 0.75. A stored 0.1 reloads as step 2, which shows "10%".
         _CEnv.NaviCursorOpacityVal = Math.Max((double)TbrNaviCursorOpacityVal.Value / TbrNaviCursorOpacityVal.Maximum, 0.1);
         _CEnv.NaviCursorClick = ChkNaviCursorClick.Checked;

         _CEnv.NaviMouseImg = ChkNaviMouseImg.Checked;
         _CEnv.NaviMouseImgPath = TbxNaviMouseImgPath.Text;
         _CEnv.NaviMouseOpacityVal = Math.Max((double)TbrNaviMouseOpacityVal.Value / TbrNaviMouseOpacityVal.Maximum, 0.1);
         _CEnv.NaviMouseTracking = ChkNaviMouseTracking.Checked;

         _CEnv.NaviKeyboard = ChkNaviKeyboard.Checked;
         _CEnv.NaviKeyOpacityVal = Math.Max((double)TbrNaviKeyOpacityVal.Value / TbrNaviKeyOpacityVal.Maximum, 0.1);
         _CEnv.NaviKeyDispPos = GetNaviKeyDispPos();
         _CEnv.NaviKeyDispTgt = CmbNaviKeyDispTgt.SelectedIndex;
         // The up-down has no decimal places and ranges from -1000 to 1000, so the conversion
         // yields a whole number in that range.
         _CEnv.NaviKeyDispOfs = Convert.ToInt32(NudNaviKeyDispOfs.Value);
         _CEnv.NaviKeyColorFg = LblNaviKeyColorFg.BackColor;
         _CEnv.NaviKeyColorBg = LblNaviKeyColorBg.BackColor;

         return true;
      }

      /// <summary>
      /// Maps ids 0–8 to the radio buttons, which the designer lays out in three rows of three
      /// starting top-left. Any other id selects button 0.
      /// </summary>
      private void SetNaviKeyDispPos(int id)
      {
         switch (id)
         {
            default:
            case 0: RbtNaviKeyDispPos0.Checked = true; break;
            case 1: RbtNaviKeyDispPos1.Checked = true; break;
            case 2: RbtNaviKeyDispPos2.Checked = true; break;
            case 3: RbtNaviKeyDispPos3.Checked = true; break;
            case 4: RbtNaviKeyDispPos4.Checked = true; break;
            case 5: RbtNaviKeyDispPos5.Checked = true; break;
            case 6: RbtNaviKeyDispPos6.Checked = true; break;
            case 7: RbtNaviKeyDispPos7.Checked = true; break;
            case 8: RbtNaviKeyDispPos8.Checked = true; break;
         }
      }
      /// <summary>
      /// Inverse of SetNaviKeyDispPos: returns the index of the first checked button, or 0 if none
      /// is checked.
      /// </summary>
      private int GetNaviKeyDispPos()
      {
         if (RbtNaviKeyDispPos0.Checked) return 0;
         if (RbtNaviKeyDispPos1.Checked) return 1;
         if (RbtNaviKeyDispPos2.Checked) return 2;
         if (RbtNaviKeyDispPos3.Checked) return 3;
         if (RbtNaviKeyDispPos4.Checked) return 4;
         if (RbtNaviKeyDispPos5.Checked) return 5;
         if (RbtNaviKeyDispPos6.Checked) return 6;
         if (RbtNaviKeyDispPos7.Checked) return 7;
         if (RbtNaviKeyDispPos8.Checked) return 8;
         return 0;
      }

      // マウスフック有無変更時
      private void ChkUseMHook_CheckedChanged(object sender, EventArgs e)
      {
         // The hook check box is the master switch for all hook groups and the gesture panel. The
         // navi-mouse chain is then recomputed, because it depends on the same box.
         GbxMouHook.Enabled   = ChkUseKMHook.Checked;
         GbxMouHookEx.Enabled = ChkUseKMHook.Checked;
         GbxKeyHook.Enabled   = ChkUseKMHook.Checked;
         PnlGesture.Enabled   = ChkUseKMHook.Checked;
         SetNavbiMouseEnavle();
      }

      // 中クリック共通動作変更時
      private void ChkNDtpMClick_CheckedChanged(object sender, EventArgs e)
      {
         // When common middle-click is on, the desktop row's label becomes a plain "middle click",
         // and the taskbar and title-bar middle-click rows are disabled. Their saved actions are
         // still read by GetEnv.
         LblDtpMClick.Text      = ChkDtpMClickNoDtp.Checked ? "中クリック" : "デスクトップで中クリック";
         CacTbarMClick.Enabled  = !ChkDtpMClickNoDtp.Checked;
         LblTbarMClick.Enabled  = !ChkDtpMClickNoDtp.Checked;
         CacTtlMClick.Enabled   = !ChkDtpMClickNoDtp.Checked;
         LblTtlMClick.Enabled   = !ChkDtpMClickNoDtp.Checked;
      }


      // ListViewをジェスチャリストにして返す
      List<Item.GestureItem> GetLvwGesture()
      {
         List<Item.GestureItem> geslist = new List<Item.GestureItem>();
         // Always returns a list, empty rather than null when there are no rows.
         if (LvwGesture.Items.Count == 0) return geslist;

         foreach (ListViewItem lvi in LvwGesture.Items)
         {
            // Rows whose Tag is not a GestureItem are skipped and not returned.
            Item.GestureItem gi = lvi.Tag as Item.GestureItem;
            if (gi != null) {
               gi.Chk = lvi.Checked;
               geslist.Add(gi);
            }
         }
         return geslist;
      }
      // ジェスチャリストをListViewにセット
      void FillLvwGesture(List<Item.GestureItem> geslist)
      {
         // Clearing first means a null or empty list leaves the view empty instead of showing the
         // previous gestures.
         LvwGesture.Items.Clear();
         if ((geslist == null) || (geslist.Count == 0)) return;

         foreach (Item.GestureItem gi in geslist)
         {
            ListViewItem lvi = new ListViewItem();
            SetLvwGesture(lvi, gi);
            LvwGesture.Items.Add(lvi);
         }
      }
      // ListViewItemにジェスチャをセット
      void SetLvwGesture(ListViewItem lvi, Item.GestureItem gi)
      {
         if ((lvi == null) || (gi == null)) return;

         // Sub-items are cleared so the same row can be refilled after an edit without stacking
         // extra columns.
         lvi.SubItems.Clear();
         lvi.Text = gi.GestureStr;
         lvi.SubItems.AddRange(new string[] { gi.ActStr, gi.PathStr });
         lvi.Checked = gi.Chk;
         // The Tag link is what GetLvwGesture and the double-click editor use to reach the
         // GestureItem behind a row.
         lvi.Tag = gi;
      }


      // ジェスチャー追加ボタンクリック時
      private void BtnAddGesture_Click(object sender, EventArgs e)
      {
         DlgGesture dg = new DlgGesture(_CForm, _CEnv);
         // The only difference from BtnAddCorner_Click is the constructor argument, false here and
         // true there. On OK the item is appended and selected; otherwise the new item is
         // discarded.
         CLaunch2.Item.GestureItem gi = new CLaunch2.Item.GestureItem(false);

         dg.SetEnv(gi);
         if (dg.ShowDialog(this) == DialogResult.OK)
         {
            dg.GetEnv(gi);
            ListViewItem lvi = new ListViewItem();
            SetLvwGesture(lvi, gi);
            LvwGesture.Items.Add(lvi);
            LvwGesture.SelectItem(lvi);
         }
      }

      // コーナー追加ボタンクリック時
      private void BtnAddCorner_Click(object sender, EventArgs e)
      {
         DlgGesture dg = new DlgGesture(_CForm, _CEnv);
         // Same flow as BtnAddGesture_Click, but the GestureItem is created with true.
         CLaunch2.Item.GestureItem gi = new CLaunch2.Item.GestureItem(true);

         dg.SetEnv(gi);
         if (dg.ShowDialog(this) == DialogResult.OK)
         {
            dg.GetEnv(gi);
            ListViewItem lvi = new ListViewItem();
            SetLvwGesture(lvi, gi);
            LvwGesture.Items.Add(lvi);
            LvwGesture.SelectItem(lvi);
         }
      }

      // 上へ移動ボタンクリック時
      private void BtnUpGesture_Click(object sender, EventArgs e)
      {
         // Reordering is done inside ListViewEx; the saved order is whatever row order
         // GetLvwGesture later walks.
         LvwGesture.UpItem();
      }

      // 下へ移動ボタンクリック時
      private void BtnDownGesture_Click(object sender, EventArgs e)
      {
         LvwGesture.DownItem();
      }

      // 削除ボタンクリック時
      private void BtnDelGesture_Click(object sender, EventArgs e)
      {
         LvwGesture.DeleteItem();
      }


      // ダブルクリックで編集
      private void LvwGesture_DoubleClick(object sender, EventArgs e)
      {
         if (LvwGesture.SelectedItems.Count == 0) return;
         ListViewItem lvi = LvwGesture.SelectedItems[0];
         if (lvi == null) return;
         Item.GestureItem gi = lvi.Tag as Item.GestureItem;
         if (gi == null) return;
         // Copies the row's current check state into the item before opening the dialog, since Chk
         // is otherwise synced only in GetLvwGesture. On OK the same row is rewritten in place.
         gi.Chk = lvi.Checked;

         DlgGesture dg = new DlgGesture(_CForm, _CEnv);
         dg.SetEnv(gi);
         if (dg.ShowDialog(this) == DialogResult.OK)
         {
             dg.GetEnv(gi);
             SetLvwGesture(lvi, gi);
         }
      }


      // チェック変更
      private void LvwGesture_MouseDown(object sender, MouseEventArgs e)
      {
         // Records whether this press is part of a double click, so ItemCheck can tell an edit
         // gesture from a check toggle.
         LvwGesture.DoubleClickFlag = (2 <= e.Clicks);
      }

      private void LvwGesture_ItemCheck(object sender, ItemCheckEventArgs e)
      {
         // ダブルクリック時
         // 複数選択時
         if (LvwGesture.DoubleClickFlag || (2 <= LvwGesture.SelectedIndices.Count))
         {
            e.NewValue = e.CurrentValue;
            LvwGesture.DoubleClickFlag = false;
         }
      }
      private void LvwGesture_ItemChecked(object sender, ItemCheckedEventArgs e)
      {
         // Unchecked rows are drawn in grey, checked rows in normal text colour.
         e.Item.ForeColor = e.Item.Checked ? SystemColors.ControlText : SystemColors.GrayText;
      }

      //----------------------------------------------------------------------
      // デスクトップ内に収めるのチェック変更時
      private void ChkInnerDtp_CheckedChanged(object sender, EventArgs e)
      {
         // The four edge buttons are editable only while "keep inside desktop" is checked.
         GbxInnerDtp.Enabled = ChkInnerDtp.Checked;
      }

      //----------------------------------------------------------------------

      private void SetNavbiMouseEnavle()
      {
         // Each navi group requires the hook box, the navi-mouse box and its own box all to be
         // checked. The mix of & and && on booleans gives the same result either way.
         ChkUseNaviMouse.Enabled = ChkUseKMHook.Checked;

         ChkNaviCursor.Enabled = ChkUseKMHook.Checked & ChkUseNaviMouse.Checked;
         GbxNaviCursor.Enabled = ChkUseKMHook.Checked & ChkUseNaviMouse.Checked && ChkNaviCursor.Checked;
         ChkNaviMouseImg.Enabled = ChkUseKMHook.Checked & ChkUseNaviMouse.Checked;
         GbxNaviMouseImg.Enabled = ChkUseKMHook.Checked & ChkUseNaviMouse.Checked && ChkNaviMouseImg.Checked;
         ChkNaviKeyboard.Enabled = ChkUseKMHook.Checked & ChkUseNaviMouse.Checked;
         GbxNaviKeyboard.Enabled = ChkUseKMHook.Checked & ChkUseNaviMouse.Checked && ChkNaviKeyboard.Checked;
      }

      private void ChkUseNaviMouse_CheckedChanged(object sender, EventArgs e)
      {
         SetNavbiMouseEnavle();
      }

      private void ChkNaviCursor_CheckedChanged(object sender, EventArgs e)
      {
         // Recomputes only this group, using the same rule as SetNavbiMouseEnavle.
         GbxNaviCursor.Enabled = ChkUseKMHook.Checked & ChkUseNaviMouse.Checked && ChkNaviCursor.Checked;
      }

      private void ChkNaviMouseImg_CheckedChanged(object sender, EventArgs e)
      {
         GbxNaviMouseImg.Enabled = ChkUseKMHook.Checked & ChkUseNaviMouse.Checked && ChkNaviMouseImg.Checked;
      }

      private void ChkNaviKeyboard_CheckedChanged(object sender, EventArgs e)
      {
         GbxNaviKeyboard.Enabled = ChkUseKMHook.Checked & ChkUseNaviMouse.Checked && ChkNaviKeyboard.Checked;
      }

      private void LblNaviCursorColor_Click(object sender, EventArgs e)
      {
         // The label's background colour is the setting itself. It is assigned only when the
         // dialog returns a different colour, and GetEnv reads it back.
         Color col = Util.OpenColorDialog(this.ParentForm, LblNaviCursorColor.BackColor);
         if (col != LblNaviCursorColor.BackColor) LblNaviCursorColor.BackColor = col;
      }

      private void LblNaviKeyColorFg_Click(object sender, EventArgs e)
      {
         Color col = Util.OpenColorDialog(this.ParentForm, LblNaviKeyColorFg.BackColor);
         if (col != LblNaviKeyColorFg.BackColor) LblNaviKeyColorFg.BackColor = col;
      }

      private void LblNaviKeyColorBg_Click(object sender, EventArgs e)
      {
         Color col = Util.OpenColorDialog(this.ParentForm, LblNaviKeyColorBg.BackColor);
         if (col != LblNaviKeyColorBg.BackColor) LblNaviKeyColorBg.BackColor = col;
      }

      private void TbrNaviCursorSize_ValueChanged(object sender, EventArgs e)
      {
         // The label shows the trackbar step times 10 as pixels, matching what GetEnv stores.
         LblCircleSize.Text = (TbrNaviCursorSize.Value * 10).ToString() + "px";
      }

      private void TbrNaviCursorOpacityVal_ValueChanged(object sender, EventArgs e)
      {
         // The label shows the step times 5 as a percentage; the stored fraction is floored at 0.1
         // in GetEnv even when this shows "0%".
         LblCircleOpacityVal.Text = (TbrNaviCursorOpacityVal.Value * 5).ToString() + "%";
      }

      private void TbrNaviMouseOpacityVal_ValueChanged(object sender, EventArgs e)
      {
         LblMouseOpacityVal.Text = (TbrNaviMouseOpacityVal.Value * 5).ToString() + "%";
      }

      private void TbrNaviKeyOpacityVal_ValueChanged(object sender, EventArgs e)
      {
         LblKeyOpacityVal.Text = (TbrNaviKeyOpacityVal.Value * 5).ToString() + "%";
      }

      private void BtnNaviMouseImgPath_Click(object sender, EventArgs e)
      {
         // Opens the folder browser starting at the default image folder. A null result (no
         // selection) leaves the current path unchanged.
         DirectoryInfo dir = Util.FolderBrowserDialog(this.ParentForm, "ナビマウス画像があるフォルダを選択してください。", CLaunchEnv.NaviMouseImgFolder);
         if (dir == null) return;
         TbxNaviMouseImgPath.Text = dir.FullName;
      }

      private void BtnNaviMouseImgPathDef_Click(object sender, EventArgs e)
      {
         // Resets the text box to CLaunchEnv.NaviMouseImgFolder; the value is saved only when
         // GetEnv runs.
         TbxNaviMouseImgPath.Text = CLaunchEnv.NaviMouseImgFolder;
      }

      private void BtnNaviKeyFont_Click(object sender, EventArgs e)
      {
         DlgSelFont dsf = new DlgSelFont(_CEnv.NaviKeyFont); 
         // Any result other than Cancel is accepted. The font is written straight into _CEnv here,
         // not in GetEnv like the other settings.
         if (dsf.ShowDialog(this) != DialogResult.Cancel)
         {
            _CEnv.NaviKeyFont = dsf.SelectFont;
            _CEnv.NaviKeyFontPrm = dsf.SelectFontPrm;
            TbxNaviKeyFont.Text = dsf.FontName;
            TbxNaviKeyFontSize.Text = dsf.FontSize.ToString();
         }
      }
   }
}
