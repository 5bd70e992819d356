/*
 * Edits the hotkey part of a CLaunchEnv through a checkbox and a list view in which each row keeps
 * its ActionItem in Tag. SetEnv must run first: it stores the environment in _CEnv and fills the
 * view. GetEnv returns false until then, and afterwards writes back a new list built from the rows
 * in their current order. Adding, copying and editing all pass an ActionItem through DlgHotkey,
 * calling SetEnv before ShowDialog and GetEnv only when the result is OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CLaunch2.Item;

namespace CLaunch2.EnvPage {
	/// <summary>
	/// 環境設定ページ（ホットキー）
	/// </summary>
	public partial class EnvPageHotkey : EnvPageBase {
		public EnvPageHotkey(DlgEnv de, CLaunchForm cf) {
			InitializeComponent();
			this.PnlFixViewPoint.SendToBack();
			this._DlgEnv = de;
			this._CForm = cf;
		}

		/// <summary>
		/// 環境設定の値を読み込んでビューに反映する
		/// </summary>
		/// <param name="env">環境設定の値</param>
		/// <returns>実行結果</returns>
		public override bool SetEnv(CLaunchEnv env) {
			this._CEnv = env;
			// _IsSetup stays true only while the values below are loaded.
			this._IsSetup = true;

			this.ChkUseHotkey.Checked = this._CEnv.UseHotkey;
			this.FillLvwHotkey(this._CEnv.HotkeyList);
			// Called directly because CheckedChanged is raised only when Checked actually changes,
			// so loading an unchanged value would leave the group box's enabled state out of sync.
			this.ChkUseHotkey_CheckedChanged(null, EventArgs.Empty);

			this._IsSetup = false;

			return true;
		}

		/// <summary>
		/// 環境設定ビューの値を環境クラスに保存する
		/// </summary>
		/// <returns></returns>
		public override bool GetEnv() {
			if(this._CEnv == null) {
				return false;
			}

			this._CEnv.UseHotkey = this.ChkUseHotkey.Checked;
			// The list is rebuilt from the rows top to bottom, so moves and deletions made in the
			// view take effect here.
			this._CEnv.HotkeyList = this.GetLvwHotkey();

			return true;
		}

		/// <summary>
		/// ホットキーを使用するチェックボックスをチェックした時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ChkUseHotkey_CheckedChanged(object sender, EventArgs e) {
			this.GbxHotkey.Enabled = this.ChkUseHotkey.Checked;
		}

		/// <summary>
		/// ホットキーリストビューからホットキーアイテムのリストを作って返す
		/// </summary>
		/// <returns>ホットキーアイテムのリスト</returns>
		private List<ActionItem> GetLvwHotkey() {
			List<ActionItem> ailist = new List<ActionItem>();

			if(this.LvwHotkey.Items.Count == 0) {
				return ailist;
			}

			ActionItem ai;
			foreach(ListViewItem lvi in this.LvwHotkey.Items) {
				// Rows whose Tag is not an ActionItem are skipped and drop out of the saved list.
				ai = lvi.Tag as ActionItem;
				if(ai == null) {
					continue;
				}
				// Toggling a row's checkbox changes only the row, so its state is copied into the
				// item here.
				ai.Chk = lvi.Checked;
				ailist.Add(ai);
			}

			return ailist;
		}

		/// <summary>
		/// リストビューにホットキー設定リストを格納する
		/// </summary>
		/// <param name="ailist">格納するホットキー設定リスト</param>
		private void FillLvwHotkey(List<ActionItem> ailist) {
			// Clearing first means a repeated SetEnv replaces the rows instead of appending, and a
			// null or empty list leaves the view empty.
			this.LvwHotkey.Items.Clear();
			if(ailist == null || ailist.Count == 0) {
				return;
			}

			ListViewItem lvi;
			foreach(ActionItem ai in ailist) {
				lvi = new ListViewItem();
				this.SetLvwHotkey(lvi, ai);
				this.LvwHotkey.Items.Add(lvi);
			}
		}

		/// <summary>
		/// リストビューアイテムにホットキー設定を格納する
		/// </summary>
		/// <param name="lvi">格納するリストビューアイテム</param>
		/// <param name="ai">格納するホットキー設定</param>
		private void SetLvwHotkey(ListViewItem lvi, ActionItem ai) {
			if(lvi == null || ai == null) {
				return;
			}

			// Resetting the subitems lets an existing row be refilled during an edit without
			// adding columns. Text plus the two added strings yields three columns, matching the
			// three headers.
			lvi.SubItems.Clear();
			lvi.Text = ai.HotkeyStr;
			lvi.SubItems.AddRange(new String[] { ai.ActStr, ai.PathStr });
			// Setting Checked raises ItemChecked, which grays the text of unchecked rows.
			lvi.Checked = ai.Chk;
			lvi.Tag = ai;
		}

		/// <summary>
		/// ホットキーを追加する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnAddHky_Click(object sender, EventArgs e) {
			DlgHotkey dhky = new DlgHotkey(this._CForm, this._CEnv);
			ListViewItem lvi;
			// The new item starts checked with empty strings, and a row is added only when the
			// dialog returns OK.
			ActionItem ai = new ActionItem(true, 0, "", "");
			dhky.SetEnv(ai);
			if(dhky.ShowDialog(this) == DialogResult.OK) {
				dhky.GetEnv(ai);
				lvi = new ListViewItem();
				this.SetLvwHotkey(lvi, ai);
				this.LvwHotkey.Items.Add(lvi);
				this.LvwHotkey.SelectItem(lvi);
			}
		}

		/// <summary>
		/// ホットキーをコピーして追加する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnCopyHky_Click(object sender, EventArgs e) {
			if(this.LvwHotkey.SelectedItems.Count == 0) {
				return;
			}
			ListViewItem lvi = this.LvwHotkey.SelectedItems[0];
			if(lvi == null) {
				return;
			}

			ActionItem ai = lvi.Tag as ActionItem;
			if(ai == null) {
				return;
			}
			// Chk is synced before cloning so the copy carries the row's current checkbox state.
			// Editing the clone leaves the source row untouched.
			ai.Chk = lvi.Checked;
			ActionItem aiClone = ai.Clone();
			DlgHotkey dhky = new DlgHotkey(this._CForm, this._CEnv);
			dhky.SetEnv(aiClone);
			if(dhky.ShowDialog(this) == DialogResult.OK) {
				dhky.GetEnv(aiClone);
				lvi = new ListViewItem();
				this.SetLvwHotkey(lvi, aiClone);
				this.LvwHotkey.Items.Add(lvi);
				this.LvwHotkey.SelectItem(lvi);
			}
		}

		/// <summary>
		/// ホットキーリストのアイテムをダブルクリックした時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LvwHotkey_DoubleClick(object sender, EventArgs e) {
			if(this.LvwHotkey.SelectedItems.Count == 0) {
				return;
			}
			ListViewItem lvi = this.LvwHotkey.SelectedItems[0];
			if(lvi == null) {
				return;
			}

			ActionItem ai = lvi.Tag as ActionItem;
			if(ai == null) {
				return;
			}
			ai.Chk = lvi.Checked;
			DlgHotkey dhky = new DlgHotkey(this._CForm, this._CEnv);
			dhky.SetEnv(ai);
			if(dhky.ShowDialog(this) == DialogResult.OK) {
				// The row's own item is updated and the same row is refilled, so no new row
				// appears.
				dhky.GetEnv(ai);
				this.SetLvwHotkey(lvi, ai);
			}
		}

		/// <summary>
		/// ホットキーリストビューのマウスボタンが押された時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LvwHotkey_MouseDown(object sender, MouseEventArgs e) {
			// The second press of a double click sets the flag, which ItemCheck reads next.
			this.LvwHotkey.DoubleClickFlag = 2 <= e.Clicks ? true : false;
		}

		/// <summary>
		/// ホットキーリストビューアイテムがチェックされた時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LvwHotkey_ItemCheck(object sender, ItemCheckEventArgs e) {
			// Without this, a double click would toggle the checkbox as well as open the edit
			// dialog. Restoring CurrentValue cancels the toggle, and clearing the flag lets the
			// next single click toggle normally.
			if(this.LvwHotkey.DoubleClickFlag || 2 <= this.LvwHotkey.SelectedIndices.Count) {
				e.NewValue = e.CurrentValue;
				this.LvwHotkey.DoubleClickFlag = false;
			}
		}

		/// <summary>
		/// ホットキーリストビューアイテムのチェックが変更された時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LvwHotkey_ItemChecked(object sender, ItemCheckedEventArgs e) {
			// Unchecked rows are shown in gray text, and checked rows in normal text.
			e.Item.ForeColor = e.Item.Checked ? SystemColors.ControlText : SystemColors.GrayText;
		}

		/// <summary>
		/// ホットキーを上に移動する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnUpHky_Click(object sender, EventArgs e) {
			this.LvwHotkey.UpItem();
		}

		/// <summary>
		/// ホットキーを下に移動する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnDownHky_Click(object sender, EventArgs e) {
			this.LvwHotkey.DownItem();
		}

		/// <summary>
		/// ホットキーを削除する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnDelHky_Click(object sender, EventArgs e) {
			this.LvwHotkey.DeleteItem();
		}
	}
}
