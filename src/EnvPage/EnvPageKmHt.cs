/*
 * Edits the hotkey display option and the list of programs that turn keyboard, mouse and hotkey
 * actions off while they run. SetEnv stores the environment, sets two checkboxes and builds one
 * ListView row per NgPgItem, keeping that object in the row's Tag. The add button, double-click
 * editing, file drops and the up, down and delete buttons change the rows. GetEnv turns the rows
 * back into a list in their on-screen order, so moving rows changes the saved order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CLaunch2.Item;


namespace CLaunch2.EnvPage
{
	public partial class EnvPageKmHt : EnvPageBase
	{
		public EnvPageKmHt(DlgEnv de, CLaunchForm cf)
		{
			InitializeComponent();
			PnlFixViewPoint.SendToBack();	// SplitterDistanceのかわりに固定エリアコントロールの表示順位制御で代用

			_DlgEnv		= de;
			_CForm		= cf;
		}

		public override bool SetEnv(CLaunchEnv env)
		{
			_CEnv = env;
			_IsSetup = true;

			// env is dereferenced directly here, so it must not be null.
			ChkDispMouPos.Checked	= _CEnv.DispMouPos;		// キーマウ／ホットキー：本体は、マウスカーソル位置に表示する（0=保存位置）
			ChkNgPgInvisi.Checked	= _CEnv.NgPgInvisi;		// 登録しているプログラム起動中は、キーマウ／ホットキー無効（★チェックがなくてもこっちの機能が優先）
			FillLvwNgPgList(_CEnv.NgPgList);				// キーマウ／ホットキーを無効にするプログラム

			_IsSetup = false;
			return true;
		}

		public override bool GetEnv()
		{
			if (_CEnv == null) {
				return false;
			}

			_CEnv.DispMouPos	= ChkDispMouPos.Checked;	// キーマウ／ホットキー：本体は、マウスカーソル位置に表示する（0=保存位置）
			_CEnv.NgPgInvisi	= ChkNgPgInvisi.Checked;	// 登録しているプログラム起動中は、キーマウ／ホットキー無効（★チェックがなくてもこっちの機能が優先）
			_CEnv.NgPgList		= GetLvwNgPgList();			// キーマウ／ホットキーを無効にするプログラム

			return true;
		}


		private void SetLvwNgPgList(ListViewItem lvi, NgPgItem np)
		{
			if (lvi == null || np == null) {
				return;
			}

			// The row is rebuilt from scratch so the same method serves new rows and edited ones.
			// Text fills the path column, and the single added subitem shows a note in the second
			// column only when OnlyActive is set. Tag holds the very NgPgItem object, so later
			// edits to it reach GetLvwNgPgList.
			lvi.SubItems.Clear();
			lvi.Tag     = np;            
			lvi.Checked = np.Chk;
			lvi.Text    = np.Path;
			lvi.SubItems.AddRange(new string[] { (np.OnlyActive ? "アクティブ（ウインドウ最前面）時のみ" : "") });
		}

		private void FillLvwNgPgList(List<NgPgItem> ngpglist)
		{
			LvwNgPgList.Items.Clear();
			// A null or empty list leaves the view with no rows.
			if (ngpglist == null || ngpglist.Count == 0) return;

			ListViewItem lvi;
			foreach (NgPgItem ei in ngpglist) {
				lvi = new ListViewItem();
				SetLvwNgPgList(lvi, ei);	// リストの初期化
				LvwNgPgList.Items.Add(lvi);
			}
		}

		// ListViewの全アイテムのクラスデータを取得する
		private List<NgPgItem> GetLvwNgPgList()
		{
			// Callers always get a list, empty when there are no rows.
			List<NgPgItem> rt = new List<NgPgItem>();

			if (LvwNgPgList.Items.Count == 0) {
				return rt;
			}

			NgPgItem np;
			foreach (ListViewItem lvi in LvwNgPgList.Items) {
				// Rows without an NgPgItem tag are skipped. The checkbox can be toggled without
				// the dialog, so its state is copied back into each item here.
				np = (lvi.Tag as NgPgItem);
				if (np != null) {
					np.Chk = lvi.Checked;
					rt.Add(np);
				}
			}

			return rt;
		}

		private void LvwNgPgList_MouseDown(object sender, MouseEventArgs e)
		{
			// Clicks is 2 on the second press of a double-click, and ItemCheck reads the flag.
			LvwNgPgList.DoubleClickFlag = (2 <= e.Clicks);
		}

		private void LvwNgPgList_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (LvwNgPgList.DoubleClickFlag || 2 <= LvwNgPgList.SelectedIndices.Count) {
				e.NewValue = e.CurrentValue;	// ダブルクリック時や2個以上選択中の場合はチェック状態を変えない
				// The flag is reset so the next single click toggles the checkbox normally.
				LvwNgPgList.DoubleClickFlag = false;
			}
		}

		private void LvwNgPgList_ItemChecked(object sender, ItemCheckedEventArgs e)
		{	// チェックされた色を格納
			// Checked rows are drawn in the normal text colour and unchecked rows are greyed.
			e.Item.ForeColor = (e.Item.Checked) ? SystemColors.ControlText : SystemColors.GrayText;
		}

		private void LvwNgPgList_DoubleClick(object sender, EventArgs e)
		{
			if (LvwNgPgList.SelectedItems.Count == 0) {
				return; // リスト上にない
			}

			ListViewItem lvi = LvwNgPgList.SelectedItems[0];
			if (lvi == null) {
				return; // attempt to call it on a null object.
			}

			NgPgItem np = (lvi.Tag as NgPgItem);
			if (np == null) {
				return; // attempt to call it on a null object.
			}

			// The dialog is filled from the item. On OK its values go into that same NgPgItem and
			// the row is redrawn. On cancel the item is left unchanged.
			DlgNgpg dlg = new DlgNgpg(_CForm, _CEnv);
			dlg.Fullpath    = np.Path;
			dlg.Chked       = np.Chk;
			dlg.OnlyActive  = np.OnlyActive;
			if (dlg.ShowDialog(this.ParentForm) != DialogResult.OK) {
				return; // Cancel
			}

			np.Path			= dlg.Fullpath;
			np.Chk			= dlg.Chked;
			np.OnlyActive	= dlg.OnlyActive;
			SetLvwNgPgList(lvi, np);
		}

		#region ドラッグアンドドロップ

		private void LvwNgPgList_DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops are accepted, and only as a copy.
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
				Util.DDHDragEnter(this.Handle, e.Data, e.Effect);
			}
			else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void LvwNgPgList_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
				Util.DDHSetDropDescription(e.Data, Util.DropImageType.DROPIMAGE_COPY, "無効プログラム登録", null);
				Util.DDHDragOver(e.Effect);
			}
			else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void LvwNgPgList_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				Util.DDHDragDrop(e.Data, e.Effect);
				// Each dropped path becomes a new checked row with OnlyActive false. A path that
				// is already listed is added again as another row.
				String[] sa = (String[])e.Data.GetData(DataFormats.FileDrop, false);
				if (sa == null) return;

				ListViewItem lvi = null;

				foreach (String sp in sa) {
					lvi = new ListViewItem();
					SetLvwNgPgList(lvi, new NgPgItem(true, sp, false));
					LvwNgPgList.Items.Add(lvi);
				}
				// lvi is still null only when the drop held no paths. Otherwise the last added row
				// is selected.
				if(lvi != null) {
					LvwNgPgList.SelectItem(lvi);
				}
			}
		}

		private void LvwNgPgList_DragLeave(object sender, EventArgs e)
		{
			Util.DDHDragLeave();
		}

		#endregion

		#region ボタンイベント

		private void BtnAddNgPg_Click(object sender, EventArgs e)
		{
			DlgNgpg dlg = new DlgNgpg(_CForm, _CEnv);
			if (dlg.ShowDialog(this.ParentForm) != DialogResult.OK) {
				return; // Cancel
			}

			ListViewItem lvi = new ListViewItem();
			// The new row goes at the end of the list and is selected.
			SetLvwNgPgList(lvi, new NgPgItem(dlg.Chked, dlg.Fullpath, dlg.OnlyActive));
			LvwNgPgList.Items.Add(lvi);
			LvwNgPgList.SelectItem(lvi);
		}

		private void BtnUpNgPg_Click(object sender, EventArgs e)
		{
			// Row order set here is the order GetEnv saves.
			LvwNgPgList.UpItem();
		}

		private void BtnDownNgPg_Click(object sender, EventArgs e)
		{
			LvwNgPgList.DownItem();
		}

		private void BtnDelNgPg_Click(object sender, EventArgs e)
		{
			LvwNgPgList.DeleteItem();
		}

		#endregion
	}
}
