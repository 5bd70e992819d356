/*
 * Implements a modal settings dialog for sticky memos, with three tab pages: per-memo design and
 * page text, settings shared by all memos, and a recycle list of deleted memo files. SetEnv fills
 * the controls from a cloned MemoDat and the environment object, and GetEnv writes the controls
 * back into a target MemoDat and environment once the dialog returns. While the dialog is open,
 * edits go into the private clone _Memo, and SetPreview applies them to the memo text box. The
 * _IsSetup flag mutes change handlers while code sets controls. The recycle list loads lazily on
 * first visit, and its entries can be deleted or restored.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CLaunch2
{

	public class DlgMemoEnv : Form
	{
		/// <summary>
		/// Sorts ListView rows by one column's text using String.Compare, then flips the sign for
		/// descending order. The date column's "yyyy/MM/dd HH:mm" text therefore sorts in time
		/// order.
		/// </summary>
		public class LvwLogComparer : IComparer
		{
			int _Column = -1;
			bool _SortOrder = true;
			public LvwLogComparer(int col, bool so)
			{
				_Column = col;
				_SortOrder = so;
			}

			public int Compare(Object x, Object y)
			{
				ListViewItem item1 = (ListViewItem)x;
				ListViewItem item2 = (ListViewItem)y;

				int ret = String.Compare(item1.SubItems[_Column].Text, item2.SubItems[_Column].Text);

				if ( ! _SortOrder )
					ret *= -1;

				return ret;
			}
		}

		/// <summary>
		/// True while code fills controls, so that SelectedIndexChanged and CheckedChanged handlers
		/// return without acting on values they did not get from the user.
		/// </summary>
		bool _IsSetup;
		bool _SortOrder;
		/// <summary>
		/// Column 1 is the last-write-time column; with _SortOrder false the list starts newest
		/// first.
		/// </summary>
		int _SortCol = 1;

		CLaunchForm CForm;

		CLaunchMemo CMemo;
		CLaunchEnv CEnv;

		CLaunchMemo.MemoDat _Memo;

		/// <summary>
		/// Holds the recycle file last picked in the list; BtnRecovery_Click restores this object
		/// and its Filenm.
		/// </summary>
		CLaunchMemo.MemoDat _MemoRecycle;
		/// <summary>
		/// Index into CmbTitle.Items of the page shown in TbxMemo.
		/// </summary>
		int _CurPageId;

		/// <summary>
		/// Set after the first load of the recycle list so that later tab switches do not re-read
		/// the folder.
		/// </summary>
		bool _ReadLogFile;

		public DlgMemoEnv(CLaunchForm cf, CLaunchMemo cm, CLaunchEnv cenv)
		{
			InitializeComponent();

			this.Icon = (Icon)Util.ICON_MEMO.Clone();
			this.Font = Util.DLG_FONT;
			CForm = cf;
			CMemo = cm;
			CEnv = cenv;

			// EM_SETTABSTOPS with a single value places a tab stop at every multiple of it,
			// measured in dialog template units; wParam carries the count 1.
			int[] tabs = { 16 };
			int tabLength = tabs.Length;
			IntPtr lpTabs = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(int)) * tabs.Length);
			Marshal.Copy(tabs, 0, lpTabs, tabs.Length);
			Util.SendMessage(TbxMemo.Handle, Util.EM_SETTABSTOPS, new IntPtr(tabLength), lpTabs);

			// Without a memo the first tab is removed, so every later tab index drops by one;
			// TabEnv_SelectedIndexChanged allows for that.
			if ( CMemo == null )
				TabEnv.TabPages.Remove(TapMemo);
		}

		private void DlgMemoEnv_Shown(object sender, EventArgs e)
		{
			if ( CMemo != null )
			{
				CmbTitle.Focus();
			}
		}

		/// <summary>
		/// _IsSetup stays true for the whole fill because setting SelectedIndex and Checked would
		/// otherwise fire handlers that write half-loaded values back.
		/// </summary>
		public void SetEnv(CLaunchMemo.MemoDat md, CLaunchEnv cenv)
		{
			_IsSetup = true;

			if ( md != null )
			{
				_CurPageId = md.CurPageId;
				// Later edits change this clone and not md, so a cancelled dialog leaves the
				// caller's data as it was.
				_Memo = md.Clone(md.CMemo, false);

				foreach ( CLaunchMemo.MemoText t in _Memo.Memos )
				{
					CmbTitle.Items.Add(t);
				}

				SetPage(_CurPageId);

				TbxMemoFont.Text = _Memo.MemoFontPrm.Name;
				TbxMemoFontSize.Text = _Memo.MemoFontPrm.Size.ToString();

				LblColorBack.BackColor = _Memo.ColorBack;
				LblColorText.BackColor = _Memo.ColorText;
				LblColorBorder.BackColor = _Memo.ColorBorder;
				LblColorLink.BackColor = _Memo.ColorLink;

				ChkDrawBorder.Checked = _Memo.DrawBorder;

				ChkOpacityWnd.Checked = _Memo.OpacityWnd;
				// The trackbar runs 0 to 20 in 5% steps. For example, OpacityVal 0.75 gives 15,
				// shown as "75%"; 0.77 gives 15.4, which truncates to 15.
				TbrOpacityVal.Value = ((int)(_Memo.OpacityVal * 20.0));
				LblOpacityVal.Text = (TbrOpacityVal.Value * 5).ToString() + "%";
				CmbWndMode.SelectedIndex = _Memo.WndMode;

				SetPreview(false);
			}
			if ( cenv != null )
			{
				CmbSideAct.SelectedIndex = cenv.MemoSideAct;

				ChkAutoSize.Checked = cenv.MemoAutoSize;
				ChkShowTaskbar.Checked = cenv.MemoShowTaskbar;
			}

			_IsSetup = false;
		}

		/// <summary>
		/// Must run after the user confirms. It first flushes the page being edited, then replaces
		/// md.Memos with the combo's items in their order. It always returns true.
		/// </summary>
		public bool GetEnv(CLaunchMemo.MemoDat md, CLaunchEnv cenv)
		{
			if ( md != null )
			{
				GetPage(_CurPageId);

				md.Memos.Clear();

				foreach ( CLaunchMemo.MemoText t in CmbTitle.Items )
				{
					md.Memos.Add(t);
				}

				md.MemoFontPrm = _Memo.MemoFontPrm.Clone();

				md.ColorBack = LblColorBack.BackColor;
				md.ColorText = LblColorText.BackColor;
				md.ColorBorder = LblColorBorder.BackColor;
				md.ColorLink = LblColorLink.BackColor;

				md.DrawBorder = ChkDrawBorder.Checked;

				md.OpacityWnd = ChkOpacityWnd.Checked;
				// Turns the trackbar back into a fraction with a floor of 0.1. For example, 15/20
				// gives 0.75, and 0 gives 0.1 rather than an invisible window.
				md.OpacityVal = Math.Max((double)TbrOpacityVal.Value / (double)TbrOpacityVal.Maximum, 0.1);
				md.WndMode = CmbWndMode.SelectedIndex;
			}
			if ( cenv != null )
			{
				cenv.MemoSideAct = CmbSideAct.SelectedIndex;

				cenv.MemoAutoSize = ChkAutoSize.Checked;
				cenv.MemoShowTaskbar = ChkShowTaskbar.Checked;
			}

			return true;
		}

		// 確定
		private void BtnOk_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		// 閉じる
		private void BtnClose_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		// タブページ変更
		private void TabEnv_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The log tab is index 2 when the memo tab exists and index 1 when it has been
			// removed; each branch checks CMemo so that only the log tab triggers the load.
			switch ( TabEnv.SelectedIndex )
			{
				case 1:
					if ( CMemo == null && ! _ReadLogFile )
					{
						FillLvwLog();
						_ReadLogFile = true;
					}
					break;
				case 2:
					if ( CMemo != null && ! _ReadLogFile )
					{
						FillLvwLog();
						_ReadLogFile = true;
					}
					break;
			}
		}

		// リサイズ
		private void DlgMemoEnv_ResizeEnd(object sender, EventArgs e)
		{
			// Only the memo tab has the hand-drawn border around TbxMemo, so only it needs a full
			// repaint after a resize.
			switch ( TabEnv.SelectedIndex )
			{
				case 0:
					TbxMemo.Parent.Invalidate(true);
					break;
			}
		}

		#region ・付箋メモパラメータ

		// ページ取得
		private void GetPage(int pageid)
		{
			// An index outside the list is ignored, so calling this with no pages or a stale index
			// does nothing.
			if ( pageid < 0 || pageid >= CmbTitle.Items.Count )
				return;

			CLaunchMemo.MemoText memo = CmbTitle.Items[pageid] as CLaunchMemo.MemoText;
			if ( memo != null )
			{
				// タイトル、付箋メモ設定
				memo.Title = CmbTitle.Text;
				memo.Text = TbxMemo.Text;

				// 付箋メモをプロジェクトに戻す
				CmbTitle.Items[pageid] = memo;
			}
		}

		// ページ表示
		private void SetPage(int pageid)
		{
			if ( pageid < 0 || pageid >= CmbTitle.Items.Count )
				return;

			// 前後ボタン
			BtnPrevPage.Enabled = ((pageid == 0) ? false : true);
			// With 3 pages, page 0 disables Prev and page 2 disables Next; a single page disables
			// both.
			BtnNextPage.Enabled = ((pageid == CmbTitle.Items.Count - 1) ? false : true);

			// プロジェクトに保存されているメモを取得
			CLaunchMemo.MemoText memo = CmbTitle.Items[pageid] as CLaunchMemo.MemoText;

			// ページ表示
			if ( memo != null )
			{
				// Setting SelectedIndex raises CmbTitle_SelectedIndexChanged, so callers set
				// _IsSetup first when the previous text must not be copied again.
				CmbTitle.SelectedIndex = pageid;
				TbxMemo.Text = memo.Text;

				_CurPageId = pageid;
			}
		}

		// 付箋メモ(ページ)前
		private void BtnPrevPage_Click(object sender, EventArgs e)
		{
			// Saves the current page before stepping; SetPage ignores an index past either end, so
			// the view stays put at the boundaries.
			_IsSetup = true;

			GetPage(_CurPageId);
			SetPage(_CurPageId - 1);

			_IsSetup = false;
		}

		// 付箋メモ(ページ)次
		private void BtnNextPage_Click(object sender, EventArgs e)
		{
			_IsSetup = true;

			GetPage(_CurPageId);
			SetPage(_CurPageId + 1);

			_IsSetup = false;
		}

		// 付箋メモ(ページ)変更
		private void CmbTitle_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only the body text is copied back here; the title is committed by Enter in
			// CmbTitle_KeyDown or by GetPage.
			if ( _IsSetup )
				return;

			// 必ず今のページを保存してから次のページへ
			// 編集中にタイトルをクリックされると他のページのテキストが現在のページに書き込まれる
			CLaunchMemo.MemoText memo = CmbTitle.Items[_CurPageId] as CLaunchMemo.MemoText;
			if ( memo != null )
			{
				memo.Text = TbxMemo.Text;
			}

			SetPage(CmbTitle.SelectedIndex);
		}

		// 付箋メモ(ページ)タイトルKeyDown
		private void CmbTitle_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter commits the typed title to the current page. Assigning the item back makes the
			// combo re-read its display text.
			if ( e.KeyCode == Keys.Return )
			{
				// タイトル
				_Memo.Memos[_CurPageId].Title = CmbTitle.Text;
				CmbTitle.Items[_CurPageId] = _Memo.Memos[_CurPageId];
			}
		}

		// 保存
		private void TbxMemo_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Ctrl+S in the memo text acts like the OK button: setting DialogResult closes the
			// modal dialog as confirmed.
			if ( e.Control && e.KeyCode == Keys.S )
				BtnOk_Click(null, EventArgs.Empty);
		}
        #endregion

        #region ・イベント

        // 付箋メモフォント
        private void BtnMemoFont_Click(object sender, EventArgs e)
		{
			// A Cancel result keeps the current font. Any other result stores both the font and
			// its parameters, which GetEnv later copies out.
			DlgSelFont dlg = new DlgSelFont(_Memo.MemoFont);
			if ( dlg.ShowDialog(this) != DialogResult.Cancel )
			{
				_Memo.MemoFont = dlg.SelectFont;
				_Memo.MemoFontPrm = dlg.SelectFontPrm;

				TbxMemoFont.Text = dlg.FontName;
				TbxMemoFontSize.Text = dlg.FontSize.ToString();

				SetPreview(false);
			}
		}

		// 背景色
		private void LblColorBack_Click(object sender, EventArgs e)
		{
			// The memo and preview change only when the chosen color differs from the current
			// swatch, so closing the picker unchanged costs nothing.
			Color col = Util.OpenColorDialog(this, LblColorBack.BackColor);
			if ( col != LblColorBack.BackColor )
			{
				LblColorBack.BackColor = col;
				_Memo.ColorBack = col;
				SetPreview(false);
			}
		}

		// 文字色
		private void LblColorText_Click(object sender, EventArgs e)
		{
			Color col = Util.OpenColorDialog(this, LblColorText.BackColor);
			if ( col != LblColorText.BackColor )
			{
				LblColorText.BackColor = col;
				_Memo.ColorText = col;
				SetPreview(false);
			}
		}

		// 枠線色
		private void LblColorBorder_Click(object sender, EventArgs e)
		{
			Color col = Util.OpenColorDialog(this, LblColorBorder.BackColor);
			if ( col != LblColorBorder.BackColor )
			{
				LblColorBorder.BackColor = col;
				_Memo.ColorBorder = col;
				SetPreview(false);
			}
		}

		// ハイパーリンク文字色
		private void LblColorLink_Click(object sender, EventArgs e)
		{
			Color col = Util.OpenColorDialog(this, LblColorLink.BackColor);
			if ( col != LblColorLink.BackColor )
			{
				LblColorLink.BackColor = col;
				_Memo.ColorLink = col;
				SetPreview(false);
			}
		}

		// 付箋メモデザイン
		private void Design_CheckedChanged(object sender, EventArgs e)
		{
			// Calls SetPreview(true), which runs GetEnv on _Memo and CEnv so the draw-border
			// choice reaches _Memo before the repaint.
			if ( _IsSetup )
				return;

			SetPreview(true);
		}

		// 付箋メモ透過ボタン（％表示）
		private void TbrOpacityVal_ValueChanged(object sender, EventArgs e)
		{
			LblOpacityVal.Text = (TbrOpacityVal.Value * 5).ToString() + "%";
		}

		// 付箋メモプレビュー
		private void SetPreview(bool getEnv)
		{
			// When getEnv is true, every control value, including those on the shared tab, is
			// first written into _Memo and CEnv.
			if ( getEnv )
				GetEnv(_Memo, CEnv);

			if ( _Memo != null )
			{
				_Memo.InitDesignPrm();
				TbxMemo.Font = _Memo.MemoFont;
				TbxMemo.ForeColor = _Memo.ColorText;
				TbxMemo.BackColor = _Memo.ColorBack;
				// Invalidating the parent with its children triggers TapMemo_Paint, which redraws
				// the border in the new color or leaves it out.
				TbxMemo.Parent.Invalidate(true);
			}
		}

		#endregion

		#region ・ログ

		// ログファイルの一覧
		private void FillLvwLog()
		{
			// Reads the recycle folder's .xml files into the list, skipping files marked System.
			// Write errors are logged and do not stop the dialog.
			LvwLog.Items.Clear();

			try
			{
				ListViewItem lvi;

				DirectoryInfo dir = Util.GetDirectoryInfo(CLaunchEnv.Path_MemoRecycle);
				// A missing folder returns here with an empty list and no sorter set.
				if ( dir == null || !dir.Exists )
					return;

				FileInfo[] files = dir.GetFiles("*.xml");

				LvwLog.BeginUpdate();

				foreach ( FileInfo file in files )
				{
					if ( (file.Attributes & FileAttributes.System) != 0 )
						continue;

					lvi = new ListViewItem();

					lvi.Text = file.Name;
					lvi.SubItems.AddRange(new string[]
					{
						file.LastWriteTime.ToString("yyyy/MM/dd HH:mm"),
						file.Length.ToString()
					});

					LvwLog.Items.Add(lvi);
				}

				LvwLog.EndUpdate();
			}
			catch ( Exception ex )
			{
				Util.WriteErr(GetType().Name + "." + MethodInfo.GetCurrentMethod().Name, ex, null, false);
			}

			// Each reload resets sorting to the date column, newest first.
			_SortCol = 1;
			_SortOrder = false;
			LvwLog.ListViewItemSorter = new DlgMemoEnv.LvwLogComparer(_SortCol, _SortOrder);
		}

		// ソートキー作成
		private void LvwLog_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the sorted column again flips the order. A new column keeps the current
			// order.
			if ( _SortCol == e.Column )
				_SortOrder = ((_SortOrder == true) ? false : true);

			_SortCol = e.Column;
			LvwLog.ListViewItemSorter = new DlgMemoEnv.LvwLogComparer(_SortCol, _SortOrder);
		}

        // ログ選択
        private void LvwLog_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (LvwLog.SelectedItems.Count == 0)
                return;

            ListViewItem lvi = LvwLog.SelectedItems[0];

            // One MemoDat is reused for every pick; ReadXml loads the chosen file into it, and
            // Filenm records its name for restore.
            if (_MemoRecycle == null)
                _MemoRecycle = new CLaunchMemo.MemoDat(null);

            _MemoRecycle.ReadXml(CLaunchEnv.Path_MemoRecycle, lvi.Text);
            _MemoRecycle.Filenm = lvi.Text;

            TbxLogMemo.Text = _MemoRecycle.ToString();
        }

        // ログファイルを全て選択
        private void BtnAllchk_Click(object sender, EventArgs e)
		{
			LvwLog.AllChk();
		}

		// ログファイルを全て解除
		private void BtnAllunchk_Click(object sender, EventArgs e)
		{
			LvwLog.AllUnchk();
		}

		// ログファイルを削除
		private void BtnDelLog_Click(object sender, EventArgs e)
		{
			if ( MsgBox.ShowDialog(this, "チェックしたファイルを削除します。\r\nよろしいですか？", "メモファイル削除", MsgBox.IconStat.Question) != DialogResult.Yes )
				return;

			// Deletes every checked file. A failure is logged and the loop moves to the next file,
			// then the list reloads from disk.
			foreach ( ListViewItem lvi in LvwLog.Items )
			{
				if ( lvi.Checked )
				{
					try
					{
						File.Delete(Path.Combine(CLaunchEnv.Path_MemoRecycle, lvi.Text));
					}
					catch ( Exception ex )
					{
						Util.WriteErr(GetType().Name + "." + MethodInfo.GetCurrentMethod().Name, ex, null, false);
					}
				}
			}

			FillLvwLog();
		}

        // 選択中のファイルを復元
        private void BtnRecovery_Click(object sender, EventArgs e)
        {
            if (LvwLog.SelectedItems.Count == 0)
                return;

            if (_MemoRecycle == null)
                return;

            if (MsgBox.ShowDialog(this, "選択中のファイルを復元します。\r\nよろしいですか？", "メモファイル復元", MsgBox.IconStat.Question) != DialogResult.Yes)
                return;

            // With a memo button present, the loaded data opens as a live memo window registered
            // with the main form; otherwise the file is copied into the memo folder.
            if (CForm.MemoBtn != null)
            {
                CLaunchMemo memo = new CLaunchMemo(CForm);

				memo.Init(_MemoRecycle, false);
                memo.Show();

                CForm.MemoAdd(memo);
            }
            else
            {
                string PathCopyTo = Path.Combine(CLaunchEnv.Path_Memo, DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml");
                // Names have one-second resolution, so if a file with that timestamp exists it
                // waits a second and builds the name again.
                if (File.Exists(PathCopyTo))
                {
                    System.Threading.Thread.Sleep(1000);
                    PathCopyTo = Path.Combine(CLaunchEnv.Path_Memo, DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml");
                }
                File.Copy(Path.Combine(CLaunchEnv.Path_MemoRecycle, _MemoRecycle.Filenm), PathCopyTo);
            }

            try
            {
                // The recycle copy is removed only after the restore above succeeded without
                // throwing, then its row and preview are cleared.
                File.Delete(Path.Combine(CLaunchEnv.Path_MemoRecycle, _MemoRecycle.Filenm));

                LvwLog.DeleteItem(LvwLog.SelectedItems[0]);
                TbxLogMemo.Text = "";
            }
            catch (Exception ex)
            {
                Util.WriteErr(GetType().Name + "." + MethodInfo.GetCurrentMethod().Name, ex, null, false);
            }
        }

        // ログファイル一覧で１個上へ
        private void BtnPrevLog_Click(object sender, EventArgs e)
		{
			if ( LvwLog.SelectedIndices.Count == 0 )
				return;

			int idx = LvwLog.SelectedIndices[0];
			// The first row has no predecessor, so the selection stays put.
			if ( idx <= 0 )
				return;

			LvwLog.SelectItem(idx - 1);
		}

		// ログファイル一覧で１個次へ
		private void BtnNextLog_Click(object sender, EventArgs e)
		{
			if ( LvwLog.SelectedIndices.Count == 0 )
				return;

			int idx = LvwLog.SelectedIndices[0];
			if ( idx >= LvwLog.Items.Count - 1 )
				return;

			LvwLog.SelectItem(idx + 1);
		}
		#endregion

		/// <summary>
		/// Draws a one-pixel frame just outside TbxMemo, whose own border is None. Bounds
		/// (10,35,515,265) give a rectangle from (9,34) to (525,300), framing the box that fills
		/// 10–524 by 35–299.
		/// </summary>
		private void TapMemo_Paint(object sender, PaintEventArgs e)
		{
			if ( ChkDrawBorder.Checked )
			{
				using ( Pen pen = new Pen(LblColorBorder.BackColor) )
				{
					e.Graphics.DrawRectangle(pen,
						TbxMemo.Bounds.X - 1,
						TbxMemo.Bounds.Y - 1,
						TbxMemo.Bounds.Width + 1,
						TbxMemo.Bounds.Height + 1);
				}
			}
		}

        #region ・Designerで作られたコード
        protected override void Dispose(bool disposing)
		{
			// Frees the designer's component container only on an explicit dispose and not from
			// the finalizer path.
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.TabEnv = new System.Windows.Forms.TabControl();
            this.TapMemo = new System.Windows.Forms.TabPage();
            this.BtnNextPage = new System.Windows.Forms.Button();
            this.BtnPrevPage = new System.Windows.Forms.Button();
            this.CmbTitle = new System.Windows.Forms.ComboBox();
            this.TbxMemo = new System.Windows.Forms.TextBox();
            this.ChkDrawBorder = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.LblColorLink = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.LblColorBorder = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.LblColorText = new System.Windows.Forms.Label();
            this.LblColorBack = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.BtnMemoFont = new System.Windows.Forms.Button();
            this.TbxMemoFont = new System.Windows.Forms.TextBox();
            this.TbxMemoFontSize = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ChkOpacityWnd = new System.Windows.Forms.CheckBox();
            this.LblOpacityVal = new System.Windows.Forms.Label();
            this.TbrOpacityVal = new System.Windows.Forms.TrackBar();
            this.label22 = new System.Windows.Forms.Label();
            this.CmbWndMode = new System.Windows.Forms.ComboBox();
            this.TabCom = new System.Windows.Forms.TabPage();
            this.CmbSideAct = new System.Windows.Forms.ComboBox();
            this.label63 = new System.Windows.Forms.Label();
            this.ChkShowTaskbar = new System.Windows.Forms.CheckBox();
            this.ChkAutoSize = new System.Windows.Forms.CheckBox();
            this.TapLog = new System.Windows.Forms.TabPage();
            this.BtnRecovery = new System.Windows.Forms.Button();
            this.BtnNextLog = new System.Windows.Forms.Button();
            this.BtnPrevLog = new System.Windows.Forms.Button();
            this.BtnDelLog = new System.Windows.Forms.Button();
            this.BtnAllunchk = new System.Windows.Forms.Button();
            this.BtnAllchk = new System.Windows.Forms.Button();
            this.TbxLogMemo = new System.Windows.Forms.TextBox();
            this.LvwLog = new CLaunch2.ListViewEx();
            this.ColFilenm = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ColDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ColSize = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.TabEnv.SuspendLayout();
            this.TapMemo.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TbrOpacityVal)).BeginInit();
            this.TabCom.SuspendLayout();
            this.TapLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(450, 470);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(80, 30);
            this.BtnClose.TabIndex = 2;
            this.BtnClose.Text = "閉じる";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOk.ForeColor = System.Drawing.Color.Blue;
            this.BtnOk.Location = new System.Drawing.Point(360, 470);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(80, 30);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "確定";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // TabEnv
            // 
            this.TabEnv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabEnv.Controls.Add(this.TapMemo);
            this.TabEnv.Controls.Add(this.TabCom);
            this.TabEnv.Controls.Add(this.TapLog);
            this.TabEnv.Location = new System.Drawing.Point(5, 5);
            this.TabEnv.Name = "TabEnv";
            this.TabEnv.SelectedIndex = 0;
            this.TabEnv.Size = new System.Drawing.Size(545, 455);
            this.TabEnv.TabIndex = 0;
            this.TabEnv.SelectedIndexChanged += new System.EventHandler(this.TabEnv_SelectedIndexChanged);
            // 
            // TapMemo
            // 
            this.TapMemo.Controls.Add(this.BtnNextPage);
            this.TapMemo.Controls.Add(this.BtnPrevPage);
            this.TapMemo.Controls.Add(this.CmbTitle);
            this.TapMemo.Controls.Add(this.TbxMemo);
            this.TapMemo.Controls.Add(this.ChkDrawBorder);
            this.TapMemo.Controls.Add(this.label1);
            this.TapMemo.Controls.Add(this.LblColorLink);
            this.TapMemo.Controls.Add(this.label30);
            this.TapMemo.Controls.Add(this.LblColorBorder);
            this.TapMemo.Controls.Add(this.label27);
            this.TapMemo.Controls.Add(this.LblColorText);
            this.TapMemo.Controls.Add(this.LblColorBack);
            this.TapMemo.Controls.Add(this.label17);
            this.TapMemo.Controls.Add(this.BtnMemoFont);
            this.TapMemo.Controls.Add(this.TbxMemoFont);
            this.TapMemo.Controls.Add(this.TbxMemoFontSize);
            this.TapMemo.Controls.Add(this.panel1);
            this.TapMemo.Controls.Add(this.label22);
            this.TapMemo.Controls.Add(this.CmbWndMode);
            this.TapMemo.Location = new System.Drawing.Point(4, 22);
            this.TapMemo.Name = "TapMemo";
            this.TapMemo.Padding = new System.Windows.Forms.Padding(3);
            this.TapMemo.Size = new System.Drawing.Size(537, 429);
            this.TapMemo.TabIndex = 0;
            this.TapMemo.Text = "個別設定 ";
            this.TapMemo.UseVisualStyleBackColor = true;
            this.TapMemo.Paint += new System.Windows.Forms.PaintEventHandler(this.TapMemo_Paint);
            // 
            // BtnNextPage
            // 
            this.BtnNextPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnNextPage.Location = new System.Drawing.Point(465, 10);
            this.BtnNextPage.Name = "BtnNextPage";
            this.BtnNextPage.Size = new System.Drawing.Size(60, 20);
            this.BtnNextPage.TabIndex = 3;
            this.BtnNextPage.Text = "次のタブ";
            this.BtnNextPage.UseVisualStyleBackColor = true;
            this.BtnNextPage.Click += new System.EventHandler(this.BtnNextPage_Click);
            // 
            // BtnPrevPage
            // 
            this.BtnPrevPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnPrevPage.Location = new System.Drawing.Point(405, 10);
            this.BtnPrevPage.Name = "BtnPrevPage";
            this.BtnPrevPage.Size = new System.Drawing.Size(60, 20);
            this.BtnPrevPage.TabIndex = 2;
            this.BtnPrevPage.Text = "前のタブ";
            this.BtnPrevPage.UseVisualStyleBackColor = true;
            this.BtnPrevPage.Click += new System.EventHandler(this.BtnPrevPage_Click);
            // 
            // CmbTitle
            // 
            this.CmbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CmbTitle.FormattingEnabled = true;
            this.CmbTitle.Location = new System.Drawing.Point(10, 10);
            this.CmbTitle.Name = "CmbTitle";
            this.CmbTitle.Size = new System.Drawing.Size(280, 20);
            this.CmbTitle.TabIndex = 0;
            this.CmbTitle.SelectedIndexChanged += new System.EventHandler(this.CmbTitle_SelectedIndexChanged);
            this.CmbTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmbTitle_KeyDown);
            // 
            // TbxMemo
            // 
            this.TbxMemo.AllowDrop = true;
            this.TbxMemo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxMemo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TbxMemo.Location = new System.Drawing.Point(10, 35);
            this.TbxMemo.Multiline = true;
            this.TbxMemo.Name = "TbxMemo";
            this.TbxMemo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TbxMemo.Size = new System.Drawing.Size(515, 265);
            this.TbxMemo.TabIndex = 1;
            this.TbxMemo.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TbxMemo_PreviewKeyDown);
            // 
            // ChkDrawBorder
            // 
            this.ChkDrawBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ChkDrawBorder.Location = new System.Drawing.Point(195, 375);
            this.ChkDrawBorder.Name = "ChkDrawBorder";
            this.ChkDrawBorder.Size = new System.Drawing.Size(95, 20);
            this.ChkDrawBorder.TabIndex = 42;
            this.ChkDrawBorder.Text = "枠線描画";
            this.ChkDrawBorder.UseVisualStyleBackColor = true;
            this.ChkDrawBorder.CheckedChanged += new System.EventHandler(this.Design_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Location = new System.Drawing.Point(5, 395);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 20);
            this.label1.TabIndex = 41;
            this.label1.Text = "リンク文字色";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblColorLink
            // 
            this.LblColorLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LblColorLink.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LblColorLink.Location = new System.Drawing.Point(120, 395);
            this.LblColorLink.Name = "LblColorLink";
            this.LblColorLink.Size = new System.Drawing.Size(65, 20);
            this.LblColorLink.TabIndex = 40;
            this.LblColorLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LblColorLink.Click += new System.EventHandler(this.LblColorLink_Click);
            // 
            // label30
            // 
            this.label30.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label30.Location = new System.Drawing.Point(5, 375);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(110, 20);
            this.label30.TabIndex = 38;
            this.label30.Text = "枠線色";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblColorBorder
            // 
            this.LblColorBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LblColorBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LblColorBorder.Location = new System.Drawing.Point(120, 375);
            this.LblColorBorder.Name = "LblColorBorder";
            this.LblColorBorder.Size = new System.Drawing.Size(65, 20);
            this.LblColorBorder.TabIndex = 36;
            this.LblColorBorder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LblColorBorder.Click += new System.EventHandler(this.LblColorBorder_Click);
            // 
            // label27
            // 
            this.label27.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label27.Location = new System.Drawing.Point(5, 355);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(110, 20);
            this.label27.TabIndex = 37;
            this.label27.Text = "文字色";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblColorText
            // 
            this.LblColorText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LblColorText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LblColorText.Location = new System.Drawing.Point(120, 355);
            this.LblColorText.Name = "LblColorText";
            this.LblColorText.Size = new System.Drawing.Size(65, 20);
            this.LblColorText.TabIndex = 35;
            this.LblColorText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LblColorText.Click += new System.EventHandler(this.LblColorText_Click);
            // 
            // LblColorBack
            // 
            this.LblColorBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LblColorBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LblColorBack.Location = new System.Drawing.Point(120, 335);
            this.LblColorBack.Name = "LblColorBack";
            this.LblColorBack.Size = new System.Drawing.Size(65, 20);
            this.LblColorBack.TabIndex = 34;
            this.LblColorBack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LblColorBack.Click += new System.EventHandler(this.LblColorBack_Click);
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label17.Location = new System.Drawing.Point(5, 335);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(110, 20);
            this.label17.TabIndex = 33;
            this.label17.Text = "背景色";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnMemoFont
            // 
            this.BtnMemoFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnMemoFont.Location = new System.Drawing.Point(10, 310);
            this.BtnMemoFont.Name = "BtnMemoFont";
            this.BtnMemoFont.Size = new System.Drawing.Size(105, 20);
            this.BtnMemoFont.TabIndex = 30;
            this.BtnMemoFont.Text = "付箋メモフォント";
            this.BtnMemoFont.UseVisualStyleBackColor = true;
            this.BtnMemoFont.Click += new System.EventHandler(this.BtnMemoFont_Click);
            // 
            // TbxMemoFont
            // 
            this.TbxMemoFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TbxMemoFont.Location = new System.Drawing.Point(120, 310);
            this.TbxMemoFont.Name = "TbxMemoFont";
            this.TbxMemoFont.ReadOnly = true;
            this.TbxMemoFont.Size = new System.Drawing.Size(130, 19);
            this.TbxMemoFont.TabIndex = 31;
            // 
            // TbxMemoFontSize
            // 
            this.TbxMemoFontSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TbxMemoFontSize.Location = new System.Drawing.Point(250, 310);
            this.TbxMemoFontSize.Name = "TbxMemoFontSize";
            this.TbxMemoFontSize.ReadOnly = true;
            this.TbxMemoFontSize.Size = new System.Drawing.Size(40, 19);
            this.TbxMemoFontSize.TabIndex = 32;
            this.TbxMemoFontSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.Controls.Add(this.ChkOpacityWnd);
            this.panel1.Controls.Add(this.LblOpacityVal);
            this.panel1.Controls.Add(this.TbrOpacityVal);
            this.panel1.Location = new System.Drawing.Point(315, 375);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 45);
            this.panel1.TabIndex = 29;
            // 
            // ChkOpacityWnd
            // 
            this.ChkOpacityWnd.Location = new System.Drawing.Point(0, 0);
            this.ChkOpacityWnd.Name = "ChkOpacityWnd";
            this.ChkOpacityWnd.Size = new System.Drawing.Size(115, 20);
            this.ChkOpacityWnd.TabIndex = 3;
            this.ChkOpacityWnd.Text = "半透明ウインドウ";
            this.ChkOpacityWnd.UseVisualStyleBackColor = true;
            // 
            // LblOpacityVal
            // 
            this.LblOpacityVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LblOpacityVal.Location = new System.Drawing.Point(150, 0);
            this.LblOpacityVal.Name = "LblOpacityVal";
            this.LblOpacityVal.Size = new System.Drawing.Size(50, 20);
            this.LblOpacityVal.TabIndex = 4;
            this.LblOpacityVal.Text = "100%";
            this.LblOpacityVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbrOpacityVal
            // 
            this.TbrOpacityVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbrOpacityVal.Location = new System.Drawing.Point(0, 20);
            this.TbrOpacityVal.Maximum = 20;
            this.TbrOpacityVal.Name = "TbrOpacityVal";
            this.TbrOpacityVal.Size = new System.Drawing.Size(200, 45);
            this.TbrOpacityVal.TabIndex = 8;
            this.TbrOpacityVal.ValueChanged += new System.EventHandler(this.TbrOpacityVal_ValueChanged);
            // 
            // label22
            // 
            this.label22.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label22.Location = new System.Drawing.Point(320, 310);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(85, 20);
            this.label22.TabIndex = 28;
            this.label22.Text = "ウインドウ位置";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmbWndMode
            // 
            this.CmbWndMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CmbWndMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbWndMode.FormattingEnabled = true;
            this.CmbWndMode.Items.AddRange(new object[] {
            "－",
            "常に手前に表示",
            "常に背面に表示"});
            this.CmbWndMode.Location = new System.Drawing.Point(410, 310);
            this.CmbWndMode.Name = "CmbWndMode";
            this.CmbWndMode.Size = new System.Drawing.Size(105, 20);
            this.CmbWndMode.TabIndex = 27;
            // 
            // TabCom
            // 
            this.TabCom.Controls.Add(this.CmbSideAct);
            this.TabCom.Controls.Add(this.label63);
            this.TabCom.Controls.Add(this.ChkShowTaskbar);
            this.TabCom.Controls.Add(this.ChkAutoSize);
            this.TabCom.Location = new System.Drawing.Point(4, 22);
            this.TabCom.Name = "TabCom";
            this.TabCom.Size = new System.Drawing.Size(537, 429);
            this.TabCom.TabIndex = 3;
            this.TabCom.Text = "共通設定";
            this.TabCom.UseVisualStyleBackColor = true;
            // 
            // CmbSideAct
            // 
            this.CmbSideAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbSideAct.FormattingEnabled = true;
            this.CmbSideAct.Items.AddRange(new object[] {
            "－",
            "画面端に吸着する",
            "画面端で自動で隠す"});
            this.CmbSideAct.Location = new System.Drawing.Point(120, 25);
            this.CmbSideAct.Name = "CmbSideAct";
            this.CmbSideAct.Size = new System.Drawing.Size(170, 20);
            this.CmbSideAct.TabIndex = 47;
            // 
            // label63
            // 
            this.label63.Location = new System.Drawing.Point(9, 24);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(105, 20);
            this.label63.TabIndex = 46;
            this.label63.Text = "画面端動作";
            this.label63.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ChkShowTaskbar
            // 
            this.ChkShowTaskbar.Location = new System.Drawing.Point(120, 80);
            this.ChkShowTaskbar.Name = "ChkShowTaskbar";
            this.ChkShowTaskbar.Size = new System.Drawing.Size(130, 20);
            this.ChkShowTaskbar.TabIndex = 45;
            this.ChkShowTaskbar.Text = "タスクバーに表示する";
            this.ChkShowTaskbar.UseVisualStyleBackColor = true;
            // 
            // ChkAutoSize
            // 
            this.ChkAutoSize.Location = new System.Drawing.Point(120, 55);
            this.ChkAutoSize.Name = "ChkAutoSize";
            this.ChkAutoSize.Size = new System.Drawing.Size(215, 20);
            this.ChkAutoSize.TabIndex = 44;
            this.ChkAutoSize.Text = "入力内容に合わせて自動でリサイズする";
            this.ChkAutoSize.UseVisualStyleBackColor = true;
            // 
            // TapLog
            // 
            this.TapLog.Controls.Add(this.BtnRecovery);
            this.TapLog.Controls.Add(this.BtnNextLog);
            this.TapLog.Controls.Add(this.BtnPrevLog);
            this.TapLog.Controls.Add(this.BtnDelLog);
            this.TapLog.Controls.Add(this.BtnAllunchk);
            this.TapLog.Controls.Add(this.BtnAllchk);
            this.TapLog.Controls.Add(this.TbxLogMemo);
            this.TapLog.Controls.Add(this.LvwLog);
            this.TapLog.Location = new System.Drawing.Point(4, 22);
            this.TapLog.Name = "TapLog";
            this.TapLog.Size = new System.Drawing.Size(537, 429);
            this.TapLog.TabIndex = 2;
            this.TapLog.Text = " ゴミ箱 ";
            this.TapLog.UseVisualStyleBackColor = true;
            // 
            // BtnRecovery
            // 
            this.BtnRecovery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnRecovery.Location = new System.Drawing.Point(480, 5);
            this.BtnRecovery.Name = "BtnRecovery";
            this.BtnRecovery.Size = new System.Drawing.Size(50, 20);
            this.BtnRecovery.TabIndex = 6;
            this.BtnRecovery.Text = "復元";
            this.BtnRecovery.UseVisualStyleBackColor = true;
            this.BtnRecovery.Click += new System.EventHandler(this.BtnRecovery_Click);
            // 
            // BtnNextLog
            // 
            this.BtnNextLog.Location = new System.Drawing.Point(385, 5);
            this.BtnNextLog.Name = "BtnNextLog";
            this.BtnNextLog.Size = new System.Drawing.Size(70, 20);
            this.BtnNextLog.TabIndex = 5;
            this.BtnNextLog.Text = "次のファイル";
            this.BtnNextLog.UseVisualStyleBackColor = true;
            this.BtnNextLog.Click += new System.EventHandler(this.BtnNextLog_Click);
            // 
            // BtnPrevLog
            // 
            this.BtnPrevLog.Location = new System.Drawing.Point(315, 5);
            this.BtnPrevLog.Name = "BtnPrevLog";
            this.BtnPrevLog.Size = new System.Drawing.Size(70, 20);
            this.BtnPrevLog.TabIndex = 4;
            this.BtnPrevLog.Text = "前のファイル";
            this.BtnPrevLog.UseVisualStyleBackColor = true;
            this.BtnPrevLog.Click += new System.EventHandler(this.BtnPrevLog_Click);
            // 
            // BtnDelLog
            // 
            this.BtnDelLog.ForeColor = System.Drawing.Color.Red;
            this.BtnDelLog.Location = new System.Drawing.Point(170, 5);
            this.BtnDelLog.Name = "BtnDelLog";
            this.BtnDelLog.Size = new System.Drawing.Size(135, 20);
            this.BtnDelLog.TabIndex = 2;
            this.BtnDelLog.Text = "チェックしたファイルを削除";
            this.BtnDelLog.UseVisualStyleBackColor = true;
            this.BtnDelLog.Click += new System.EventHandler(this.BtnDelLog_Click);
            // 
            // BtnAllunchk
            // 
            this.BtnAllunchk.Location = new System.Drawing.Point(65, 5);
            this.BtnAllunchk.Name = "BtnAllunchk";
            this.BtnAllunchk.Size = new System.Drawing.Size(60, 20);
            this.BtnAllunchk.TabIndex = 1;
            this.BtnAllunchk.Text = "全解除";
            this.BtnAllunchk.UseVisualStyleBackColor = true;
            this.BtnAllunchk.Click += new System.EventHandler(this.BtnAllunchk_Click);
            // 
            // BtnAllchk
            // 
            this.BtnAllchk.Location = new System.Drawing.Point(5, 5);
            this.BtnAllchk.Name = "BtnAllchk";
            this.BtnAllchk.Size = new System.Drawing.Size(60, 20);
            this.BtnAllchk.TabIndex = 0;
            this.BtnAllchk.Text = "全チェック";
            this.BtnAllchk.UseVisualStyleBackColor = true;
            this.BtnAllchk.Click += new System.EventHandler(this.BtnAllchk_Click);
            // 
            // TbxLogMemo
            // 
            this.TbxLogMemo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxLogMemo.Location = new System.Drawing.Point(315, 30);
            this.TbxLogMemo.Multiline = true;
            this.TbxLogMemo.Name = "TbxLogMemo";
            this.TbxLogMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TbxLogMemo.Size = new System.Drawing.Size(215, 390);
            this.TbxLogMemo.TabIndex = 7;
            // 
            // LvwLog
            // 
            this.LvwLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.LvwLog.CheckBoxes = true;
            this.LvwLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColFilenm,
            this.ColDate,
            this.ColSize});
            this.LvwLog.FullRowSelect = true;
            this.LvwLog.HideSelection = false;
            this.LvwLog.Location = new System.Drawing.Point(5, 30);
            this.LvwLog.MultiSelect = false;
            this.LvwLog.Name = "LvwLog";
            this.LvwLog.Size = new System.Drawing.Size(300, 390);
            this.LvwLog.TabIndex = 3;
            this.LvwLog.UseCompatibleStateImageBehavior = false;
            this.LvwLog.View = System.Windows.Forms.View.Details;
            this.LvwLog.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LvwLog_ColumnClick);
            this.LvwLog.SelectedIndexChanged += new System.EventHandler(this.LvwLog_SelectedIndexChanged);
            // 
            // ColFilenm
            // 
            this.ColFilenm.Text = "ファイル名（削除日_時刻_作成日_時刻.xml）";
            this.ColFilenm.Width = 240;
            // 
            // ColDate
            // 
            this.ColDate.Text = "更新日時";
            this.ColDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColDate.Width = 100;
            // 
            // ColSize
            // 
            this.ColSize.Text = "byte数";
            this.ColSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DlgMemoEnv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 511);
            this.Controls.Add(this.TabEnv);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnClose);
            this.MinimizeBox = false;
            this.Name = "DlgMemoEnv";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "付箋メモ設定";
            this.Shown += new System.EventHandler(this.DlgMemoEnv_Shown);
            this.ResizeEnd += new System.EventHandler(this.DlgMemoEnv_ResizeEnd);
            this.TabEnv.ResumeLayout(false);
            this.TapMemo.ResumeLayout(false);
            this.TapMemo.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TbrOpacityVal)).EndInit();
            this.TabCom.ResumeLayout(false);
            this.TapLog.ResumeLayout(false);
            this.TapLog.PerformLayout();
            this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.TabControl TabEnv;
		private System.Windows.Forms.TabPage TapMemo;
		private System.Windows.Forms.TabPage TapLog;
		private System.Windows.Forms.CheckBox ChkDrawBorder;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label LblColorLink;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label LblColorBorder;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label LblColorText;
		private System.Windows.Forms.Label LblColorBack;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Button BtnMemoFont;
		private System.Windows.Forms.TextBox TbxMemoFont;
		private System.Windows.Forms.TextBox TbxMemoFontSize;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox ChkOpacityWnd;
		private System.Windows.Forms.Label LblOpacityVal;
		private System.Windows.Forms.TrackBar TbrOpacityVal;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.ComboBox CmbWndMode;
		private System.Windows.Forms.Button BtnRecovery;
		private System.Windows.Forms.Button BtnNextLog;
		private System.Windows.Forms.Button BtnPrevLog;
		private System.Windows.Forms.Button BtnDelLog;
		private System.Windows.Forms.Button BtnAllunchk;
		private System.Windows.Forms.Button BtnAllchk;
		private System.Windows.Forms.TextBox TbxLogMemo;
		/// <summary>
		/// Custom list type; AllChk, AllUnchk, DeleteItem and SelectItem, called by the log
		/// handlers, come from it.
		/// </summary>
		private CLaunch2.ListViewEx LvwLog;
		private System.Windows.Forms.ColumnHeader ColFilenm;
		private System.Windows.Forms.ColumnHeader ColDate;
		private System.Windows.Forms.ColumnHeader ColSize;
		private System.Windows.Forms.TextBox TbxMemo;
		private System.Windows.Forms.ComboBox CmbTitle;
		private System.Windows.Forms.Button BtnNextPage;
		private System.Windows.Forms.Button BtnPrevPage;
		private System.Windows.Forms.TabPage TabCom;
		private System.Windows.Forms.CheckBox ChkShowTaskbar;
		private System.Windows.Forms.CheckBox ChkAutoSize;
		private System.Windows.Forms.ComboBox CmbSideAct;
		private System.Windows.Forms.Label label63;
		#endregion
		#endregion
	}
}
