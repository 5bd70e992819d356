/*
 * Lists the parent form's clipboard history in a checkable list, filtered by the search box, and
 * previews the selected entry either as editable text or as an image painted on a panel.
 * FillLvwClip rebuilds the rows from CForm.ClipList, and SetLvwClip formats each row and stores
 * its ClipItem in Tag so that every handler can reach the item. The constructor notes which row
 * holds the item passed in, and the Shown handler selects that row once the form is visible. Text
 * edits go back through UpdateClipTxt, and checked rows are removed through CForm.DelClipList
 * after the user confirms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CLaunch2
{
	public partial class DlgClipHis : Form
	{
		#region フィールド

		//-------------------------------------------------
		//フィールド
		//-------------------------------------------------

		//親フォーム
		CLaunchForm CForm;

		//選択していたアイテムインデックス
		int _SelectIdx = -1;

		#endregion



		#region コンストラクタ・初期化処理

		/*-------------------------------------------------------*/
		/*
		 *		コンストラクタ
		 */
		/*-------------------------------------------------------*/
		public DlgClipHis(CLaunchForm cf, Item.ClipItem cur_ci)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// アイコン設定
			Icon = (Icon)CLaunch2.Util.ICON_MEMO.Clone();

			Font = Util.DLG_FONT;

			CForm = cf;

			BtnDebug.Visible = false;

			// Sets one tab stop of 16 dialog units on the text box through EM_SETTABSTOPS. The
			// array is copied to unmanaged memory for the message and freed once the synchronous
			// SendMessage returns.
			int[] tabstop = new[] { 16 };
			int cnt = tabstop.Length;
			IntPtr p_tabstop = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(int)) * tabstop.Length);
			System.Runtime.InteropServices.Marshal.Copy(tabstop, 0, p_tabstop, tabstop.Length);
			Util.SendMessage(TbxClipText.Handle, Util.EM_SETTABSTOPS, new IntPtr(cnt), p_tabstop);
			System.Runtime.InteropServices.Marshal.FreeCoTaskMem(p_tabstop);


			// This becomes image index 0, which SetLvwClip assigns to locked rows.
			LvwClipImglist.Images.Add(Util.GetIcon("imageres.dll|54", 16));

			FillLvwClip(cur_ci);
		}

		#endregion



		#region イベント処理

		private void DlgClipHis_Shown(object sender, EventArgs e)
		{
			// _SelectIdx stays -1 when cur_ci was null or did not match any listed row.
			if (_SelectIdx != -1)
			{
				LvwClip.SelectItem(_SelectIdx);
			}
		}

		//クリップボード履歴リストの中身を設定する。
		private void FillLvwClip(Item.ClipItem cur_ci = null)
		{
			LvwClip.Items.Clear();

			// Numbers count only the rows that pass the filter. For example, if entries 1 and 3
			// match, they are shown as 1 and 2, and _SelectIdx = row - 1 gives the zero-based list
			// index.
			int row = 1;

			//描画停止
			LvwClip.BeginUpdate();


			ListViewItem lvi;
			foreach (Item.ClipItem ci in CForm.ClipList)
			{
				// An empty search shows every item. Otherwise the match is a case-insensitive
				// ordinal substring test, so items with a null ClipTxt are hidden while searching.
				if ((TbxSearch.Text == null)
				|| (TbxSearch.Text.Length == 0)
				|| ((ci.ClipTxt != null) && (ci.ClipTxt.IndexOf(TbxSearch.Text, StringComparison.OrdinalIgnoreCase) != -1)))
				{
					lvi = new ListViewItem();
					SetLvwClip(lvi, ci, row);
					LvwClip.Items.Add(lvi);

					if (cur_ci == ci)
					{
						_SelectIdx = row - 1;
					}

					row++;
				}
			}

			//描画再開
			LvwClip.EndUpdate();
		}

		private void SetLvwClip(ListViewItem lvi, Item.ClipItem ci, int row)
		{
			if ((lvi == null) || (ci == null))
			{
				return;
			}

			// Clearing first lets BtnUpdtClip_Click reuse an existing row without adding duplicate
			// columns.
			lvi.SubItems.Clear();

			//ロックしているアイテムは灰色と鍵アイコン
			if (ci.Lock == true)
			{
				lvi.ForeColor = SystemColors.GrayText;
				lvi.ImageIndex = 0;
			}

			lvi.Text = row.ToString();
			lvi.Tag = ci;

			lvi.SubItems.AddRange(new string[] {
				ci.GetDispName(),
				ci.ClipTxt != null ? ci.ClipTxt.Length.ToString() : "",
			});
		}


		#endregion

		private void LvwClip_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (LvwClip.SelectedItems.Count == 0)
			{
				return;
			}

			var ci = LvwClip.SelectedItems[0].Tag as Item.ClipItem;
			if (ci == null)
			{
				return;
			}

			// Type 912 items are shown in the image panel instead of the text box. The update
			// button is disabled because there is no text to write back.
			if (ci.Type == 912)
			{
				if ((TbxClipText.Visible == true)
				|| (PnlClipImg.Visible == false))
				{
					TbxClipText.Visible = false;
					PnlClipImg.Visible = true;
					BtnUpdtClip.Enabled = false;
				}
				PnlClipImg.Invalidate();
			}
			else
			{
				if ((TbxClipText.Visible == false)
				|| (PnlClipImg.Visible == true))
				{
					TbxClipText.Visible = true;
					PnlClipImg.Visible = false;
					BtnUpdtClip.Enabled = true;
				}
				TbxClipText.Text = ci.ClipTxt;
			}
		}

		private void LvwClip_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Forcing Unchecked keeps locked items out of BtnChkDel_Click's deletion, even when
			// AllChk checks every row.
			var ci = LvwClip.Items[e.Index].Tag as Item.ClipItem;
			if (ci == null)
			{
				return;
			}

			if (ci.Lock == true)
			{
				//Lock指定アイテムはチェックしない
				e.NewValue = CheckState.Unchecked;
			}
		}

		private void PnlClipImg_Paint(object sender, PaintEventArgs e)
		{
			if (LvwClip == null) { return; }
			if (LvwClip.SelectedItems == null) { return; }
			if (LvwClip.SelectedItems.Count == 0) { return; }

			var ci = LvwClip.SelectedItems[0].Tag as Item.ClipItem;
			if (ci == null) { return; }

			if (ci.ClipImg == null) { return; }
			// The image is drawn at its own size from the panel's top-left corner, without
			// scaling.
			e.Graphics.DrawImage(ci.ClipImg, 0, 0);
		}

		private void TbxSearch_TextChanged(object sender, EventArgs e)
		{
			// Called without an item, so _SelectIdx is left unchanged.
			FillLvwClip();
		}

		private void BtnSearchCls_Click(object sender, EventArgs e)
		{
			TbxSearch.Text = "";
		}

		private void BtnAllchk_Click(object sender, EventArgs e)
		{
			LvwClip.AllChk();
		}

		private void BtnAllunchk_Click(object sender, EventArgs e)
		{
			LvwClip.AllUnchk();
		}

		private void BtnChkDel_Click(object sender, EventArgs e)
		{
			if (MsgBox.ShowDialog(this, "チェックしたクリップボード履歴を削除します。\r\nよろしいですか？", "クリップボード履歴削除", MsgBox.IconStat.Question) != DialogResult.Yes)
			{
				return;
			}

			foreach (ListViewItem lvi in LvwClip.Items)
			{
				if (lvi.Checked == true)
				{
					CForm.DelClipList(lvi.Tag as Item.ClipItem, false, null, null);
				}
			}

			// Rebuilding renumbers the remaining rows.
			FillLvwClip();
		}

		private void TbxClipText_KeyDown(object sender, KeyEventArgs e)
		{
			//クリップ履歴アイテムを更新する
			if ((e.KeyCode == Keys.S) && (e.Control))
			{
				BtnUpdtClip_Click(BtnUpdtClip, EventArgs.Empty);
				// Stops the key press from also reaching the text box.
				e.SuppressKeyPress = true;
			}
		}

		private void BtnUpdtClip_Click(object sender, EventArgs e)
		{
			if (LvwClip.SelectedItems.Count != 0)
			{
				var ci = LvwClip.SelectedItems[0].Tag as Item.ClipItem;
				ci.UpdateClipTxt(TbxClipText.Text);
				// Redraws only this row and keeps its displayed number through Index + 1.
				SetLvwClip(LvwClip.SelectedItems[0], ci, LvwClip.SelectedItems[0].Index + 1);
			}
		}

		private void BtnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void BtnDebug_Click(object sender, EventArgs e)
		{
			int count = 1;
			// Pads ClipList with numbered test entries up to 1000. The button is hidden by the
			// constructor.
			while (CForm.ClipList.Count < 1000)
			{
				CForm.ClipList.Add(new Item.ClipItem(CForm, "クリップボード履歴テスト " + count));
				count++;
			}

			FillLvwClip();
		}
	}
}
