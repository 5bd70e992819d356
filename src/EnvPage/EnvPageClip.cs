/*
 * Settings page that copies clipboard-extension options between a CLaunchEnv object and its
 * controls, and edits a tree of fixed-text items: paste entries, groups, separators and breaks.
 * SetEnv fills the controls and builds the tree from ClipfixList. GetEnv writes the controls back
 * and rebuilds ClipfixList from the tree, and it returns false until SetEnv has supplied an
 * environment. Each tree node's Tag holds its ClipItem, and the right-hand editor shows one item
 * at a time: BeforeSelect stores the editor into the outgoing item, and AfterSelect loads the
 * incoming one. The shared _IsSetup flag silences both handlers while code rebuilds or reorders
 * the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using CLaunch2;
using EClipType = CLaunch2.Item.ClipItem.Types;
using CLaunch2.Item;

namespace CLaunch2.EnvPage
{
	/// <summary>
	/// 環境設定ページ：クリップボード拡張（コンテキスト）
	/// </summary>
	public class EnvPageClip : EnvPageBase
	{
#region メンバ変数

		/// <summary>
		/// Root of the fixed-text tree, created anew in each SetEnv; its Tag stays null, which the
		/// selection, drop and delete code use to tell it apart from item nodes.
		/// </summary>
		private TreeNode RootNodeClip;

#endregion

#region コンポーネント設定

		/// <summary>
		/// Owns the image list created in InitializeComponent, so Dispose releases it with the
		/// page.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private GroupBox GbxClipFix;
		private GroupBox GbxClipSpStrBtn;
		private Button BtnClipSpStr9;
		private Button BtnClipSpStr8;
		private Button BtnClipSpStr7;
		private Button BtnClipSpStr6;
		private Button BtnClipSpStr11;
		private Button BtnClipSpStr1;
		private Button BtnClipSpStr5;
		private Button BtnClipSpStr2;
		private Button BtnClipSpStr4;
		private Button BtnClipSpStr3;
		private Button BtnClipSpStr10;
		private ComboBox CmbClipPasteSp;
		private Button BtnClipPasteSp;
		private Button BtnClipBrk;
		private TreeView TvwClipfix;
		private ImageList TvwClipImglist;
		private TextBox TbxClipText;
		private Button BtnClipAdd;
		private Button BtnClipGrp;
		private Label label14;
		private Button BtnClipSep;
		private Label label11;
		private Button BtnClipDown;
		private TextBox TbxClipTitle;
		private Button BtnClipApp;
		private Button BtnClipUp;
		private Button BtnClipDel;
		private CheckBox ChkUseClipChk;
		private GroupBox GbxClip;
		private CheckBox ChkClipPath;
		private CheckBox ChkClipImg;
		private Label label13;
		private Label label8;
		private Label label10;
		private Label label9;
		private NumericUpDown NudClipMaxLen;
		private CheckBox ChkClipHisSave;
		private TextBox TbxClipQuotePaste;
		private Label label5;
		private NumericUpDown NudClipHisCnt;
		private CheckBox ChkClipFix;
#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="de">DlgEnv</param>
		/// <param name="cf">メインウィンドウフォーム</param>
		public EnvPageClip(DlgEnv de, CLaunchForm cf)
		{
			// この呼び出しは Windows フォーム デザイナで必要です。
			InitializeComponent();

			// キーマウ定義プレビューエリアを隠す
			PnlFixViewPoint.SendToBack();

			// メンバ設定
			_DlgEnv = de;
			_CForm	= cf;
		}

		/// <summary>
		/// 外部環境の設定
		/// </summary>
		/// <param name="env">外部環境情報 = null:初期化 / != null:環境情報セット</param>
		/// <returns>処理結果 = true:成功 / false:失敗</returns>
		public override bool SetEnv(CLaunchEnv env)
		{
			// Kept for GetEnv, which returns false while this is still null.
			_CEnv = env;

			// 初期化中モード ON
			_IsSetup = true;

			// Any exception is logged and turns into a false result, including a stored count or
			// length outside the NumericUpDown ranges (1–1000 and 0–100000), which raises when
			// assigned to Value; the finally block clears _IsSetup in both cases.
			try
			{
				//-----------------------------------------------------
				// データセット
				//-----------------------------------------------------

				ChkUseClipChk.Checked	= _CEnv.UseClipChk;
				NudClipHisCnt.Value		= _CEnv.ClipHisCnt;
				NudClipMaxLen.Value		= _CEnv.ClipMaxLen;
				TbxClipQuotePaste.Text	= _CEnv.ClipQuotePaste;
				ChkClipImg.Checked		= _CEnv.ClipImg;
				ChkClipFix.Checked		= _CEnv.ClipFix;
				ChkClipHisSave.Checked	= _CEnv.ClipHisSave;
				ChkClipPath.Checked		= _CEnv.ClipPath;

				// 定型文
				RootNodeClip = new TreeNode("定型文");
				// Image slots are added in this order: 0 the application icon (used by the root),
				// 1 the block icon, 2 the icon obtained for CLaunchEnv.EnvPath; SetTvwClipfix
				// picks slots 1 to 4 by item type.
				TvwClipImglist.Images.Add(Util.ICON_APP.ToBitmap());
				Bitmap block_icon;
				// Only the shell32 icon index differs between OS_VER 11 and other values; both
				// icons are requested at Util.ToDpiInt(16).
				if (Util.OS_VER == 11)
				{
					block_icon = Util.GetIcon("shell32.dll|126", Util.ToDpiInt(16));
				}
				else
				{
					block_icon = Util.GetIcon("shell32.dll|70", Util.ToDpiInt(16));
				}
				TvwClipImglist.Images.Add(block_icon);
				TvwClipImglist.Images.Add(Util.GetIcon(CLaunchEnv.EnvPath, Util.ToDpiInt(16)));
				RootNodeClip.ImageIndex = 0;
				RootNodeClip.SelectedImageIndex = 0;
				TvwClipfix.Nodes.Add(RootNodeClip);
				// Selecting while _IsSetup is true skips AfterSelect, so the editor is not loaded
				// from this selection.
				TvwClipfix.SelectedNode = RootNodeClip;

				// Replaces the root's children with one node per item, recursing into nested
				// ClipList entries.
				FillTvwClipfix(RootNodeClip, _CEnv.ClipfixList);

				RootNodeClip.Expand();

				// Called directly because assigning Checked the value it already has raises no
				// CheckedChanged, which would leave GbxClip's enabled state out of step.
				ChkClip_CheckedChanged(null, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex);

				return false;
			}
			finally
			{
				// 初期化中モード OFF
				_IsSetup = false;
			}

			return true;
		}

		/// <summary>
		/// 内部環境の設定
		/// </summary>
		/// <returns>処理結果 = true:成功 / false:失敗</returns>
		public override bool GetEnv()
		{
			if (_CEnv == null)
			{
				return false;
			}

			//-----------------------------------------------------
			// データ取得
			//-----------------------------------------------------

			_CEnv.UseClipChk	= ChkUseClipChk.Checked;
			// NumericUpDown holds a decimal; with no decimal places set, the values are whole and
			// within int range.
			_CEnv.ClipHisCnt	= Convert.ToInt32(NudClipHisCnt.Value);
			_CEnv.ClipMaxLen	= Convert.ToInt32(NudClipMaxLen.Value);
			_CEnv.ClipQuotePaste	= TbxClipQuotePaste.Text;
			_CEnv.ClipImg		= ChkClipImg.Checked;
			_CEnv.ClipFix		= ChkClipFix.Checked;
			_CEnv.ClipHisSave	= ChkClipHisSave.Checked;
			_CEnv.ClipPath		= ChkClipPath.Checked;

			// 定型文編集中の場合は編集中を反映
			if (TvwClipfix.SelectedNode != null)
			{
				// The editor's pending title, text and paste mode go into the selected item first
				// so unapplied edits are saved; with the root selected the Tag is null and nothing
				// is copied.
				GetClipItem((ClipItem)TvwClipfix.SelectedNode.Tag);
			}

			// The list is rebuilt from the tree, so order and nesting follow the nodes, and the
			// ClipItem objects held in the Tags are the ones stored.
			_CEnv.ClipfixList = GetTvwClipfix(RootNodeClip);

			return true;
		}

		/// <summary>
		/// クリップボード拡張機能使用チェック変更後処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void ChkClip_CheckedChanged(object sender, EventArgs e)
		{
			// Turning the feature off disables the option group and all its inputs; GbxClipFix is
			// not affected.
			GbxClip.Enabled = ChkUseClipChk.Checked;
		}

		/// <summary>
		/// 設定画面の反映状態取得
		/// </summary>
		/// <param name="p_tn">親ノード</param>
		/// <returns>現在の設定状態</returns>
		private List<ClipItem> GetTvwClipfix(TreeNode p_tn)
		{
			if (p_tn == null)
			{
				return null;
			}

			List<ClipItem> itm_lst = new List<ClipItem>();

			ClipItem itm;

			foreach (TreeNode tn in p_tn.Nodes)
			{
				itm = (ClipItem)tn.Tag;

				itm_lst.Add(itm);

				// A ClipList is assigned to any node with children and to every group even when
				// empty, so an emptied group gets an empty list instead of keeping its old one;
				// leaf items keep whatever ClipList they had.
				if (((tn.Nodes != null) && (tn.Nodes.Count > 0)) || (itm.Type == (int)EClipType.GroupItem))
				{
					itm.ClipList = GetTvwClipfix(tn);
				}
			}

			return itm_lst;
		}

#region 定型文設定制御

		/// <summary>
		/// 参照情報を変数に設定
		/// </summary>
		/// <param name="itm">アイテム情報</param>
		private void SetClipItem(ClipItem itm)
		{
			// 未選択時
			if (itm == null)
			{
				// Reached for the root, whose Tag is null: the editor is blanked and every editing
				// button disabled.
				TbxClipTitle.Text = "";
				TbxClipText.Text = "";
				TbxClipTitle.Enabled = false;
				TbxClipText.Enabled = false;
				// Setting SelectedIndex raises CmbClipPasteSp_SelectedIndexChanged, which disables
				// the special-character buttons for index 0.
				CmbClipPasteSp.SelectedIndex = 0;
				CmbClipPasteSp.Enabled = false;
				BtnClipDel.Enabled = false;
				BtnClipApp.Enabled = false;
				BtnClipUp.Enabled = false;
				BtnClipDown.Enabled = false;

				return;
			}

			// 選択時
			TbxClipTitle.Text = itm.Name;
			TbxClipText.Text = itm.ClipTxt;
			BtnClipDel.Enabled = true;
			BtnClipApp.Enabled = true;
			BtnClipUp.Enabled = true;
			BtnClipDown.Enabled = true;

			switch(itm.Type)
			{
			case (int)EClipType.PasteFix		:
			case (int)EClipType.PasteFixSp1		:
			case (int)EClipType.PasteFixSp2		:
			// The combo index is the offset from PasteFix, e.g. PasteFixSp2 gives 2 (挟み貼付);
			// GetClipItem maps the index back to the same type.
			case (int)EClipType.PasteFixSp3		: CmbClipPasteSp.SelectedIndex = itm.Type - (int)EClipType.PasteFix; break;
			case (int)EClipType.GroupItem		:
				CmbClipPasteSp.SelectedIndex = 0;
				TbxClipTitle.Enabled = true;
				TbxClipText.Enabled = false;
				CmbClipPasteSp.Enabled = false;
				return;
			case (int)EClipType.Separator		:
			case (int)EClipType.Break			:
				CmbClipPasteSp.SelectedIndex = 0;
				TbxClipTitle.Enabled = false;
				TbxClipText.Enabled = false;
				CmbClipPasteSp.Enabled = false;
				return;
			// Other types return without touching the enabled states left by the previous
			// selection.
			default								:
				return;
			}

			TbxClipTitle.Enabled = true;
			TbxClipText.Enabled = true;
			CmbClipPasteSp.Enabled = true;
		}

		/// <summary>
		/// 参照情報を変数に取得
		/// </summary>
		/// <param name="itm">アイテム情報</param>
		private void GetClipItem(ClipItem itm)
		{
			if (itm == null)
			{
				return;
			}

			// Title and text are copied for every type, so separators and breaks take back the
			// name SetClipItem displayed.
			itm.Name = TbxClipTitle.Text;
			itm.ClipTxt = TbxClipText.Text;

			// Only paste entries take their type from the combo; groups, separators and breaks
			// keep theirs.
			if ((itm.Type == (int)EClipType.PasteFix) ||
				(itm.Type == (int)EClipType.PasteFixSp1) ||
				(itm.Type == (int)EClipType.PasteFixSp2) ||
				(itm.Type == (int)EClipType.PasteFixSp3))
			{
				switch (CmbClipPasteSp.SelectedIndex)
				{
				case 0	: itm.Type = (int)EClipType.PasteFix	; break;
				case 1	: itm.Type = (int)EClipType.PasteFixSp1	; break;
				case 2	: itm.Type = (int)EClipType.PasteFixSp2	; break;
				case 3	: itm.Type = (int)EClipType.PasteFixSp3	; break;
				}
			}
		}

#region 定型文ツリービュー

		/// <summary>
		/// 定型文ビューをセットする
		/// </summary>
		/// <param name="p_tn">親ノード</param>
		/// <param name="cliplist">アイテムリスト</param>
		private void FillTvwClipfix(TreeNode p_tn, List<ClipItem> cliplist)
		{
			// Children are cleared first so a repeated fill does not duplicate nodes.
			p_tn.Nodes.Clear();

			TreeNode tn;

			foreach (ClipItem itm in cliplist)
			{
				tn = AddTvwClipfix(p_tn, itm);

				// A null or empty ClipList adds no child nodes.
				if ((itm.ClipList != null) && (itm.ClipList.Count > 0))
				{
					FillTvwClipfix(tn, itm.ClipList);
				}
			}
		}

		/// <summary>
		/// アイテムをビューへ追加
		/// </summary>
		/// <param name="p_tn">親ノード</param>
		/// <param name="itm">アイテム情報</param>
		/// <returns>該当ノードオブジェクト</returns>
		private TreeNode AddTvwClipfix(TreeNode p_tn, ClipItem itm)
		{
			TreeNode tn = new TreeNode(itm.Name);
			SetTvwClipfix(tn, itm);

			// With a null parent the node is built but left detached.
			if (p_tn != null)
			{
				p_tn.Nodes.Add(tn);
			}

			return tn;
		}

		/// <summary>
		/// ビューをアイテムで編集
		/// </summary>
		private void SetTvwClipfix(TreeNode tn, ClipItem itm)
		{
			if ((tn == null) || (itm == null))
			{
				return;
			}

			// Node text is the item's Name, or GetDispName() when the name is null or empty.
			if ((itm.Name != null) && (itm.Name.Length > 0))
			{
				tn.Text = itm.Name;
			}
			else
			{
				tn.Text = itm.GetDispName();
			}

			// This Tag link is what GetTvwClipfix, the selection handlers and drag-and-drop read
			// back.
			tn.Tag = itm;

			int img_no = 0;

			// Image slot by type: paste variants 1, group 2, separator 3, break 4; any other type
			// keeps 0.
			switch (itm.Type)
			{
			case (int)EClipType.PasteFix		:
			case (int)EClipType.PasteFixSp1		:
			case (int)EClipType.PasteFixSp2		:
			case (int)EClipType.PasteFixSp3		:
				img_no = 1;
				break;
			case (int)EClipType.GroupItem		:
				img_no = 2;
				break;
			case (int)EClipType.Separator		:
				img_no = 3;
				break;
			case (int)EClipType.Break			:
				img_no = 4;
				break;
			}

			tn.ImageIndex = img_no;
			tn.SelectedImageIndex = img_no;
		}

		/// <summary>
		/// 定型文ビューのフォーカスセット
		/// </summary>
		/// <param name="tn">選択ノード</param>
		private void SelTvwClipfix(TreeNode tn)
		{
			TvwClipfix.SelectedNode = tn;
			// Select() moves keyboard focus to the tree so the chosen node shows as active.
			TvwClipfix.Select();
		}

		/// <summary>
		/// 定型文ビューのアイテム位置入れ替え
		/// </summary>
		/// <param name="pn">親ノード</param>
		/// <param name="idx1">変更元の順序（元々の順序）</param>
		/// <param name="idx2">変更先の順序（置き換え後の順序）</param>
		private void SwapTvwClipfix(TreeNode pn, int idx1, int idx2)
		{
			if (pn == null)
			{
				return;
			}

			// Out-of-range indexes return here, which is how moving the first node up or the last
			// node down does nothing.
			if ((idx1 < 0) || (idx1 >= pn.Nodes.Count))
			{
				return;
			}

			if ((idx2 < 0) || (idx2 >= pn.Nodes.Count))
			{
				return;
			}

			// 初期化中モード ON
			_IsSetup = true;

			// _IsSetup is on so removing and reinserting the node, which can shift the selection,
			// does not run BeforeSelect or AfterSelect and reload the editor.
			TreeNode tn1 = pn.Nodes[idx1];

			// ツリー再設定
			pn.Nodes.Remove(tn1);
			// Remove then insert: for [A,B,C] moving B down, idx1 1 and idx2 2; removal gives
			// [A,C] and insertion at 2 gives [A,C,B].
			pn.Nodes.Insert(idx2, tn1);

			SelTvwClipfix(tn1);

			// 初期化中モード OFF
			_IsSetup = false;
		}

		/// <summary>
		/// 追加先親ノードの取得
		/// </summary>
		public TreeNode TargetParentNode
		{
			get
			{
				// With nothing or the root selected, the root is returned; a selected group
				// receives new items as children; any other item gets its new sibling under its
				// own parent.
				TreeNode target_node = null;
				ClipItem itm;

				if ((TvwClipfix.SelectedNode == null) || (TvwClipfix.SelectedNode == RootNodeClip))
				{
					target_node = RootNodeClip;
				}
				else
				{
					itm = TvwClipfix.SelectedNode.Tag as ClipItem;
					if ((itm != null) && (itm.Type == (int)EClipType.GroupItem))
					{
						target_node = TvwClipfix.SelectedNode;
					}
					else
					{
						target_node = TvwClipfix.SelectedNode.Parent;
					}
				}

				return target_node;
			}
		}

#region ビュードラッグドロップ

		/// <summary>
		/// ビューアイテムドラッグ開始
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void TvwClipfix_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Selecting the dragged node runs BeforeSelect, committing the editor into the
			// previous item, then AfterSelect loads the dragged one.
			TreeView tvw = (TreeView)sender;
			TreeNode new_tn = (TreeNode)e.Item;

			// ドラッグ開始したら、ドラッグする項目を選択状態にする
			tvw.SelectedNode = new_tn;
			tvw.Focus();

			// ドラッグ＆ドロップで「移動」が行われたら、
			// ドラッグ元の要素をTreeViewから削除する
			if ((tvw.DoDragDrop(e.Item, DragDropEffects.All) &
				DragDropEffects.Move) == DragDropEffects.Move)
			{
				// DoDragDrop returns after the drop, by which time TvwClipfix_DragDrop has
				// inserted a clone; the original node is removed only when the resulting effect
				// includes Move.
				new_tn.Parent.Nodes.Remove((TreeNode)e.Item);
			}
		}

		/// <summary>
		/// ビューアイテムドラッグ中
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void TvwClipfix_DragOver(object sender, DragEventArgs e)
		{
			// ドラッグされているデータ形式を調べて、ツリーノード以外のものだったときは、受け入れない
			if (e.Data.GetDataPresent(typeof(TreeNode)))
			{
				// Only moves are accepted; a source that does not allow Move gets no effect.
				if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
				{
					e.Effect = DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}

			if (e.Effect != DragDropEffects.None)
			{
				TreeView tvw = (TreeView)sender;
				// Drag coordinates are in screen space and are converted before GetNodeAt.
				Point pt = tvw.PointToClient(new Point(e.X, e.Y));

				//マウスのあるノードを探す
				TreeNode target_node = tvw.GetNodeAt(pt);

				//ドラッグされているデータ(ドラッグされてきたノード)を取得
				TreeNode src_node = (TreeNode)e.Data.GetData(typeof(TreeNode));

				// Dropping on empty space, on the node itself or on one of its descendants is
				// refused, since a node cannot move inside its own subtree.
				if ((target_node != null) && (target_node != src_node) && !TvwClipfix_IsChildNode(src_node, target_node))
				{
					//ドロップ先のノードが選択されているか調べる
					if (!target_node.IsSelected)
					{
						// Hovering selects the node under the pointer, so the selection handlers
						// run during the drag.
						tvw.SelectedNode = target_node;
					}
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
		}

		/// <summary>
		/// ビューアイテムドラッグドロップ
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void TvwClipfix_DragDrop(object sender, DragEventArgs e)
		{
			// ドラッグされているデータ形式を調べて、ツリーノード以外のものだったときは無視
			if (e.Data.GetDataPresent(typeof(TreeNode)))
			{
				TreeView tvw = (TreeView)sender;
				Point pt = tvw.PointToClient(new Point(e.X, e.Y));

				//TreeNodeのオブジェクトを取得する
				TreeNode src_node = (TreeNode)e.Data.GetData(typeof(TreeNode));

				//マウスのあるノードを探す
				TreeNode target_node = tvw.GetNodeAt(pt);

				//ドロップ先とドロップ元が同じ時は無視
				//ドロップ先の子にドロップされた時は無視
				if ((target_node != null) && (target_node != src_node) && !TvwClipfix_IsChildNode(src_node, target_node))
				{
					// データ作り直し
					// ※ノード情報から再設定
					ClipItem itm = (ClipItem)src_node.Tag;
					// The clone carries the node's subtree; SetTvwClipfix then sets its Tag to the
					// source's ClipItem and refreshes text and icon, so the same item object moves
					// to the new place.
					TreeNode new_tn = (TreeNode)src_node.Clone();
					SetTvwClipfix(new_tn, itm);

					// 親追加
					ClipItem target_itm = (ClipItem)target_node.Tag;
					// The root's null Tag means a drop on the root appends the node at the end of
					// the top level.
					if (target_itm == null)
					{
						RootNodeClip.Nodes.Add(new_tn);
					}
					else if (target_itm.Type == (int)EClipType.GroupItem)
					{
						// Dropping onto a group nests the node as its last child; a group dropped
						// here becomes a nested group.
						target_node.Nodes.Add(new_tn);
						target_node.Expand();
					}
					else
					{
						// Dropping onto any other item places the node just before it among that
						// item's siblings.
						int idx = target_node.Parent.Nodes.IndexOf(target_node);
						target_node.Parent.Nodes.Insert(idx, new_tn);
					}

					// ※ドラッグ元の処理はItemDragの方でやるらしい
					tvw.SelectedNode = new_tn;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// ノード判定
		/// </summary>
		/// <param name="ptn">親ノード</param>
		/// <param name="ctn">子ノード</param>
		/// <returns>判定結果</returns>
		private static bool TvwClipfix_IsChildNode(TreeNode ptn, TreeNode ctn)
		{
			// True when ptn is any ancestor of ctn, found by walking up ctn's parents until one
			// matches or the top is passed; e.g. group G with child C and grandchild D gives true
			// for (G, D).
			if (ctn.Parent == ptn)
			{
				return true;
			}

			return ((ctn.Parent != null) && TvwClipfix_IsChildNode(ptn, ctn.Parent));
		}

#endregion

#endregion

		/// <summary>
		/// 定型文ビューアイテム選択変更前処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void TvwClipfix_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			// 初期化中は処理しない
			if (_IsSetup)
			{
				return;
			}

			if (TvwClipfix.SelectedNode == null)
			{
				return;
			}

			// During BeforeSelect SelectedNode is still the outgoing node, so its item receives
			// the editor's contents and its label and icon are refreshed before the selection
			// moves.
			ClipItem itm = TvwClipfix.SelectedNode.Tag as ClipItem;

			if (itm == null)
			{
				return;
			}

			GetClipItem(itm);					// 内容取込
			SetTvwClipfix(TvwClipfix.SelectedNode, itm);
		}

		/// <summary>
		/// 定型文ビューアイテム選択変更後処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void TvwClipfix_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// 初期化中は処理しない
			if (_IsSetup)
			{
				return;
			}

			if (TvwClipfix.SelectedNode == null)
			{
				return;
			}

			// Loads the new selection into the editor; the root passes null, which clears and
			// disables it.
			SetClipItem(TvwClipfix.SelectedNode.Tag as ClipItem);
		}

		/// <summary>
		/// 定型文アイテム追加ボタン押下処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void BtnClipAdd_Click(object sender, EventArgs e)
		{
			// New paste entries go under TargetParentNode and are selected at once, so AfterSelect
			// loads them into the editor.
			ClipItem itm = new ClipItem(_CForm, (int)EClipType.PasteFix, "", "");
			TreeNode tn = AddTvwClipfix(TargetParentNode, itm);

			SelTvwClipfix(tn);
		}

		/// <summary>
		/// 定型文アイテムグループ追加ボタン押下処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void BtnClipGrp_Click(object sender, EventArgs e)
		{
			// Groups from this button are always added at the top level, whatever is selected.
			ClipItem itm = new ClipItem(_CForm, (int)EClipType.GroupItem, "", '0');
			TreeNode tn = AddTvwClipfix(RootNodeClip, itm);

			SelTvwClipfix(tn);
		}

		/// <summary>
		/// 定型文アイテム区切り追加ボタン押下処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void BtnClipSep_Click(object sender, EventArgs e)
		{
			// Separators are placed by TargetParentNode in the same way as paste entries.
			ClipItem itm = new ClipItem(_CForm, (int)EClipType.Separator, "───（区切り）───", '0');
			TreeNode tn = AddTvwClipfix(TargetParentNode, itm);

			SelTvwClipfix(tn);
		}

		/// <summary>
		/// 定型文アイテム折り返し追加ボタン押下処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void BtnClipBrk_Click(object sender, EventArgs e)
		{
			ClipItem itm = new ClipItem(_CForm, (int)EClipType.Break, "┼┼┼（折り返し）┼┼┼", '0');
			TreeNode tn = AddTvwClipfix(TargetParentNode, itm);

			SelTvwClipfix(tn);
		}

		/// <summary>
		/// 定型文アイテム上へ移動ボタン押下処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void BtnClipUp_Click(object sender, EventArgs e)
		{
			TreeNode tn1 = TvwClipfix.SelectedNode;
			if ((tn1 == null) || (tn1.Parent == null))
			{
				return;
			}

			// Moves only within the current parent; a node never changes level this way.
			int idx1 = tn1.Parent.Nodes.IndexOf(tn1);
			SwapTvwClipfix(tn1.Parent, idx1, idx1 - 1);
		}

		/// <summary>
		/// 定型文アイテム下へ移動ボタン押下処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void BtnClipDown_Click(object sender, EventArgs e)
		{
			TreeNode tn1 = TvwClipfix.SelectedNode;
			if ((tn1 == null) || (tn1.Parent == null))
			{
				return;
			}

			int idx1 = tn1.Parent.Nodes.IndexOf(tn1);
			SwapTvwClipfix(tn1.Parent, idx1, idx1 + 1);
		}

		/// <summary>
		/// 定型文アイテム削除ボタン押下処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void BtnClipDel_Click(object sender, EventArgs e)
		{
			TreeNode tn1 = TvwClipfix.SelectedNode;
			// The root has no parent, so it can be neither moved nor deleted.
			if ((tn1 == null) || (tn1.Parent == null))
			{
				return;
			}

			ClipItem itm = tn1.Tag as ClipItem;
			if ((itm != null) && (itm.Type == (int)EClipType.GroupItem))
			{
				// Removing a group drops its whole subtree, so only a Yes answer continues.
				if (MsgBox.ShowDialog(ParentForm, "これはグループアイテムです。\r\n下位のアイテムも一緒に削除されますがよろしいですか？", "グループアイテム削除確認", MsgBox.IconStat.Question) != DialogResult.Yes)
				{
					return;
				}
			}

			tn1.Parent.Nodes.Remove(tn1);
		}

		/// <summary>
		/// 定型文アイテム特殊文字挿入ボタン押下処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void BtnClipSpStr_Click(object sender, EventArgs e)
		{
			Button btn = sender as Button;
			if (btn == null)
			{
				return;
			}

			// The caption is inserted after the end of the selection, not over it: with text "ab"
			// and "b" selected, idx is 2 and @dd gives "ab@dd" with the caret at 5.
			int idx = TbxClipText.SelectionStart + TbxClipText.SelectionLength;
			TbxClipText.Text = TbxClipText.Text.Insert(idx, btn.Text);
			// Assigning Text resets the caret, so it is placed explicitly after the inserted
			// token.
			TbxClipText.Select(idx + btn.Text.Length, 0);
			TbxClipText.Focus();
		}

		/// <summary>
		/// 定型文アイテム特殊定型文オプション変更後処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void CmbClipPasteSp_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 1 enables the six date tokens, 2 the three %s wrappers, 3 <tab> and <enter>; 0
			// or no selection disables the whole button group.
			switch (CmbClipPasteSp.SelectedIndex)
			{
			case 1		:
				GbxClipSpStrBtn.Enabled = true;
				BtnClipSpStr1.Enabled = true;
				BtnClipSpStr2.Enabled = true;
				BtnClipSpStr3.Enabled = true;
				BtnClipSpStr4.Enabled = true;
				BtnClipSpStr5.Enabled = true;
				BtnClipSpStr6.Enabled = true;
				BtnClipSpStr7.Enabled = false;
				BtnClipSpStr8.Enabled = false;
				BtnClipSpStr9.Enabled = false;
				BtnClipSpStr10.Enabled = false;
				BtnClipSpStr11.Enabled = false;
				break;
			case 2		:
				GbxClipSpStrBtn.Enabled = true;
				BtnClipSpStr1.Enabled = false;
				BtnClipSpStr2.Enabled = false;
				BtnClipSpStr3.Enabled = false;
				BtnClipSpStr4.Enabled = false;
				BtnClipSpStr5.Enabled = false;
				BtnClipSpStr6.Enabled = false;
				BtnClipSpStr7.Enabled = true;
				BtnClipSpStr8.Enabled = true;
				BtnClipSpStr9.Enabled = true;
				BtnClipSpStr10.Enabled = false;
				BtnClipSpStr11.Enabled = false;
				break;
			case 3		:
				GbxClipSpStrBtn.Enabled = true;
				BtnClipSpStr1.Enabled = false;
				BtnClipSpStr2.Enabled = false;
				BtnClipSpStr3.Enabled = false;
				BtnClipSpStr4.Enabled = false;
				BtnClipSpStr5.Enabled = false;
				BtnClipSpStr6.Enabled = false;
				BtnClipSpStr7.Enabled = false;
				BtnClipSpStr8.Enabled = false;
				BtnClipSpStr9.Enabled = false;
				BtnClipSpStr10.Enabled = true;
				BtnClipSpStr11.Enabled = true;
				break;
			default		:
				GbxClipSpStrBtn.Enabled = false;
				break;
			}

			// Runs last so that in tab mode the <enter> button follows the caret instead of
			// staying enabled.
			EnableEnterBtn();
		}

		/// <summary>
		/// 定型文テキスト部カーソル移動後処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void TbxClipText_MouseUp(object sender, MouseEventArgs e)
		{
			EnableEnterBtn();
		}

		/// <summary>
		/// 定型文テキスト部カーソル移動後処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void TbxClipText_KeyUp(object sender, KeyEventArgs e)
		{
			EnableEnterBtn();
		}

		/// <summary>
		/// 定型文テキスト部の&lt;enter&gt;の押下可否制御
		/// </summary>
		private void EnableEnterBtn()
		{
			// In tab-movement mode <enter> is offered only when the selection ends at the end of
			// the text: for "ID<tab>PASS" (11 chars) it is enabled at position 11 and disabled at
			// 2.
			if (CmbClipPasteSp.SelectedIndex == 3)
			{
				if (TbxClipText.Text.Length == TbxClipText.SelectionStart + TbxClipText.SelectionLength)
				{
					BtnClipSpStr11.Enabled = true;
				}
				else
				{
					BtnClipSpStr11.Enabled = false;
				}
			}
		}

		/// <summary>
		/// 定型文情報適用ボタン押下処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void BtnClipApp_Click(object sender, EventArgs e)
		{
			if (TvwClipfix.SelectedNode != null)
			{
				// 変更内容適用処理
				ClipItem itm = TvwClipfix.SelectedNode.Tag as ClipItem;
				// The same commit as BeforeSelect, on demand; with the root selected both calls
				// return at once.
				GetClipItem(itm);
				SetTvwClipfix(TvwClipfix.SelectedNode, itm);

				// 選択処理
				SelTvwClipfix(TvwClipfix.SelectedNode);
			}
		}

		/// <summary>
		/// 特定文字変換貼付ヘルプボタン押下処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">イベント引数</param>
		private void BtnClipPasteSp_Click(object sender, EventArgs e)
		{
			// Help text for the three special paste modes, matching combo items 1 to 3.
			StringBuilder help_sb = new StringBuilder();
			help_sb.Append("【特定文字変換貼付】\r\n");
			help_sb.Append("下記@で始まる特定文字を変換して貼り付けます。\r\n");
			help_sb.Append("\r\n");
			help_sb.Append("@yyyy ・・・ 年（西暦4桁）　@yy ・・・ 年（西暦下2桁）\r\n");
			help_sb.Append("@mm ・・・ 月（01～12）　　@m ・・・ 月（1～12）\r\n");
			help_sb.Append("@dd ・・・ 日（01～31）　　@d ・・・ 日（1～31）\r\n");
			help_sb.Append("@hh ・・・ 時（00～23）　　@mi ・・・ 分（00～59）\r\n");
			help_sb.Append("@ss ・・・ 秒（00～59）　　@we ・・・ 曜日（月～日）\r\n");
			help_sb.Append("\r\n");
			help_sb.Append("\r\n");
			help_sb.Append("【挟み貼付】\r\n");
			help_sb.Append("%s を選択中のテキストに置き換えて貼り付けます。\r\n");
			help_sb.Append("選択中の文字列を括弧で囲むなどの使い方が出来ます。\r\n");
			help_sb.Append("\r\n");
			help_sb.Append("（設定例）「%s」　【%s】　（%s）　\"%s\"　<%s>\r\n");			help_sb.Append("\r\n");
			help_sb.Append("\r\n");
			help_sb.Append("【タブ移動貼付】\r\n");
			help_sb.Append("<tab> を区切りとして文字列を分割し、分割文字列数分貼り付けを繰り返します。\r\n");
			help_sb.Append("その際、貼り付け毎にタブキーでフォーカス移動します。\r\n");
			help_sb.Append("また <enter> が最後にあった場合は、Enterキーを押します。\r\n");
			help_sb.Append("\r\n");
			help_sb.Append("（設定例）ID<tab>PASS<enter>\r\n");

			// Width and height go through Util.ToDpiInt so the dialog scales with display DPI.
			MsgBox.Show(ParentForm, help_sb.ToString(), "定型文設定ヘルプ", Util.ToDpiInt(550), Util.ToDpiInt(500));
		}

#endregion

#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing )
		{
			// The designer container holds the image list, so disposing it frees the tree icons.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
			
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.GbxClipFix = new System.Windows.Forms.GroupBox();
			this.GbxClipSpStrBtn = new System.Windows.Forms.GroupBox();
			this.BtnClipSpStr9 = new System.Windows.Forms.Button();
			this.BtnClipSpStr8 = new System.Windows.Forms.Button();
			this.BtnClipSpStr7 = new System.Windows.Forms.Button();
			this.BtnClipSpStr6 = new System.Windows.Forms.Button();
			this.BtnClipSpStr11 = new System.Windows.Forms.Button();
			this.BtnClipSpStr1 = new System.Windows.Forms.Button();
			this.BtnClipSpStr5 = new System.Windows.Forms.Button();
			this.BtnClipSpStr2 = new System.Windows.Forms.Button();
			this.BtnClipSpStr4 = new System.Windows.Forms.Button();
			this.BtnClipSpStr3 = new System.Windows.Forms.Button();
			this.BtnClipSpStr10 = new System.Windows.Forms.Button();
			this.CmbClipPasteSp = new System.Windows.Forms.ComboBox();
			this.BtnClipPasteSp = new System.Windows.Forms.Button();
			this.BtnClipBrk = new System.Windows.Forms.Button();
			this.TvwClipfix = new System.Windows.Forms.TreeView();
			this.TvwClipImglist = new System.Windows.Forms.ImageList(this.components);
			this.TbxClipText = new System.Windows.Forms.TextBox();
			this.BtnClipAdd = new System.Windows.Forms.Button();
			this.BtnClipGrp = new System.Windows.Forms.Button();
			this.label14 = new System.Windows.Forms.Label();
			this.BtnClipSep = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.BtnClipDown = new System.Windows.Forms.Button();
			this.TbxClipTitle = new System.Windows.Forms.TextBox();
			this.BtnClipApp = new System.Windows.Forms.Button();
			this.BtnClipUp = new System.Windows.Forms.Button();
			this.BtnClipDel = new System.Windows.Forms.Button();
			this.ChkUseClipChk = new System.Windows.Forms.CheckBox();
			this.GbxClip = new System.Windows.Forms.GroupBox();
			this.ChkClipFix = new System.Windows.Forms.CheckBox();
			this.ChkClipPath = new System.Windows.Forms.CheckBox();
			this.ChkClipImg = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.NudClipMaxLen = new System.Windows.Forms.NumericUpDown();
			this.ChkClipHisSave = new System.Windows.Forms.CheckBox();
			this.TbxClipQuotePaste = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.NudClipHisCnt = new System.Windows.Forms.NumericUpDown();
			this.GbxClipFix.SuspendLayout();
			this.GbxClipSpStrBtn.SuspendLayout();
			this.GbxClip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NudClipMaxLen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NudClipHisCnt)).BeginInit();
			this.SuspendLayout();
			// 
			// GbxClipFix
			// 
			this.GbxClipFix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.GbxClipFix.Controls.Add(this.GbxClipSpStrBtn);
			this.GbxClipFix.Controls.Add(this.CmbClipPasteSp);
			this.GbxClipFix.Controls.Add(this.BtnClipPasteSp);
			this.GbxClipFix.Controls.Add(this.BtnClipBrk);
			this.GbxClipFix.Controls.Add(this.TvwClipfix);
			this.GbxClipFix.Controls.Add(this.TbxClipText);
			this.GbxClipFix.Controls.Add(this.BtnClipAdd);
			this.GbxClipFix.Controls.Add(this.BtnClipGrp);
			this.GbxClipFix.Controls.Add(this.label14);
			this.GbxClipFix.Controls.Add(this.BtnClipSep);
			this.GbxClipFix.Controls.Add(this.label11);
			this.GbxClipFix.Controls.Add(this.BtnClipDown);
			this.GbxClipFix.Controls.Add(this.TbxClipTitle);
			this.GbxClipFix.Controls.Add(this.BtnClipApp);
			this.GbxClipFix.Controls.Add(this.BtnClipUp);
			this.GbxClipFix.Controls.Add(this.BtnClipDel);
			this.GbxClipFix.Location = new System.Drawing.Point(10, 175);
			this.GbxClipFix.Name = "GbxClipFix";
			this.GbxClipFix.Size = new System.Drawing.Size(615, 300);
			this.GbxClipFix.TabIndex = 2;
			this.GbxClipFix.TabStop = false;
			this.GbxClipFix.Text = "定型文";
			// 
			// GbxClipSpStrBtn
			// 
			this.GbxClipSpStrBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr9);
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr8);
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr7);
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr6);
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr11);
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr1);
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr5);
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr2);
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr4);
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr3);
			this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr10);
			this.GbxClipSpStrBtn.Location = new System.Drawing.Point(330, 195);
			this.GbxClipSpStrBtn.Name = "GbxClipSpStrBtn";
			this.GbxClipSpStrBtn.Size = new System.Drawing.Size(270, 65);
			this.GbxClipSpStrBtn.TabIndex = 14;
			this.GbxClipSpStrBtn.TabStop = false;
			this.GbxClipSpStrBtn.Text = "特殊文字挿入";
			// 
			// BtnClipSpStr9
			// 
			this.BtnClipSpStr9.Location = new System.Drawing.Point(100, 35);
			this.BtnClipSpStr9.Name = "BtnClipSpStr9";
			this.BtnClipSpStr9.Size = new System.Drawing.Size(50, 20);
			this.BtnClipSpStr9.TabIndex = 8;
			this.BtnClipSpStr9.Text = "（%s）";
			this.BtnClipSpStr9.UseVisualStyleBackColor = true;
			this.BtnClipSpStr9.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// BtnClipSpStr8
			// 
			this.BtnClipSpStr8.Location = new System.Drawing.Point(55, 35);
			this.BtnClipSpStr8.Name = "BtnClipSpStr8";
			this.BtnClipSpStr8.Size = new System.Drawing.Size(45, 20);
			this.BtnClipSpStr8.TabIndex = 7;
			this.BtnClipSpStr8.Text = "【%s】";
			this.BtnClipSpStr8.UseVisualStyleBackColor = true;
			this.BtnClipSpStr8.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// BtnClipSpStr7
			// 
			this.BtnClipSpStr7.Location = new System.Drawing.Point(10, 35);
			this.BtnClipSpStr7.Name = "BtnClipSpStr7";
			this.BtnClipSpStr7.Size = new System.Drawing.Size(45, 20);
			this.BtnClipSpStr7.TabIndex = 6;
			this.BtnClipSpStr7.Text = "「%s」";
			this.BtnClipSpStr7.UseVisualStyleBackColor = true;
			this.BtnClipSpStr7.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// BtnClipSpStr6
			// 
			this.BtnClipSpStr6.Location = new System.Drawing.Point(215, 15);
			this.BtnClipSpStr6.Name = "BtnClipSpStr6";
			this.BtnClipSpStr6.Size = new System.Drawing.Size(40, 20);
			this.BtnClipSpStr6.TabIndex = 5;
			this.BtnClipSpStr6.Text = "@we";
			this.BtnClipSpStr6.UseVisualStyleBackColor = true;
			this.BtnClipSpStr6.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// BtnClipSpStr11
			// 
			this.BtnClipSpStr11.Location = new System.Drawing.Point(200, 35);
			this.BtnClipSpStr11.Name = "BtnClipSpStr11";
			this.BtnClipSpStr11.Size = new System.Drawing.Size(55, 20);
			this.BtnClipSpStr11.TabIndex = 10;
			this.BtnClipSpStr11.Text = "<enter>";
			this.BtnClipSpStr11.UseVisualStyleBackColor = true;
			this.BtnClipSpStr11.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// BtnClipSpStr1
			// 
			this.BtnClipSpStr1.Location = new System.Drawing.Point(10, 15);
			this.BtnClipSpStr1.Name = "BtnClipSpStr1";
			this.BtnClipSpStr1.Size = new System.Drawing.Size(45, 20);
			this.BtnClipSpStr1.TabIndex = 0;
			this.BtnClipSpStr1.Text = "@yyyy";
			this.BtnClipSpStr1.UseVisualStyleBackColor = true;
			this.BtnClipSpStr1.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// BtnClipSpStr5
			// 
			this.BtnClipSpStr5.Location = new System.Drawing.Point(175, 15);
			this.BtnClipSpStr5.Name = "BtnClipSpStr5";
			this.BtnClipSpStr5.Size = new System.Drawing.Size(40, 20);
			this.BtnClipSpStr5.TabIndex = 4;
			this.BtnClipSpStr5.Text = "@mi";
			this.BtnClipSpStr5.UseVisualStyleBackColor = true;
			this.BtnClipSpStr5.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// BtnClipSpStr2
			// 
			this.BtnClipSpStr2.Location = new System.Drawing.Point(55, 15);
			this.BtnClipSpStr2.Name = "BtnClipSpStr2";
			this.BtnClipSpStr2.Size = new System.Drawing.Size(40, 20);
			this.BtnClipSpStr2.TabIndex = 1;
			this.BtnClipSpStr2.Text = "@mm";
			this.BtnClipSpStr2.UseVisualStyleBackColor = true;
			this.BtnClipSpStr2.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// BtnClipSpStr4
			// 
			this.BtnClipSpStr4.Location = new System.Drawing.Point(135, 15);
			this.BtnClipSpStr4.Name = "BtnClipSpStr4";
			this.BtnClipSpStr4.Size = new System.Drawing.Size(40, 20);
			this.BtnClipSpStr4.TabIndex = 3;
			this.BtnClipSpStr4.Text = "@hh";
			this.BtnClipSpStr4.UseVisualStyleBackColor = true;
			this.BtnClipSpStr4.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// BtnClipSpStr3
			// 
			this.BtnClipSpStr3.Location = new System.Drawing.Point(95, 15);
			this.BtnClipSpStr3.Name = "BtnClipSpStr3";
			this.BtnClipSpStr3.Size = new System.Drawing.Size(40, 20);
			this.BtnClipSpStr3.TabIndex = 2;
			this.BtnClipSpStr3.Text = "@dd";
			this.BtnClipSpStr3.UseVisualStyleBackColor = true;
			this.BtnClipSpStr3.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// BtnClipSpStr10
			// 
			this.BtnClipSpStr10.Location = new System.Drawing.Point(150, 35);
			this.BtnClipSpStr10.Name = "BtnClipSpStr10";
			this.BtnClipSpStr10.Size = new System.Drawing.Size(50, 20);
			this.BtnClipSpStr10.TabIndex = 9;
			this.BtnClipSpStr10.Text = "<tab>";
			this.BtnClipSpStr10.UseVisualStyleBackColor = true;
			this.BtnClipSpStr10.Click += new System.EventHandler(this.BtnClipSpStr_Click);
			// 
			// CmbClipPasteSp
			// 
			this.CmbClipPasteSp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CmbClipPasteSp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbClipPasteSp.FormattingEnabled = true;
			this.CmbClipPasteSp.Items.AddRange(new object[] {
            "（特殊処理）",
            "特定文字変換貼付",
            "挟み貼付",
            "タブ移動貼付"});
			this.CmbClipPasteSp.Location = new System.Drawing.Point(440, 90);
			this.CmbClipPasteSp.Name = "CmbClipPasteSp";
			this.CmbClipPasteSp.Size = new System.Drawing.Size(135, 20);
			this.CmbClipPasteSp.TabIndex = 11;
			this.CmbClipPasteSp.SelectedIndexChanged += new System.EventHandler(this.CmbClipPasteSp_SelectedIndexChanged);
			// 
			// BtnClipPasteSp
			// 
			this.BtnClipPasteSp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClipPasteSp.Location = new System.Drawing.Point(575, 90);
			this.BtnClipPasteSp.Name = "BtnClipPasteSp";
			this.BtnClipPasteSp.Size = new System.Drawing.Size(25, 20);
			this.BtnClipPasteSp.TabIndex = 12;
			this.BtnClipPasteSp.Text = "？";
			this.BtnClipPasteSp.UseVisualStyleBackColor = true;
			this.BtnClipPasteSp.Click += new System.EventHandler(this.BtnClipPasteSp_Click);
			// 
			// BtnClipBrk
			// 
			this.BtnClipBrk.Location = new System.Drawing.Point(185, 15);
			this.BtnClipBrk.Name = "BtnClipBrk";
			this.BtnClipBrk.Size = new System.Drawing.Size(80, 25);
			this.BtnClipBrk.TabIndex = 2;
			this.BtnClipBrk.Text = "折り返し追加";
			this.BtnClipBrk.UseVisualStyleBackColor = true;
			this.BtnClipBrk.Click += new System.EventHandler(this.BtnClipBrk_Click);
			// 
			// TvwClipfix
			// 
			this.TvwClipfix.AllowDrop = true;
			this.TvwClipfix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.TvwClipfix.HideSelection = false;
			this.TvwClipfix.ImageIndex = 0;
			this.TvwClipfix.ImageList = this.TvwClipImglist;
			this.TvwClipfix.Location = new System.Drawing.Point(15, 45);
			this.TvwClipfix.Name = "TvwClipfix";
			this.TvwClipfix.SelectedImageIndex = 0;
			this.TvwClipfix.Size = new System.Drawing.Size(305, 215);
			this.TvwClipfix.TabIndex = 4;
			this.TvwClipfix.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TvwClipfix_ItemDrag);
			this.TvwClipfix.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.TvwClipfix_BeforeSelect);
			this.TvwClipfix.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvwClipfix_AfterSelect);
			this.TvwClipfix.DragDrop += new System.Windows.Forms.DragEventHandler(this.TvwClipfix_DragDrop);
			this.TvwClipfix.DragOver += new System.Windows.Forms.DragEventHandler(this.TvwClipfix_DragOver);
			// 
			// TvwClipImglist
			// 
			this.TvwClipImglist.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.TvwClipImglist.ImageSize = new System.Drawing.Size(16, 16);
			this.TvwClipImglist.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// TbxClipText
			// 
			this.TbxClipText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxClipText.Location = new System.Drawing.Point(330, 115);
			this.TbxClipText.Multiline = true;
			this.TbxClipText.Name = "TbxClipText";
			this.TbxClipText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.TbxClipText.Size = new System.Drawing.Size(270, 75);
			this.TbxClipText.TabIndex = 13;
			this.TbxClipText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TbxClipText_KeyUp);
			this.TbxClipText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TbxClipText_MouseUp);
			// 
			// BtnClipAdd
			// 
			this.BtnClipAdd.Location = new System.Drawing.Point(330, 15);
			this.BtnClipAdd.Name = "BtnClipAdd";
			this.BtnClipAdd.Size = new System.Drawing.Size(80, 25);
			this.BtnClipAdd.TabIndex = 3;
			this.BtnClipAdd.Text = "定型文追加";
			this.BtnClipAdd.UseVisualStyleBackColor = true;
			this.BtnClipAdd.Click += new System.EventHandler(this.BtnClipAdd_Click);
			// 
			// BtnClipGrp
			// 
			this.BtnClipGrp.Location = new System.Drawing.Point(15, 15);
			this.BtnClipGrp.Name = "BtnClipGrp";
			this.BtnClipGrp.Size = new System.Drawing.Size(80, 25);
			this.BtnClipGrp.TabIndex = 0;
			this.BtnClipGrp.Text = "グループ追加";
			this.BtnClipGrp.UseVisualStyleBackColor = true;
			this.BtnClipGrp.Click += new System.EventHandler(this.BtnClipGrp_Click);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(330, 90);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(75, 20);
			this.label14.TabIndex = 10;
			this.label14.Text = "定型文章";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BtnClipSep
			// 
			this.BtnClipSep.Location = new System.Drawing.Point(100, 15);
			this.BtnClipSep.Name = "BtnClipSep";
			this.BtnClipSep.Size = new System.Drawing.Size(80, 25);
			this.BtnClipSep.TabIndex = 1;
			this.BtnClipSep.Text = "区切り追加";
			this.BtnClipSep.UseVisualStyleBackColor = true;
			this.BtnClipSep.Click += new System.EventHandler(this.BtnClipSep_Click);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(330, 45);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(150, 20);
			this.label11.TabIndex = 8;
			this.label11.Text = "表示タイトル（※省略可）";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BtnClipDown
			// 
			this.BtnClipDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnClipDown.Location = new System.Drawing.Point(100, 265);
			this.BtnClipDown.Name = "BtnClipDown";
			this.BtnClipDown.Size = new System.Drawing.Size(80, 25);
			this.BtnClipDown.TabIndex = 6;
			this.BtnClipDown.Text = "↓下へ移動";
			this.BtnClipDown.UseVisualStyleBackColor = true;
			this.BtnClipDown.Click += new System.EventHandler(this.BtnClipDown_Click);
			// 
			// TbxClipTitle
			// 
			this.TbxClipTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxClipTitle.Location = new System.Drawing.Point(330, 65);
			this.TbxClipTitle.Name = "TbxClipTitle";
			this.TbxClipTitle.Size = new System.Drawing.Size(270, 19);
			this.TbxClipTitle.TabIndex = 9;
			// 
			// BtnClipApp
			// 
			this.BtnClipApp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClipApp.Location = new System.Drawing.Point(520, 265);
			this.BtnClipApp.Name = "BtnClipApp";
			this.BtnClipApp.Size = new System.Drawing.Size(80, 25);
			this.BtnClipApp.TabIndex = 15;
			this.BtnClipApp.Text = "適用";
			this.BtnClipApp.UseVisualStyleBackColor = true;
			this.BtnClipApp.Click += new System.EventHandler(this.BtnClipApp_Click);
			// 
			// BtnClipUp
			// 
			this.BtnClipUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnClipUp.Location = new System.Drawing.Point(15, 265);
			this.BtnClipUp.Name = "BtnClipUp";
			this.BtnClipUp.Size = new System.Drawing.Size(80, 25);
			this.BtnClipUp.TabIndex = 5;
			this.BtnClipUp.Text = "↑上へ移動";
			this.BtnClipUp.UseVisualStyleBackColor = true;
			this.BtnClipUp.Click += new System.EventHandler(this.BtnClipUp_Click);
			// 
			// BtnClipDel
			// 
			this.BtnClipDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnClipDel.ForeColor = System.Drawing.Color.Red;
			this.BtnClipDel.Location = new System.Drawing.Point(240, 265);
			this.BtnClipDel.Name = "BtnClipDel";
			this.BtnClipDel.Size = new System.Drawing.Size(80, 25);
			this.BtnClipDel.TabIndex = 7;
			this.BtnClipDel.Text = "削除";
			this.BtnClipDel.UseVisualStyleBackColor = true;
			this.BtnClipDel.Click += new System.EventHandler(this.BtnClipDel_Click);
			// 
			// ChkUseClipChk
			// 
			this.ChkUseClipChk.Location = new System.Drawing.Point(20, 10);
			this.ChkUseClipChk.Name = "ChkUseClipChk";
			this.ChkUseClipChk.Size = new System.Drawing.Size(540, 15);
			this.ChkUseClipChk.TabIndex = 4;
			this.ChkUseClipChk.Text = "クリップボード拡張機能を使用する（※キーマウ／ホットキーに「クリップ履歴メニュー」を割り当て使用して下さい）";
			this.ChkUseClipChk.UseVisualStyleBackColor = true;
			this.ChkUseClipChk.CheckedChanged += new System.EventHandler(this.ChkClip_CheckedChanged);
			// 
			// GbxClip
			// 
			this.GbxClip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.GbxClip.Controls.Add(this.ChkClipFix);
			this.GbxClip.Controls.Add(this.ChkClipPath);
			this.GbxClip.Controls.Add(this.ChkClipImg);
			this.GbxClip.Controls.Add(this.label13);
			this.GbxClip.Controls.Add(this.label8);
			this.GbxClip.Controls.Add(this.label10);
			this.GbxClip.Controls.Add(this.label9);
			this.GbxClip.Controls.Add(this.NudClipMaxLen);
			this.GbxClip.Controls.Add(this.ChkClipHisSave);
			this.GbxClip.Controls.Add(this.TbxClipQuotePaste);
			this.GbxClip.Controls.Add(this.label5);
			this.GbxClip.Controls.Add(this.NudClipHisCnt);
			this.GbxClip.Location = new System.Drawing.Point(10, 10);
			this.GbxClip.Name = "GbxClip";
			this.GbxClip.Size = new System.Drawing.Size(615, 160);
			this.GbxClip.TabIndex = 3;
			this.GbxClip.TabStop = false;
			// 
			// ChkClipFix
			// 
			this.ChkClipFix.Location = new System.Drawing.Point(330, 115);
			this.ChkClipFix.Name = "ChkClipFix";
			this.ChkClipFix.Size = new System.Drawing.Size(180, 20);
			this.ChkClipFix.TabIndex = 11;
			this.ChkClipFix.Text = "定型文貼付時、履歴に残す";
			this.ChkClipFix.UseVisualStyleBackColor = true;
			// 
			// ChkClipPath
			// 
			this.ChkClipPath.Location = new System.Drawing.Point(125, 95);
			this.ChkClipPath.Name = "ChkClipPath";
			this.ChkClipPath.Size = new System.Drawing.Size(275, 20);
			this.ChkClipPath.TabIndex = 8;
			this.ChkClipPath.Text = "ファイルフォルダコピー時、フルパス情報を履歴に残す";
			this.ChkClipPath.UseVisualStyleBackColor = true;
			// 
			// ChkClipImg
			// 
			this.ChkClipImg.Location = new System.Drawing.Point(125, 115);
			this.ChkClipImg.Name = "ChkClipImg";
			this.ChkClipImg.Size = new System.Drawing.Size(195, 20);
			this.ChkClipImg.TabIndex = 9;
			this.ChkClipImg.Text = "画像データコピー時、履歴に残す";
			this.ChkClipImg.UseVisualStyleBackColor = true;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(195, 70);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(395, 20);
			this.label13.TabIndex = 7;
			this.label13.Text = "※クリップ履歴メニューの右クリックメニュー（またはShift+Enter）で引用貼付できます";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(10, 70);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(110, 20);
			this.label8.TabIndex = 5;
			this.label8.Text = "引用貼付時の記号";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(195, 45);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(170, 20);
			this.label10.TabIndex = 4;
			this.label10.Text = "文字以上は無視（0は上限なし）";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(10, 45);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(110, 20);
			this.label9.TabIndex = 2;
			this.label9.Text = "文字数上限";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// NudClipMaxLen
			// 
			this.NudClipMaxLen.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NudClipMaxLen.Location = new System.Drawing.Point(125, 45);
			this.NudClipMaxLen.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.NudClipMaxLen.Name = "NudClipMaxLen";
			this.NudClipMaxLen.Size = new System.Drawing.Size(65, 19);
			this.NudClipMaxLen.TabIndex = 3;
			this.NudClipMaxLen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NudClipMaxLen.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			// 
			// ChkClipHisSave
			// 
			this.ChkClipHisSave.Location = new System.Drawing.Point(125, 135);
			this.ChkClipHisSave.Name = "ChkClipHisSave";
			this.ChkClipHisSave.Size = new System.Drawing.Size(450, 20);
			this.ChkClipHisSave.TabIndex = 10;
			this.ChkClipHisSave.Text = "プログラム終了時に、クリップボード履歴をファイルに保存する（再起動後も履歴が使えます）";
			this.ChkClipHisSave.UseVisualStyleBackColor = true;
			// 
			// TbxClipQuotePaste
			// 
			this.TbxClipQuotePaste.Location = new System.Drawing.Point(125, 70);
			this.TbxClipQuotePaste.Name = "TbxClipQuotePaste";
			this.TbxClipQuotePaste.Size = new System.Drawing.Size(65, 19);
			this.TbxClipQuotePaste.TabIndex = 6;
			this.TbxClipQuotePaste.Text = "> ";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(10, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(110, 20);
			this.label5.TabIndex = 0;
			this.label5.Text = "履歴に残す件数";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// NudClipHisCnt
			// 
			this.NudClipHisCnt.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NudClipHisCnt.Location = new System.Drawing.Point(125, 20);
			this.NudClipHisCnt.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.NudClipHisCnt.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.NudClipHisCnt.Name = "NudClipHisCnt";
			this.NudClipHisCnt.Size = new System.Drawing.Size(65, 19);
			this.NudClipHisCnt.TabIndex = 1;
			this.NudClipHisCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NudClipHisCnt.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// EnvPageClip
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.GbxClipFix);
			this.Controls.Add(this.ChkUseClipChk);
			this.Controls.Add(this.GbxClip);
			this.Name = "EnvPageClip";
			this.GbxClipFix.ResumeLayout(false);
			this.GbxClipFix.PerformLayout();
			this.GbxClipSpStrBtn.ResumeLayout(false);
			this.GbxClip.ResumeLayout(false);
			this.GbxClip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.NudClipMaxLen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NudClipHisCnt)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
