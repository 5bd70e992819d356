/*
 * Shows the launcher's alarm list in a check-box list view and copies it to and from a CLaunchEnv.
 * SetEnv fills the view from the environment's AlarmList and stores each Alarm object in its row's
 * Tag. Add, copy and double-click open DlgAlarm and redraw the row from the resulting Alarm, while
 * delete and move are passed to ListViewEx. GetEnv then collects the Tags back in row order, so
 * SetEnv must run first. Because the rows hold the same Alarm references as the list they came
 * from, edits change those objects before GetEnv is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static CLaunch2.Item.AlarmItem;

namespace CLaunch2.EnvPage {
    /// <summary>ランチャー設定ページ アラームページ</summary>
    public partial class EnvPageAlarm : EnvPageBase {
        /// <summary>初期化</summary>
        /// <param name="de">ダイアログ</param>
        /// <param name="cf">メインフォーム</param>
        public EnvPageAlarm(DlgEnv de, CLaunchForm cf) {
            InitializeComponent();
            PnlFixViewPoint.SendToBack();
            // The main form is kept so it can be passed to every DlgAlarm this page opens.
            _DlgEnv = de;
            _CForm = cf;
        }

        /// <summary>ページ初期化 各ページコントロールにデータ設定</summary>
        /// <param name="env">ランチャー環境データ</param>
        /// <returns>非同期実行が真</returns>
        public override bool SetEnv(CLaunchEnv env) {
            _CEnv = env;
            _IsSetup = true;
            try {
                //アラーム
                ChkUseAlarm.Checked = _CEnv.UseAlarm;
                FillLvwAlarm(_CEnv.AlarmList);
                // Setting Checked to the value it already has raises no CheckedChanged, so the
                // handler is called directly to make the group box's enabled state match the
                // loaded flag.
                ChkUseAlarm_CheckedChanged(null, EventArgs.Empty);
            }
            catch (Exception e) {
                Util.WriteErr(GetType().Name + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name, e);
                return false;
            }
            finally {
                // This clears _IsSetup even when an exception makes the method log the error and
                // return false.
                _IsSetup = false;
            }

            return true;
        }

        /// <summary>ページ取得 内部データ反映後データ取得</summary>
        /// <returns>取得 真=正常, 偽=失敗</returns>
        public override bool GetEnv() {
            // Returns false when SetEnv has never stored an environment, so there is nothing to
            // write to.
            if (_CEnv == null) {
                return false;
            }

            //アラーム
            _CEnv.UseAlarm = ChkUseAlarm.Checked;
            _CEnv.AlarmList = GetLvwAlarm();
            return true;
        }

        /// <summary>ランチャー機能 アラーム機能を使用する変更</summary>
        private void ChkUseAlarm_CheckedChanged(object sender, EventArgs e) {
            GbxAlarm.Enabled = ChkUseAlarm.Checked;
        }

        /// <summary>ランチャー機能 アラーム項目一覧取得</summary>
        /// <returns>項目一覧</returns>
        private List<Alarm> GetLvwAlarm() {
            // Builds a new list in display order. Rows whose Tag is not an Alarm are skipped, and
            // each kept Alarm's Chk is refreshed from its row's check box before it is added.
            var almList = new List<Alarm>();
            if (LvwAlarm.Items.Count == 0) {
                return almList;
            }

            Alarm al;
            foreach (ListViewItem lvi in LvwAlarm.Items) {
                al = lvi.Tag as Alarm;
                if (al != null) {
                    al.Chk = lvi.Checked;
                    almList.Add(al);
                }
            }

            return almList;
        }

        /// <summary>ランチャー機能 アラーム項目一覧設定</summary>
        /// <param name="almList">項目一覧</param>
        private void FillLvwAlarm(List<Alarm> almList) {
            // The view is cleared first, so a null or empty list leaves it empty rather than
            // keeping stale rows.
            LvwAlarm.Items.Clear();
            if (almList == null || almList.Count == 0) {
                return;
            }

            ListViewItem lvi;
            foreach (var al in almList) {
                lvi = new ListViewItem();
                SetLvwAlarm(lvi, al);
                LvwAlarm.Items.Add(lvi);
            }
        }

        /// <summary>ランチャー機能 アラームデータ設定</summary>
        /// <param name="lvi">リストビューアイテム</param>
        /// <param name="al">アラームデータ</param>
        private void SetLvwAlarm(ListViewItem lvi, Alarm al) {
            if (lvi == null || al == null) {
                return;
            }

            // The old subitems are cleared so that redrawing an edited row does not add extra
            // columns. Text fills the first column, and the two added subitems fill the action and
            // path columns.
            lvi.SubItems.Clear();
            lvi.Text = al.DtmspStr;
            lvi.SubItems.AddRange(new[] {al.ActIdStr, al.ActPath});
            lvi.Checked = al.Chk;
            // The Tag links the row to its Alarm, which GetLvwAlarm and the edit and copy handlers
            // read back.
            lvi.Tag = al;
        }

        /// <summary>ランチャー機能 アラーム削除 ボタンを押す</summary>
        private void BtnDelAlarm_Click(object sender, EventArgs e) {
            LvwAlarm.DeleteItem();
        }

        /// <summary>ランチャー機能 アラームリスト ダブルクリック</summary>
        private void LvwAlarm_DoubleClick(object sender, EventArgs e) {
            if (LvwAlarm.SelectedItems.Count == 0) {
                return;
            }

            var lvi = LvwAlarm.SelectedItems[0];
            if (lvi == null) {
                return;
            }

            var al = lvi.Tag as Alarm;
            if (al == null) {
                return;
            }

            // The row's current check state is copied into the Alarm before the dialog gets it. On
            // OK the same object is passed to GetEnv and the row is redrawn; on cancel the row is
            // not redrawn.
            al.Chk = lvi.Checked;
            DlgAlarm dlgAl = new DlgAlarm(_CForm);
            dlgAl.SetEnv(al, false);
            if (dlgAl.ShowDialog(this) == DialogResult.OK) {
                dlgAl.GetEnv(al);
                SetLvwAlarm(lvi, al);
            }
        }

        /// <summary>ランチャー機能 アラームリスト マウスボタンが押される</summary>
        private void LvwAlarm_MouseDown(object sender, MouseEventArgs e) {
            // Records whether this press is the second click of a double click, for
            // LvwAlarm_ItemCheck to read.
            LvwAlarm.DoubleClickFlag = e.Clicks >= 2;
        }

        /// <summary>ランチャー操作 アラーム一覧 項目チェック動作</summary>
        private void LvwAlarm_ItemCheck(object sender, ItemCheckEventArgs e) {
            // Example: double-clicking a checked row sets the flag on the second press, so the
            // check change that press would cause is cancelled by restoring CurrentValue, the flag
            // is cleared, and the row stays checked. A check change while two or more rows are
            // selected is also cancelled.
            if (LvwAlarm.DoubleClickFlag || LvwAlarm.SelectedIndices.Count >= 2) {
                e.NewValue = e.CurrentValue;
                LvwAlarm.DoubleClickFlag = false;
            }
        }

        /// <summary>ランチャー操作 アラーム一覧 項目チェック状態変更事後</summary>
        private void LvwAlarm_ItemChecked(object sender, ItemCheckedEventArgs e) {
            // Unchecked rows are drawn in gray text and checked rows in normal text.
            e.Item.ForeColor = e.Item.Checked ? SystemColors.ControlText : SystemColors.GrayText;
        }

        /// <summary>ランチャー機能 アラーム追加 ボタンを押す</summary>
        private void BtnAddAlarm_Click(object sender, EventArgs e) {
            DlgAlarm dlgAl = new DlgAlarm(_CForm);
            ListViewItem lvi;
            // The new Alarm becomes a row only when the dialog returns OK; on cancel it is
            // dropped.
            var al = new Alarm();
            dlgAl.SetEnv(al, false);
            if (dlgAl.ShowDialog(this) == DialogResult.OK) {
                dlgAl.GetEnv(al);
                lvi = new ListViewItem();
                SetLvwAlarm(lvi, al);
                LvwAlarm.Items.Add(lvi);
                LvwAlarm.SelectItem(lvi);
            }
        }

        /// <summary>ランチャー機能 アラーム複製 ボタンを押す</summary>
        private void BtnCpyAlarm_Click(object sender, EventArgs e) {
            if (LvwAlarm.SelectedItems.Count == 0) {
                return;
            }

            ListViewItem lvi = LvwAlarm.SelectedItems[0];
            if (lvi == null) {
                return;
            }

            var al = lvi.Tag as Alarm;
            if (al == null) {
                return;
            }

            // Chk is synced before cloning so the copy starts with the row's visible check state.
            // Only the clone goes to the dialog, and a new row is added only on OK.
            al.Chk = lvi.Checked;
            var newAl = al.Clone();
            DlgAlarm dlgAl = new DlgAlarm(_CForm);
            dlgAl.SetEnv(newAl, false);
            if (dlgAl.ShowDialog(this) == DialogResult.OK) {
                dlgAl.GetEnv(newAl);
                lvi = new ListViewItem();
                SetLvwAlarm(lvi, newAl);
                LvwAlarm.Items.Add(lvi);
                LvwAlarm.SelectItem(lvi);
            }
        }

        /// <summary>ランチャー機能 アラーム↑上移動 ボタンを押す</summary>
        private void BtnUpAlarm_Click(object sender, EventArgs e) {
            LvwAlarm.UpItem();
        }

        /// <summary>ランチャー機能 アラーム↓下移動 ボタンを押す</summary>
        private void BtnDownAlarm_Click(object sender, EventArgs e) {
            LvwAlarm.DownItem();
        }
    }
}
