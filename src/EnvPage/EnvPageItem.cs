/*
 * Lets the user edit the launcher's item hierarchy as a page of the settings dialog. A tree on the
 * left shows only group items, and a list on the right shows the contents of the selected group.
 * SetEnv builds both views from CLaunchEnv.ItemList. The list view holds the live copy of the
 * selected group's items, and it is written back into the data only by GetLvwItms: on BeforeSelect
 * when the user switches groups, on GetEnv, and before an import. Every list row and every tree
 * node except the root carries its BaseItem in Tag, and a null Tag stands for the top-level list.
 * _IsSetup silences the selection handlers while the views are being rebuilt in bulk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using CLaunch2;
using CLaunch2.Item;

namespace CLaunch2.EnvPage
{
	/// <summary>
	/// アイテムページ
	/// </summary>
	public class EnvPageItem : EnvPageBase
	{
		/*==========================================================================================
		 *
		 *	初期化
		 *
		 *==========================================================================================*/

		public EnvPageItem( DlgEnv de, CLaunchForm cf )
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// 共通コントロールは奥へ
			PnlFixViewPoint.SendToBack();

			// _CForm is passed to every BaseItem and DlgFunc this page creates.
			_DlgEnv		= de;
			_CForm		= cf;
		} // EnvPageItem

		/// <summary>
		/// Returns false if building the views throws; the error goes to Util.WriteErr. _IsSetup
		/// stays true for the whole build because InitTvwGrp assigns TvwGrp.SelectedNode, which
		/// raises BeforeSelect and AfterSelect. Without the flag those handlers would flush and
		/// refill the list against a half-built tree.
		/// </summary>
		public override bool SetEnv( CLaunchEnv env )
		{
			_CEnv			= env;
			_IsSetup		= true;

			// Both buttons are hidden whenever an environment is bound, so their click handlers
			// are reachable only if something else shows them.
			BtnAddStore.Visible	= false;
			BtnIconSearch.Visible	= false;

			try
			{
				//
				// ツリー初期化
				//
				InitTvwGrp();
				// The tree receives only group items, recursively, while the list shows every
				// top-level item.
				FillTvwGrp( RootNodeItem, _CEnv.ItemList );
				RootNodeItem.ExpandAll();

				//
				// リスト初期化
				//
				FillLvwItm( _CEnv.ItemList );
			}
			catch( Exception e )
			{
				//キャッチしきれなかったエラー表示
				Util.WriteErr( this.GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, e );
				return false;
			}
			finally
			{
				// The flag is reset in finally, so selection handling resumes even after a failed
				// build.
				_IsSetup	= false;
			}

			return true;
		} // SetEnv

		/// <summary>
		/// Returns false only when SetEnv has never supplied an environment. Otherwise the rows
		/// currently on screen are written back into whichever group is selected, because list
		/// edits exist only in the ListView until flushed.
		/// </summary>
		public override bool GetEnv()
		{
			if( _CEnv == null )
			{
				return false;
			}

			//
			// リストからアイテムリスト取得して入れて返す
			//
			GetLvwItms();
			return true;
		} // GetEnv

		/*==========================================================================================
		 *
		 *	グループlistビュー操作
		 *
		 *==========================================================================================*/

		/// <summary>
		/// 初期化
		/// </summary>
		private void InitTvwGrp()
		{
			// Index 0 becomes the application icon. SetTvwGrp then appends each group icon, using
			// Images.Count as its index.
			TvwGrpImglist.Images.Clear();

			// The root node gets no Tag. Every handler reads that null Tag as meaning the
			// top-level _CEnv.ItemList.
			RootNodeItem	= new TreeNode( "ClockLauncher2" );
			TvwGrpImglist.Images.Add( Util.ICON_APP.ToBitmap() );
			RootNodeItem.ImageIndex			= 0;
			RootNodeItem.SelectedImageIndex	= 0;
			TvwGrp.Nodes.Add( RootNodeItem );

			// This raises the select events, so callers set _IsSetup beforehand to keep the
			// handlers from acting.
			TvwGrp.SelectedNode = RootNodeItem;
		} // InitTvwGrp

		/// <summary>
		/// ツリーにアイテム追加
		/// </summary>
		/// <param name="p_tn"></param>
		/// <param name="itmlist"></param>
		private void FillTvwGrp( TreeNode p_tn, List<BaseItem> itmlist )
		{
			// Clearing first lets a second call, such as after an import, rebuild the children
			// instead of duplicating them.
			p_tn.Nodes.Clear();

			TreeNode tn;
			// Depth-first walk that creates nodes only for ItemGrp and ItemGrpFoldar. For a list
			// [page, grpA containing grpB, separator], the result is root→grpA→grpB, with the page
			// and separator skipped.
			foreach( BaseItem i in itmlist )
			{
				if( i.Type == MyConst.BitemType.ItemGrp || i.Type == MyConst.BitemType.ItemGrpFoldar )
				{
					tn	= AddTvwGrp( p_tn, i );
					// A group with a null or empty ItemList gets a node but no recursion.
					if( i.ItemList != null && 0<i.ItemList.Count )
					{
						FillTvwGrp( tn, i.ItemList );
					}
				}
			}
		} // FillTvwGrp

		/*==========================================================================================
		 *
		 *	グループlistビューイベント
		 *
		 *==========================================================================================*/

		/// <summary>
		/// 実行時ラベルの編集イベントハンドラ
		/// </summary>
		private void TvwGrp_AfterLabelEdit( object sender, NodeLabelEditEventArgs e )
		{
			// Label is null when the edit was cancelled or left unchanged.
			if( e.Label == null )
			{	// 編集してない
				return;
			}

			if( TvwGrp.SelectedNode == null )
			{	// 選択してない
				return;
			}

			// The root has no BaseItem behind it, so renaming it stores nothing; only a group's
			// Name is updated.
			if( TvwGrp.SelectedNode != RootNodeItem )
			{
				BaseItem itm	= TvwGrp.SelectedNode.Tag as BaseItem;
				if( itm == null )
				{
					return;
				}
				itm.Name		= e.Label;
			}
		} // TvwGrp_AfterLabelEdit

		/// <summary>
		/// BeforeSelect fires while SelectedNode still points at the group being left, so this
		/// flush stores the list's rows into that group. Without it, edits made in the list would
		/// be lost when AfterSelect refills the list.
		/// </summary>
		private void TvwGrp_BeforeSelect( object sender, TreeViewCancelEventArgs e )
		{
			if( _IsSetup == true )
			{	// 抜けるか、SetupLvwItem が走ってしまう
				return;
			}

			GetLvwItms();
		} // TvwGrp_BeforeSelect

		/// <summary>
		/// Refills the list for the newly selected node. A null Tag means the root, so the
		/// top-level list is shown.
		/// </summary>
		private void TvwGrp_AfterSelect( object sender, TreeViewEventArgs e )
		{
			if( _IsSetup == true )
			{	// 抜けるか、SetupLvwItem が走ってしまう
				return;
			}

			if( TvwGrp.SelectedNode == null )
			{	// 選択してない
				return;
			}

			BaseItem itm	= TvwGrp.SelectedNode.Tag as BaseItem;
			if( itm == null )
			{
				FillLvwItm( _CEnv.ItemList );
				return;
			}

			FillLvwItm( itm.ItemList );
		} // TvwGrp_AfterSelect

		/// <summary>
		/// グループ用リストにアイテム追加
		/// </summary>
		/// <param name="p_tn">このノードの下にぶら下がる</param>
		/// <param name="itm">追加アイテム</param>
		private TreeNode AddTvwGrp( TreeNode p_tn, BaseItem itm )
		{
			// Returns the node so FillTvwGrp can recurse into it.
			TreeNode tn	= new TreeNode( itm.Name );
			SetTvwGrp( tn, itm );

			p_tn.Nodes.Add( tn );
			return tn;
		} // AddTvwGrp

		/// <summary>
		/// idx is a position among the parent's group children; callers compute it with CntGrpItm,
		/// so the tree order follows the order of groups in the list.
		/// </summary>
		private void InsTvwGrp( TreeNode p_tn, int idx, BaseItem itm )
		{
			TreeNode tn	= new TreeNode( itm.Name );
			SetTvwGrp( tn, itm );

			p_tn.Nodes.Insert( idx, tn );
		} // InsTvwGrp

		private void SetTvwGrp( TreeNode tn, BaseItem itm )
		{
			if( tn == null || itm == null )
			{	// なければ落とす
				return;
			}

			// ここからセットするアイテムは tn のもの
			tn.Text				= itm.Name;
			tn.Tag				= itm;

			// Tries GetIcon first and then GetlviIcon, both at 16 px scaled for DPI.
			Bitmap bmp	= itm.GetIcon( Util.ToDpiInt( 16 ) );
			if( bmp == null )
			{
				bmp	= itm.GetlviIcon( Util.ToDpiInt( 16 ) );
			}
			if( bmp != null )
			{
				// The index is taken before Add, so it points at the bitmap about to be appended.
				// With 3 images (0–2), the node gets 3 and the bitmap lands at 3. With no bitmap,
				// the node keeps the tree's default ImageIndex 0, the application icon.
				tn.ImageIndex			= TvwGrpImglist.Images.Count;
				tn.SelectedImageIndex	= tn.ImageIndex;
				TvwGrpImglist.Images.Add( bmp );
			}
		} // SetTvwGrp

		/// <summary>
		/// Only the direct children of p_tn are searched, matching by reference on Tag. The removed
		/// node is returned with its subtree so TvwGrp_DragDrop can reattach it elsewhere.
		/// </summary>
		private TreeNode DelTvwGrp( TreeNode p_tn, BaseItem itm )
		{
			foreach( TreeNode tn in p_tn.Nodes )
			{
				if( tn.Tag == itm )
				{
					// Returning right after Remove avoids continuing to enumerate a collection
					// that has just changed.
					p_tn.Nodes.Remove( tn );
					return tn;
				}
			}

			return null;
		} // DelTvwGrp

		/*==========================================================================================
		 *
		 *	アイテムlistビュー操作
		 *
		 *==========================================================================================*/

		/// <summary>
		/// リストにアイテム追加(の枠組み)
		/// </summary>
		/// <param name="itmlist">追加アイテムリスト</param>
		private void FillLvwItm( List<BaseItem> itmlist )
		{
			// Rows and images are cleared together because SetLvwItm uses Images.Count as the next
			// ImageIndex; keeping the two in step keeps every row's index valid.
			LvwItm.Items.Clear();
			LvwItmImglist.Images.Clear();

			// A null or empty list leaves the view empty.
			if( itmlist == null )
			{
				return;
			}
			if( itmlist.Count == 0 )
			{
				return;
			}

			foreach( BaseItem i in itmlist )
			{
				AddLvwItm( i );
			}
		} // FillLvwItm

		/// <summary>
		/// リストからアイテムリスト取得
		/// </summary>
		private void GetLvwItms()
		{
			// Without a selected node there is no target to write to, so nothing is stored.
			if( TvwGrp.SelectedNode == null )
			{
				return;
			}

			// The selected group, or _CEnv.ItemList for the root, gets a new list object built in
			// the visible row order.
			BaseItem itm	= TvwGrp.SelectedNode.Tag as BaseItem;
			if( itm == null )
			{
				_CEnv.ItemList	= GetLvwBaseItems();
			}
			else
			{
				itm.ItemList	= GetLvwBaseItems();
			}
		} // GetLvwItms

		/// <summary>
		/// listビューの全てのアイテムリストを返す
		/// </summary>
		private List<BaseItem> GetLvwBaseItems()
		{
			List<BaseItem> itmlist	= new List<BaseItem>();

			// An empty view yields an empty list, never null, so a group emptied in the UI is
			// stored as empty.
			if( LvwItm.Items.Count == 0 )
			{
				return itmlist;
			}

			BaseItem itm;
			foreach( ListViewItem lvi in LvwItm.Items )
			{
				itm	= lvi.Tag as BaseItem;
				if( itm != null )
				{
					// The row checkbox is the on-screen copy of Btn and is written back here.
					itm.Btn = lvi.Checked;

					itmlist.Add( itm );
				}
			}

			return itmlist;
		} // GetLvwBaseItems

		private int AddLvwItm( BaseItem itm )
		{
			// Inserting at Items.Count appends.
			return InsLvwItm( LvwItm.Items.Count, itm );
		} // AddLvwItm

		/// <summary>
		/// listビューに選択アイテムに挿入
		/// </summary>
		/// <param name="itm">挿入アイテム</param>
		/// <returns>挿入アイテムのインデックス</returns>
		private int InsLvwItm( BaseItem itm )
		{
			// Inserts just below the first selected row. With rows 0–4 and row 2 selected, the new
			// row goes to index 3.
			int iidx		= LvwItm.Items.Count;	// 選択されていない時はアイテム数が指定される「最後に追加」
			if( LvwItm.SelectedItems.Count != 0 )
			{
				iidx		= LvwItm.SelectedItems[0].Index + 1;
			}

			return InsLvwItm( iidx, itm );
		} // InsLvwItm

		/// <summary>
		/// An index of -1 means append; the real index is then returned. Drops with no row under
		/// the cursor rely on this.
		/// </summary>
		private int InsLvwItm( int iidx, BaseItem itm )
		{
			// Every row created here carries its BaseItem in Tag, and CntGrpItm and the delete and
			// edit paths depend on that.
			ListViewItem lvi		= new ListViewItem( itm.Name );
			SetLvwItm( lvi, itm );

			if( iidx != -1 )
			{	// 指定された位置に挿入
				LvwItm.Items.Insert( iidx, lvi );
			}
			else
			{	// 「最後に追加」
				iidx		= LvwItm.Items.Count;
				LvwItm.Items.Add( lvi );
			}

			return iidx;
		} // InsLvwItm

		private void SetLvwItm( ListViewItem lvi, BaseItem itm )
		{
			if( lvi == null || itm == null )
			{	// なければ落とす
				return;
			}

			// ここからセットするアイテムは lvi，itm のもの
			lvi.SubItems.Clear();

			lvi.Text				= itm.Name;
			// The order must match the columns after ColName: hotkey, command, path, parameters,
			// count, last run.
			lvi.SubItems.AddRange( new[] { itm.HotkeyStr, itm.Command, itm.Path, itm.PrmStr, itm.Cnt.ToString(), itm.DtmStr } );
			lvi.Checked				= itm.Btn;

			lvi.Tag					= itm;

			Bitmap bmp	= itm.GetIcon( Util.ToDpiInt( 16 ) );
			if( bmp == null )
			{
				bmp	= itm.GetlviIcon( Util.ToDpiInt( 16 ) );
			}
			if( bmp != null )
			{
				// Uses the same pattern as SetTvwGrp: the next image index is taken from Count
				// before Add.
				lvi.ImageIndex		= LvwItmImglist.Images.Count;
				LvwItmImglist.Images.Add( bmp );
			}
		} // SetLvwItm

		/// <summary>
		/// listビューから選択アイテムを削除
		/// </summary>
		/// <param name="lvi">削除アイテム</param>
		private TreeNode DelLvwItm( ListViewItem lvi, bool dispmsg = true )
		{
			// Returns the removed tree node for group items. It returns null for plain items, for
			// rows without a BaseItem, and when the user declines the prompt. dispmsg false skips
			// the confirmation.
			if( lvi == null )
			{	// 選択してない
				return null;
			}

			BaseItem bitm	= lvi.Tag as BaseItem;
			if( bitm == null )
			{	// タグがなければ落とす
				return null;
			}

			TreeNode node	= null;
			if( bitm.IsGrp == true )
			{
				if( dispmsg == true )
				{
					if( MsgBox.ShowDialog
						(
							this.ParentForm,
							"これはグループアイテムです。\r\n下位のアイテムも一緒に削除されますがよろしいですか？",
							"グループアイテム削除確認",
							MsgBox.IconStat.Question
						)
						!= DialogResult.Yes )
					{	// 削除しない
						return null;
					}
				}

				// The list shows the selected group's children, so a group row's node is a direct
				// child of TvwGrp.SelectedNode.
				node	= DelTvwGrp( TvwGrp.SelectedNode, bitm );
			}

			// Only the row is removed here; the item leaves the stored list at the next GetLvwItms
			// flush.
			LvwItm.Items.Remove( lvi );

			return node;
		} // DelLvwItm

		/*==========================================================================================
		 *
		 *	アイテムlistビューに対するドラッグ処理
		 *
		 *==========================================================================================*/

		private void LvwItm_AfterLabelEdit( object sender, LabelEditEventArgs e )
		{
			if( e.Label == null )
			{	// 編集してない
				return;
			}

			if( LvwItm.SelectedItems.Count == 0 )
			{	// 選択してない
				return;
			}

			// The rename is written straight into the BaseItem of the selected row.
			BaseItem itm	= LvwItm.SelectedItems[ 0 ].Tag as BaseItem;
			if( itm == null )
			{
				return;
			}
			itm.Name		= e.Label;
		} // LvwItm_AfterLabelEdit

		private void BtIitemlist_ini_Click( object sender, EventArgs e )
		{
			// itemlist.iniを読んで_CEnv.ItemListに入れる。
			CLaunchEnv cetmp	= new CLaunchEnv( _CForm );

			FileInfo fi	= Util.OpenFileDialog( this.ParentForm, "itemlist.iniファイル選択", "設定ファイル|itemlist.ini" );
			if( fi == null )
			{
				return ;
			}


			// Blocks the select handlers while SelectedNode is moved to the root below.
			_IsSetup	= true;

			Util.WriteLog( Util.LogStat.Notice, "migration", "取込開始"			, "", "migration.log" );
			Util.WriteLog( Util.LogStat.Notice, "migration", fi.FullName		, "", "migration.log" );

			// リストの内容をメモリに展開する
			GetLvwItms();

			// FillTvwGrp でADD/INSが正しく動くように TvwGrp.SelectedNode を ROOTに
			TvwGrp.SelectedNode = RootNodeItem;

			// アイテムリストini読み込み
			Util.WriteLog( Util.LogStat.Notice, "migration", "アイテム取込"		, "", "migration.log" );
			// Imported items are appended after the existing top-level items, not merged or
			// deduplicated.
			cetmp.ReadIni_ItemList( cetmp.ItemList, "ItemList", fi.FullName );
			_CEnv.ItemList.AddRange( cetmp.ItemList );
			Util.WriteLog( Util.LogStat.Notice, "migration", "アイテム取込完了"	, "", "migration.log" );

			// ツリーをセット
			Util.WriteLog( Util.LogStat.Notice, "migration", "ツリーにセット"		, "", "migration.log" );
			// Rebuilds every group node under the root, including those that came from the file.
			FillTvwGrp( RootNodeItem, _CEnv.ItemList );
			RootNodeItem.Expand();
			Util.WriteLog( Util.LogStat.Notice, "migration", "ツリーにセット完了"	, "", "migration.log" );

			// リストをセット
			Util.WriteLog( Util.LogStat.Notice, "migration", "リストにセット"		, "", "migration.log" );
			// Progress is logged to migration.log at each step.
			FillLvwItm( _CEnv.ItemList );
			Util.WriteLog( Util.LogStat.Notice, "migration", "リストにセット完了"	, "", "migration.log" );

			Util.WriteLog( Util.LogStat.Notice, "migration", "取込終了"			, "", "migration.log" );
			
			_IsSetup = false;
		} // BtIitemlist_ini_Click

		/// <summary>
		/// Pageアイテム追加
		/// </summary>
		private void BtnAddPg_Click( object sender, EventArgs e )
		{
			// The new item is inserted only when the dialog returns OK; on cancel it is discarded.
			DlgItem dlg		= new DlgItem( true );
			BaseItem itm	= new BaseItem(_CForm, MyConst.BitemType.ItemPage);

			dlg.SetEnv( itm );
			if( dlg.ShowDialog( this ) == DialogResult.OK )
			{
				dlg.GetEnv( itm );
				int iidx	= InsLvwItm( itm );
				LvwItm.SelectItem( iidx );
			}
		} // BtnAddPg_Click

		/// <summary>
		/// フォルダアイテム追加
		/// </summary>
		private void BtnAddFld_Click( object sender, EventArgs e )
		{
			DirectoryInfo di	= Util.FolderBrowserDialog( this.ParentForm, "ランチャーに登録するフォルダを選択してください。" );
			if( di == null )
			{
				return;
			}

			// The item is named after the folder and points at its full path.
			int iidx	= InsLvwItm( new BaseItem(_CForm, MyConst.BitemType.ItemFoldar, di.Name, di.FullName ) );
			LvwItm.SelectItem( iidx );
		} // BtnAddFld_Click

		/// <summary>
		/// グループアイテム追加
		/// </summary>
		private void BtnAddGrp_Click( object sender, EventArgs e )
		{
			BaseItem itm		= new BaseItem(_CForm, MyConst.BitemType.ItemGrp, "グループ名" );
			DlgItem dlg			= new DlgItem( true );

			dlg.SetEnv( itm );
			if( dlg.ShowDialog( this ) == DialogResult.OK )
			{
				dlg.GetEnv( itm );

				int iidx		= InsLvwItm( itm );
				LvwItm.SelectItem( iidx );

				// CntGrpItm(iidx) counts the group rows above the new row, which gives the child
				// index in the tree. For rows [grpA, page, grpB, new] with iidx 3, two groups lie
				// above, so the node is inserted at index 2, after grpA and grpB.
				InsTvwGrp( TvwGrp.SelectedNode, CntGrpItm( iidx ), itm );
				TvwGrp.SelectedNode.ExpandAll();
			}
		} // BtnAddGrp_Click

		/// <summary>
		/// 指定indexより上にあるグループ数を返す
		/// </summary>
		private int CntGrpItm( int itmidx )
		{
			// Scans upward from the row just before itmidx; index 0 returns 0. It reads Tag as
			// BaseItem on every row, which relies on InsLvwItm tagging each row.
			int grpcnt	= 0;

			for( int idx = itmidx - 1; idx >= 0; idx-- )
			{
				if( ( LvwItm.Items[ idx ].Tag as BaseItem ).IsGrp == true )
				{
					grpcnt++;
				}
			}

			return grpcnt;
		} // CntGrpItm

		/// <summary>
		/// 区切り追加
		/// </summary>
		private void BtnAddSep_Click( object sender, EventArgs e )
		{
			// Separators and breaks are inserted directly, without a dialog.
			int iidx	= InsLvwItm( new BaseItem(_CForm, MyConst.BitemType.ItemSep, "───（区切り）───" ) );
			LvwItm.SelectItem( iidx );
		} // BtnAddSep_Click
		/// <summary>
		/// 折返し追加
		/// </summary>
		private void BtnAddBrk_Click( object sender, EventArgs e )
		{
			int iidx	= InsLvwItm( new BaseItem(_CForm, MyConst.BitemType.ItemBrk, "┼┼┼（折り返し）┼┼┼" ) );
			LvwItm.SelectItem( iidx );
		} // BtnAddBrk_Click

		/// <summary>
		/// アイテムコピー
		/// </summary>
		private void BtnCopyItm_Click( object sender, EventArgs e )
		{
			if( LvwItm.SelectedItems.Count == 0 )
			{
				return;
			}

			ListViewItem lvi	= LvwItm.SelectedItems[ 0 ];
			if( lvi == null )
			{	// 選択してない
				return;
			}

			BaseItem itm	= lvi.Tag as BaseItem;
			if( itm == null )
			{	// タグがなければ落とす
				return;
			}

			// The clone is edited in the dialog, so the original row stays unchanged; being still
			// selected, the original gets the copy inserted below it.
			itm	= itm.Clone( _CForm );						// hard copy

			DlgItem dlg		= new DlgItem( true );
			dlg.SetEnv( itm );
			if( dlg.ShowDialog( this ) == DialogResult.OK )
			{
				dlg.GetEnv( itm );
				int iidx	= InsLvwItm( itm );
				LvwItm.SelectItem( iidx );
			}
		} // BtnCopyItm_Click

		/// <summary>
		/// ストアアプリボタン処理
		/// </summary>
		private void BtnAddStore_Click( object sender, EventArgs e )
		{
			DlgFunc dlg		= new DlgFunc( _CForm, null, true, true );
			if( dlg.ShowDialog( this ) == DialogResult.OK )
			{
				//
				// ストアアプリ
				//
				foreach( BaseItem itm in dlg.CheckedItems )
				{
					// Each inserted row becomes the selection, so the next item goes directly
					// below it and the dialog's order is kept. With row 1 selected, three items
					// land at 2, 3 and 4.
					int iidx	= InsLvwItm( itm );
					LvwItm.SelectItem( iidx );	// ここで追加するアイテムの位置を知らせる

					if( itm.IsGrp == true )
					{
						// Group items also need a tree node, placed among the siblings by
						// CntGrpItm, as in BtnAddGrp_Click.
						InsTvwGrp( TvwGrp.SelectedNode, CntGrpItm( iidx ), itm );
						TvwGrp.SelectedNode.ExpandAll();
					}
				}
			}
		} // BtnAddStore_Click

		/// <summary>
		/// 機能関連追加ボタン処理
		/// </summary>
		private void BtnAddFunc_Click( object sender, EventArgs e )
		{
			DlgFunc dlg		= new DlgFunc( _CForm, null, true, false );
			if( dlg.ShowDialog( this ) == DialogResult.OK )
			{
				//
				// おまけ
				//

				foreach( BaseItem itm in dlg.CheckedItems )
				{
					// Same placement pattern as BtnAddStore_Click: each row inserted becomes the
					// anchor for the next.
					int iidx	= InsLvwItm( itm );
					LvwItm.SelectItem( iidx );	// ここで追加するアイテムの位置を知らせる

					if( itm.IsGrp == true )
					{
						InsTvwGrp( TvwGrp.SelectedNode, CntGrpItm( iidx ), itm );
						TvwGrp.SelectedNode.ExpandAll();
					}
				}
			}
		} // BtnAddFunc_Click

		/// <summary>
		/// アイテム削除
		/// </summary>
		private void BtnDelItm_Click( object sender, EventArgs e )
		{
			if( LvwItm.SelectedItems.Count == 0 )
			{
				return;
			}

			// MultiSelect is off, so the first selected row is the only one.
			ListViewItem lvi	= LvwItm.SelectedItems[ 0 ];
			DelLvwItm( lvi );
		} // BtnDelItm_Click

		/// <summary>
		/// アイテム操作
		/// </summary>
		private void BtnUpItm_Click( object sender, EventArgs e )
		{
			LvwItm.UpItem();
		} // BtnUpItm_Click

		/// <summary>
		/// アイテム操作
		/// </summary>
		private void BtnDownItm_Click( object sender, EventArgs e )
		{
			LvwItm.DownItem();
		} // BtnDownItm_Click

		/// <summary>
		/// アイテム編集
		/// </summary>
		private void LvwItm_DoubleClick( object sender, EventArgs e )
		{
			if( LvwItm.SelectedItems.Count == 0 )
			{
				return;
			}

			ListViewItem lvi	= LvwItm.SelectedItems[ 0 ];
			if( lvi == null )
			{	// 選択してない
				return;
			}

			BaseItem itm	= lvi.Tag as BaseItem;
			if( itm == null )
			{	// タグがなければ落とす
				return;
			}
			// Syncs the checkbox into Btn before the dialog reads the item, so the dialog shows
			// the current state.
			itm.Btn			= lvi.Checked;

			DlgItem dlg		= new DlgItem( false );
			dlg.SetEnv( itm );
			DialogResult res	= dlg.ShowDialog( this );
			// OK refreshes the row from the edited item. Abort deletes it, asking first if it is a
			// group.
			if( res == DialogResult.OK )
			{	// 変更
				dlg.GetEnv( itm );

				SetLvwItm( lvi, itm );
			}
			else if( res == DialogResult.Abort )
			{	// 削除
				DelLvwItm( lvi );
			}
		} // LvwItm_DoubleClick

		/// <summary>
		/// Item編集後のCheck制御
		/// </summary>
		private void LvwItm_ItemCheck( object sender, ItemCheckEventArgs e )
		{
			// A double-click on a row can also toggle its checkbox. MouseDown sets DoubleClickFlag
			// on the second click, and this handler restores the old check state and clears the
			// flag. A change is also reverted while two or more rows are selected.
			if( LvwItm.DoubleClickFlag == true || 2 <= LvwItm.SelectedIndices.Count )
			{	// 編集モード onもしくは 2つ以上選択
				// Check状態は戻す
				e.NewValue				= e.CurrentValue;
				LvwItm.DoubleClickFlag	= false;
			}
		} // LvwItm_ItemCheck

		/// <summary>
		/// 編集対応
		/// </summary>
		private void LvwItm_MouseDown( object sender, MouseEventArgs e )
		{
			LvwItm.DoubleClickFlag	= false;
			// e.Clicks is 2 on the second press of a double-click.
			if( 2<=e.Clicks )
			{
				LvwItm.DoubleClickFlag	= true;
			}
		} // LvwItm_MouseDown

		/// <summary>
		/// マウスの右ボタンが押されたときにポップアップメニューを表示する
		/// </summary>
		private void LvwItm_MouseUp( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Right )
			{
				// The menu appears only when a row is selected, because every entry acts on the
				// selected row.
				if( LvwItm.SelectedItems.Count == 0 )
				{
					return;
				}

				// A new menu is built on each right-click, and every entry goes to Mi_Click.
				ContextMenu cm		= new ContextMenu();

				MenuItem mi			= new MenuItem( "編集" );
				mi.Click			+= new EventHandler( Mi_Click );
				cm.MenuItems.Add( mi );

				cm.MenuItems.Add( "-" );

				mi					= new MenuItem( "上へ移動" );
				mi.Click			+= new EventHandler( Mi_Click );
				cm.MenuItems.Add( mi );
			
				mi					= new MenuItem( "下へ移動" );
				mi.Click			+= new EventHandler( Mi_Click );
				cm.MenuItems.Add( mi );

				cm.MenuItems.Add( "-" );

				mi					= new MenuItem( "削除" );
				mi.Click			+= new EventHandler( Mi_Click );
				cm.MenuItems.Add( mi );

				cm.Show( LvwItm, e.Location );
			}
		} // LvwItm_MouseUp

		/// <summary>
		/// CLiksイベントをハンドル
		/// </summary>
		private void Mi_Click( object sender, EventArgs e )
		{
			MenuItem mi	= sender as MenuItem;
			if( mi == null )
			{
				return;
			}

			if( LvwItm.SelectedItems.Count == 0 )
			{	// 選択してない
				return;
			}

			// Dispatch is by caption, so these strings must match the ones in LvwItm_MouseUp
			// exactly.
			switch( mi.Text )
			{
				case "編集":		LvwItm_DoubleClick( null, EventArgs.Empty );	break;
				case "上へ移動":	BtnUpItm_Click(		null, EventArgs.Empty );	break;
				case "下へ移動":	BtnDownItm_Click(	null, EventArgs.Empty );	break;
				case "削除":		BtnDelItm_Click(	null, EventArgs.Empty );	break;
			}
		} // Mi_Click

		private void LvwItm_OnItemDragEx( object sender, ItemDragEventArgs e )
		{
			if( e.Button != MouseButtons.Left )
			{	// 左ボタン以外は無効
				return;
			}

			if( LvwItm.SelectedItems == null || LvwItm.SelectedItems.Count == 0 )
			{
				return;
			}

			ListViewItem lvi	= LvwItm.SelectedItems[ 0 ];
			if( lvi == null )
			{
				return;
			}

			//ドラッグ画像に適当なサイズの矩形を作成する
			Point ptTmp		= LvwItm.PointToClient( Control.MousePosition );
			Rectangle rect;
		    rect			= new Rectangle();
			rect			= lvi.Bounds;
			// The drag image is the row's bounds cut down to a 256×256 square centred on the
			// cursor. With the cursor at (100,20) and the row at (0,16,600,17), the square is
			// (-28,-108,256,256), and the intersection is (0,16,228,17).
			Rectangle rectTmp	= new Rectangle( ptTmp.X - 256 / 2, ptTmp.Y - 256 / 2, 256, 256 );
			rect.Intersect( rectTmp );

			//ドラッグ画像を作成
			Bitmap imgDrag	= new Bitmap( rect.Width, rect.Height );
			Graphics g		= Graphics.FromImage( imgDrag );

			//ドラッグ画像に描く位置
			Point pt		= lvi.Position;
			// Converts the row position into the drag bitmap's coordinates.
			pt.Offset( -rect.X, -rect.Y );

			//選択された項目の文字列を取得して描画
			SizeF sizef		= g.MeasureString( lvi.Text, lvi.Font, int.MaxValue );

			//背景を塗りつぶす
			g.FillRectangle( SystemBrushes.MenuHighlight, pt.X, pt.Y, sizef.Width + Util.ToDpiInt( 16 ), rect.Height );

			// Draws the icon only when the row's ImageIndex is set and lies inside the small image
			// list.
			if( LvwItm.SmallImageList != null && LvwItm.SmallImageList.Images != null &&
				LvwItm.SmallImageList.Images.Count > lvi.ImageIndex && lvi.ImageIndex != -1 )
			{
				g.DrawImage( ( Bitmap )LvwItm.SmallImageList.Images[ lvi.ImageIndex ], pt.X + 1, pt.Y + 1 );
			}

			//文字列を描画
			g.DrawString( lvi.Text, lvi.Font, SystemBrushes.HighlightText, pt.X + Util.ToDpiInt( 16 ) + 1, pt.Y + 1 );

			//ドラッグ画像のサイズを変更する
			LvwItm.DragImageList.Images.Clear();
			// The list is sized to the bitmap so its single image is kept at the size drawn.
			LvwItm.DragImageList.ImageSize = imgDrag.Size;
			LvwItm.DragImageList.Images.Add( imgDrag );
			g.Dispose();

			//ドラッグ時のマウスの位置
			Point ptMouse	= new Point( ptTmp.X - rect.X, ptTmp.Y - rect.Y );

			//ドラッグ画像に色を付ける
			Util.ImageList_BeginDrag( LvwItm.DragImageList.Handle, 0, ptMouse.X, ptMouse.Y );

			//ドラッグ・ドロップ処理を開始
		    ListViewItem[] ary_lvi	= new ListViewItem[ LvwItm.SelectedItems.Count ];
		    // The payload is an array of the selected rows. The DragEnter handlers recognise
		    // ListViewItem[] as an internal move.
		    LvwItm.SelectedItems.CopyTo( ary_lvi, 0 );
		    // DoDragDrop blocks until the drop or cancel, so ImageList_EndDrag runs only once the
		    // drag is over.
		    LvwItm.DoDragDrop( ary_lvi, DragDropEffects.Move );
			 Util.ImageList_EndDrag();
		} // LvwItm_OnItemDragEx

		private void LvwItm_OnDragEnterEx( object sender, DragEventArgs e )
		{
			//ドラッグ画像の表示を開始
			Util.ImageList_DragEnter( Util.GetDesktopWindow(), Cursor.Position.X, Cursor.Position.Y );
		} // LvwItm_OnDragEnterEx

		private void LvwItm_OnQueryContinueDragEx( object sender, QueryContinueDragEventArgs e )
		{
			//ドラッグ中、ドラッグするイメージを移動する
			Util.ImageList_DragMove( Cursor.Position.X, Cursor.Position.Y );
		} // LvwItm_OnQueryContinueDragEx

		private void LvwItm_OnDragDropEx( object sender, DragEventArgs e )
		{
			//ドラッグ画像の表示を終了する
			Util.ImageList_DragLeave( Util.GetDesktopWindow() );
		} // LvwItm_OnDragDropEx

		/// <summary>
		/// ドラッグ中のマウスカーソルがコントロールに入った時
		/// </summary>
		private void LvwItm_DragEnter( object sender, DragEventArgs e )
		{
			// Internal rows are treated as a move and files or URLs as a copy. Only the copy case
			// goes to the Util drag helper; anything else is refused.
			if( e.Data.GetDataPresent( typeof( ListViewItem[] ) ) == true )
			{
				e.Effect = DragDropEffects.Move;
			}
			else if( e.Data.GetDataPresent( DataFormats.FileDrop ) == true ||
					 e.Data.GetDataPresent( "UniformResourceLocator" ) == true )
			{
				e.Effect = DragDropEffects.Copy;
				Util.DDHDragEnter( Handle, e.Data, e.Effect );
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		} // LvwItm_DragEnter

		/// <summary>
		/// ドラッグ中のマウスカーソルがコントロールの上に来た時
		/// </summary>
		private void LvwItm_DragOver( object sender, DragEventArgs e )
		{
			if( e.Data.GetDataPresent( DataFormats.FileDrop ) == true ||
				 e.Data.GetDataPresent( "UniformResourceLocator" ) == true )
			{
				Util.DDHSetDropDescription
				(
					e.Data,
					Util.DropImageType.DROPIMAGE_COPY,
					"アイテム登録"
				);

				Util.DDHDragOver( e.Effect );
			}

			// Highlights the row under the cursor and remembers it. Over empty space info.Item is
			// null, so the target becomes null, and a drop there appends.
			ListViewHitTestInfo info	= LvwItm.HitTest( LvwItm.PointToClient( Cursor.Position ) );
			// While the cursor stays on the same row nothing repaints.
			if( info == null || info.Item == _LvwItm_DropTargetItem )
			{
				return;
			}

			// ポイントしているアイテムの色を変える
			if( info.Item != null )
			{
				info.Item.BackColor					= SystemColors.ControlLight;
			}

			// 最後にポイントしていたアイテムを以前の状態に戻す
			if( _LvwItm_DropTargetItem != null )
			{
				_LvwItm_DropTargetItem.BackColor	= SystemColors.Window;
			}

			// 記録しておく
			_LvwItm_DropTargetItem	= info.Item;
		} // LvwItm_DragOver

		/// <summary>
		/// ドラッグ中のマウスカーソルがコントロールから離れた時
		/// </summary>
		private void LvwItm_DragDrop( object sender, DragEventArgs e )
		{
			#region DragDropHelper

			if( e.Data.GetDataPresent( DataFormats.FileDrop ) == true ||
				 e.Data.GetDataPresent( "UniformResourceLocator" ) == true )
			{
				Util.DDHDragDrop( e.Data, e.Effect );
			}

			#endregion DragDropHelper

			// iidx stays -1 for row moves, so the final SelectItem runs only after an insertion.
			int allidx	= -1;
			int iidx	= -1;

			// 最後にポイントしていたアイテムを以前の状態に戻す
			if( _LvwItm_DropTargetItem != null )
			{
				// allidx is the target row's index, or -1 (append) when no row is under the
				// cursor.
				allidx						= LvwItm.Items.IndexOf( _LvwItm_DropTargetItem );
				_LvwItm_DropTargetItem.BackColor	= SystemColors.Window;
			}

			if( e.Data.GetDataPresent( DataFormats.FileDrop ) == true )
			{	// ファイルドロップ処理
				// autoConvert false takes only the native file list.
				string [] fs	= ( string [] )e.Data.GetData( DataFormats.FileDrop, false );
				if( fs == null )
				{
					return;
				}
				foreach( string f in fs )
				{
					// With a row under the cursor every dropped file is inserted at that row's index,
					// so each one pushes the earlier ones down and they end up in reverse order there.
					iidx	= InsLvwItm( allidx, new BaseItem(_CForm, f) );
				}
			}
			else if( e.Data.GetDataPresent( typeof(ListViewItem[]) ) == true )
			{	// アイテム移動
				if( 0<LvwItm.SelectedItems.Count )
				{
					ListViewItem selitm	= LvwItm.SelectedItems[ 0 ];
					int idx				= LvwItm.Items.IndexOf( selitm );

					if( _LvwItm_DropTargetItem != null )
					{
						int iidx1	= LvwItm.Items.IndexOf( _LvwItm_DropTargetItem );
						// A move with a target row exchanges the selected row and the target row.
						LvwItm.SwapItem( idx, iidx1 );
					}
					else
					{	// 選択してないときは最下へ
						LvwItm.Items.Remove( selitm );
						LvwItm.Items.Add( selitm );
						LvwItm.SelectItem( selitm );
					}
				}
			}
			else if( e.Data.GetDataPresent( "UniformResourceLocator" ) == true )
			{	// url ドロップ処理
				// The URL is read from the Text format of the same data object and becomes both
				// the name and the path of a page item.
				string url	= e.Data.GetData( DataFormats.Text ).ToString();

				iidx		= InsLvwItm( allidx, new BaseItem(_CForm, MyConst.BitemType.ItemPage, url, url ));
			}

			if( iidx != -1 )
			{
				LvwItm.SelectItem( iidx );
			}
		} // LvwItm_DragDrop

		/// <summary>
		/// ドラッグ中のマウスカーソルがコントロールから離れた時
		/// </summary>
		private void LvwItm_DragLeave( object sender, EventArgs e )
		{
			#region DragDropHelper

			Util.DDHDragLeave();

			#endregion DragDropHelper

			// 最後にポイントしていたアイテムを以前の状態に戻す
			if( _LvwItm_DropTargetItem != null )
			{
				_LvwItm_DropTargetItem.BackColor = SystemColors.Window;
			}
		} // LvwItm_DragLeave

		/// <summary>
		/// ドラッグ中のマウスカーソルがコントロールに入った時
		/// </summary>
		private void TvwGrp_DragEnter( object sender, DragEventArgs e )
		{
			// Uses the same classification as LvwItm_DragEnter: internal rows move, files and URLs
			// copy.
			if( e.Data.GetDataPresent( typeof( ListViewItem[] ) ) == true )
			{	// 移動
				e.Effect = DragDropEffects.Move;
			}
			else if( e.Data.GetDataPresent( DataFormats.FileDrop ) == true ||
					 e.Data.GetDataPresent( "UniformResourceLocator" ) == true )
			{
				e.Effect = DragDropEffects.Copy;

				Util.DDHDragEnter( Handle, e.Data, e.Effect );
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		} // TvwGrp_DragEnter

		/// <summary>
		/// ドラッグ中のマウスカーソルがコントロールの上に来た時
		/// </summary>
		private void TvwGrp_DragOver( object sender, DragEventArgs e )
		{
			if( e.Data.GetDataPresent( typeof( ListViewItem[] ) ) == true )
			{	// 移動
				e.Effect			= DragDropEffects.Move;
			}
			else if( e.Data.GetDataPresent( DataFormats.FileDrop ) == true ||
					 e.Data.GetDataPresent( "UniformResourceLocator" ) == true )
			{
				e.Effect			= DragDropEffects.Copy;

				Util.DDHSetDropDescription
				(
					e.Data,
					Util.DropImageType.DROPIMAGE_MOVE,
					"マウスホバーでツリーを選択"
				);

				Util.DDHDragOver( e.Effect );
			}
			else
			{
				e.Effect			= DragDropEffects.None;
			}

			// Over empty space info.Node is null; that becomes the target, and a later drop then
			// does nothing.
			TreeViewHitTestInfo info	= TvwGrp.HitTest( TvwGrp.PointToClient( Cursor.Position ) );
			if( _TvwGrp_DropTargetNode != null && info.Node == _TvwGrp_DropTargetNode )
			{
				if
				(
					e.Data.GetDataPresent( DataFormats.FileDrop ) == true ||
					e.Data.GetDataPresent( "UniformResourceLocator" ) == true
				)
				{
					// ドラッグでツリーを選択するまでの時間
					if( 500<Environment.TickCount - _TvwGrp_DropTargetNodeTickTime )
					{
						TvwGrp.SelectedNode	= _TvwGrp_DropTargetNode;
					}
				}

				return;
			}

			// Moving to a different node swaps the highlight and restarts the hover timer.
			if( info.Node != null )
			{
				info.Node.BackColor				= SystemColors.ControlLight;
			}
			if( _TvwGrp_DropTargetNode != null )
			{
				_TvwGrp_DropTargetNode.BackColor	= SystemColors.Window;
			}

			_TvwGrp_DropTargetNode				= info.Node;
			_TvwGrp_DropTargetNodeTickTime		= Environment.TickCount;
		} // TvwGrp_DragOver

		/// <summary>
		/// ドラッグ中のマウスカーソルがコントロールから離れた時
		/// </summary>
		private void TvwGrp_DragDrop( object sender, DragEventArgs e )
		{
			#region DragDropHelper

			if( e.Data.GetDataPresent( typeof( ListViewItem[] ) ) == true )
			{	// 移動
				// Dorop先のNodeがない
				if( _TvwGrp_DropTargetNode == null )
				{
					return;
				}

				// Moves the selected row's item into the group under the cursor.
				BaseItem itm	= LvwItm.SelectedItems[ 0 ].Tag as BaseItem;
				if( itm == null )
				{
					return;
				}

				// 同じグループにドロップ
				if( _TvwGrp_DropTargetNode == TvwGrp.SelectedNode )
				{
					MsgBox.ShowDialog
					(
						this.ParentForm,
						"現在所属しているグループにはドロップできません。",
						"グループ移動確認",
						MsgBox.IconStat.Question
					);
					return;
				}

				// 移動先が移動グループの子
				if( _TvwGrp_DropTargetNode != null && 0 < LvwItm.SelectedItems.Count )
				{
					// Walks up from the target toward the root. Dragging grpA onto grpA→grpB finds
					// grpA at the parent step and is refused, so a group cannot become its own
					// descendant.
					TreeNode tnpos	= _TvwGrp_DropTargetNode;
					while( true )
					{
						if( tnpos.Tag == itm )
						{
							MsgBox.ShowDialog
							(
								this.ParentForm,
								"自分自身及び配下のグループにはドロップできません。",
								"グループ移動確認",
								MsgBox.IconStat.Question
							);
							return;
						}

						tnpos	= tnpos.Parent;

						if( tnpos == null )
						{
							break;
						}
					}
				}

				// The row is removed without a prompt. For a group, its tree node comes back with
				// its subtree so it can be reattached under the target.
				TreeNode node	= DelLvwItm( LvwItm.SelectedItems[ 0 ], false );
				// The target's contents are not in the list view, so the item is appended straight
				// to its stored list. A null ItemList is created, and the root's null Tag means
				// the top-level list.
				BaseItem itmparent	= _TvwGrp_DropTargetNode.Tag as BaseItem;
				if( itmparent != null )
				{
					if( itmparent.ItemList == null )
					{
						itmparent.ItemList	= new List<BaseItem>();
					}
					itmparent.ItemList.Add( itm );
				}
				else
				{
					_CEnv.ItemList.Add( itm );
				}

				if( node != null )
				{
					_TvwGrp_DropTargetNode.Nodes.Add( node );
					_TvwGrp_DropTargetNode.ExpandAll();
				}
			}
			else if( e.Data.GetDataPresent( DataFormats.FileDrop ) == true || e.Data.GetDataPresent( "UniformResourceLocator" ) == true )
			{
				Util.DDHDragDrop( e.Data, e.Effect );
			}

			#endregion DragDropHelper
		} // TvwGrp_DragDrop

		/// <summary>
		/// ドラッグ中のマウスカーソルがコントロールから離れた時
		/// </summary>
		private void TvwGrp_DragLeave( object sender, EventArgs e )
		{
			Util.DDHDragLeave();
		} // TvwGrp_DragLeave

		/// <summary>
		/// 削除ボタンにドラッグオーバー
		/// </summary>
		private void BtnDelItm_DragOver( object sender, DragEventArgs e )
		{
			// Only internal rows may be dropped on the delete button.
			if( e.Data.GetDataPresent( typeof( ListViewItem[] ) ) == true )
			{
				e.Effect = DragDropEffects.Move;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		} // BtnDelItm_DragOver

		/// <summary>
		/// 削除ボタンにドロップ
		/// </summary>
		private void BtnDelItm_DragDrop( object sender, DragEventArgs e )
		{
			// Deletes the dragged row, with the usual confirmation for groups.
			if( e.Data.GetDataPresent( typeof( ListViewItem[] ) ) == true && 0 < LvwItm.SelectedItems.Count )
			{
				DelLvwItm( LvwItm.SelectedItems[ 0 ] );
			}
		} // BtnDelItm_DragDrop

		private void BtnIconSearch_Click( object sender, EventArgs e )
		{
			FileInfo fi	= Util.OpenFileDialog
			(
				this.ParentForm,
				"アイコンファイル",
				"アイコンファイル (*.dll;*.cpl;*.exe)|*.dll;*.cpl;*.exe|すべてのファイル (*.*)|*.*",
				"",
				false
			);
			if( fi == null )
			{
				return;
			}

			// 出力先フォルダがなかったら作る
			string iconpath		= Path.Combine( CLaunchEnv.EnvPath, "icon" );
			// Each source file gets its own folder named after it, for example icon\foo.dll under
			// the settings path.
			string iconid		= Path.Combine( iconpath, fi.Name );
			
			if( Directory.Exists( iconpath ) == false )
			{
				Directory.CreateDirectory( iconpath );
			}
			if( Directory.Exists( iconid ) == false )
			{
				Directory.CreateDirectory( iconid );
			}

			// Extracts icons by index at 16 and 32 px, using Util.GetIcon with a "path|index"
			// spec. A file with 3 icons saves indices 0–2 as s_icon_N.png and l_icon_N.png, and
			// stops at index 3, where both calls return null. At most 500 indices are tried.
			for( int iconidx = 0; iconidx < 500; iconidx++ )
			{
				Bitmap bmps		= Util.GetIcon( fi.FullName + "|" + iconidx, 16 );
				Bitmap bmpl		= Util.GetIcon( fi.FullName + "|" + iconidx, 32 );
				if( bmps == null && bmpl == null )
				{	// 1本アイコンが見つからなければ他にも無いだろうと
					break;
				}

				if( bmps != null )
				{
					bmps.Save( iconid + "\\s_icon_" + iconidx + ".png", ImageFormat.Png );
					bmps.Dispose();
					bmps.Dispose();
				}

				if( bmpl != null )
				{
					bmpl.Save( iconid + "\\l_icon_" + iconidx + ".png", ImageFormat.Png );
					bmpl.Dispose();
					bmpl.Dispose();
				}
			}

			// Opens the icon folder once extraction ends.
			Util.ProcessStart( iconpath, "", false );
		} // BtnIconSearch_Click

		/*==========================================================================================
		 *
		 *	ここまで
		 *
		 *==========================================================================================*/

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's component container, which owns the two image lists.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.label6 = new System.Windows.Forms.Label();
            this.BtnAddFunc = new System.Windows.Forms.Button();
            this.BtnAddGrp = new System.Windows.Forms.Button();
            this.BtnDelItm = new System.Windows.Forms.Button();
            this.BtnAddPg = new System.Windows.Forms.Button();
            this.BtnUpItm = new System.Windows.Forms.Button();
            this.ColName = new System.Windows.Forms.ColumnHeader();
            this.ColHkey = new System.Windows.Forms.ColumnHeader();
            this.ColCmd = new System.Windows.Forms.ColumnHeader();
            this.ColPath = new System.Windows.Forms.ColumnHeader();
            this.ColPrm = new System.Windows.Forms.ColumnHeader();
            this.LvwItm = new ListViewEx();
            this.ColCnt = new System.Windows.Forms.ColumnHeader();
            this.ColDtm = new System.Windows.Forms.ColumnHeader();
            this.LvwItmImglist = new System.Windows.Forms.ImageList(this.components);
            this.BtnDownItm = new System.Windows.Forms.Button();
            this.TvwGrp = new System.Windows.Forms.TreeView();
            this.TvwGrpImglist = new System.Windows.Forms.ImageList(this.components);
            this.BtnAddFld = new System.Windows.Forms.Button();
            this.BtnAddSep = new System.Windows.Forms.Button();
            this.BtIitemlist_ini = new System.Windows.Forms.Button();
            this.BtnIconSearch = new System.Windows.Forms.Button();
            this.BtnAddBrk = new System.Windows.Forms.Button();
            this.BtnCopyItm = new System.Windows.Forms.Button();
            this.BtnAddStore = new System.Windows.Forms.Button();
            this.label69 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.Location = new System.Drawing.Point(10, 450);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(615, 15);
            this.label6.TabIndex = 32;
            this.label6.Text = "※アイテムリストにファイルをドロップすることでランチャーアイテム登録できます";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtnAddFunc
            // 
            this.BtnAddFunc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddFunc.Location = new System.Drawing.Point(535, 190);
            this.BtnAddFunc.Name = "BtnAddFunc";
            this.BtnAddFunc.Size = new System.Drawing.Size(90, 25);
            this.BtnAddFunc.TabIndex = 25;
            this.BtnAddFunc.Text = "おまけ";
            this.BtnAddFunc.UseVisualStyleBackColor = true;
            this.BtnAddFunc.Click += new System.EventHandler(this.BtnAddFunc_Click);
            // 
            // BtnAddGrp
            // 
            this.BtnAddGrp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddGrp.Location = new System.Drawing.Point(535, 70);
            this.BtnAddGrp.Name = "BtnAddGrp";
            this.BtnAddGrp.Size = new System.Drawing.Size(90, 25);
            this.BtnAddGrp.TabIndex = 21;
            this.BtnAddGrp.Text = "グループ追加";
            this.BtnAddGrp.UseVisualStyleBackColor = true;
            this.BtnAddGrp.Click += new System.EventHandler(this.BtnAddGrp_Click);
            // 
            // BtnDelItm
            // 
            this.BtnDelItm.AllowDrop = true;
            this.BtnDelItm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDelItm.ForeColor = System.Drawing.Color.Red;
            this.BtnDelItm.Location = new System.Drawing.Point(535, 280);
            this.BtnDelItm.Name = "BtnDelItm";
            this.BtnDelItm.Size = new System.Drawing.Size(90, 25);
            this.BtnDelItm.TabIndex = 28;
            this.BtnDelItm.Text = "削除";
            this.BtnDelItm.UseVisualStyleBackColor = true;
            this.BtnDelItm.Click += new System.EventHandler(this.BtnDelItm_Click);
            this.BtnDelItm.DragDrop += new System.Windows.Forms.DragEventHandler(this.BtnDelItm_DragDrop);
            this.BtnDelItm.DragOver += new System.Windows.Forms.DragEventHandler(this.BtnDelItm_DragOver);
            // 
            // BtnAddPg
            // 
            this.BtnAddPg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddPg.Location = new System.Drawing.Point(535, 10);
            this.BtnAddPg.Name = "BtnAddPg";
            this.BtnAddPg.Size = new System.Drawing.Size(90, 25);
            this.BtnAddPg.TabIndex = 19;
            this.BtnAddPg.Text = "アイテム追加";
            this.BtnAddPg.UseVisualStyleBackColor = true;
            this.BtnAddPg.Click += new System.EventHandler(this.BtnAddPg_Click);
            // 
            // BtnUpItm
            // 
            this.BtnUpItm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnUpItm.Location = new System.Drawing.Point(535, 220);
            this.BtnUpItm.Name = "BtnUpItm";
            this.BtnUpItm.Size = new System.Drawing.Size(90, 25);
            this.BtnUpItm.TabIndex = 26;
            this.BtnUpItm.Text = "↑上へ移動";
            this.BtnUpItm.UseVisualStyleBackColor = true;
            this.BtnUpItm.Click += new System.EventHandler(this.BtnUpItm_Click);
            // 
            // ColName
            // 
            this.ColName.Text = "表示タイトル";
            this.ColName.Width = 180;
            // 
            // ColHkey
            // 
            this.ColHkey.Text = "ホットキー";
            this.ColHkey.Width = 65;
            // 
            // ColCmd
            // 
            this.ColCmd.Text = "コマンド";
            this.ColCmd.Width = 65;
            // 
            // ColPath
            // 
            this.ColPath.Text = "パス";
            this.ColPath.Width = 300;
            // 
            // ColPrm
            // 
            this.ColPrm.Text = "パラメータ";
            this.ColPrm.Width = 100;
            // 
            // LvwItm
            // 
            this.LvwItm.AllowDrop = true;
            this.LvwItm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LvwItm.CheckBoxes = true;
            this.LvwItm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColName,
            this.ColHkey,
            this.ColCmd,
            this.ColPath,
            this.ColPrm,
            this.ColCnt,
            this.ColDtm});
            this.LvwItm.FullRowSelect = true;
            this.LvwItm.HideSelection = false;
            this.LvwItm.LabelEdit = true;
            this.LvwItm.Location = new System.Drawing.Point(170, 10);
            this.LvwItm.MultiSelect = false;
            this.LvwItm.Name = "LvwItm";
            this.LvwItm.Size = new System.Drawing.Size(355, 435);
            this.LvwItm.SmallImageList = this.LvwItmImglist;
            this.LvwItm.TabIndex = 18;
            this.LvwItm.UseCompatibleStateImageBehavior = false;
            this.LvwItm.View = System.Windows.Forms.View.Details;
            this.LvwItm.OnItemDragEx += new System.Windows.Forms.ItemDragEventHandler(this.LvwItm_OnItemDragEx);
            this.LvwItm.OnDragEnterEx += new System.Windows.Forms.DragEventHandler(this.LvwItm_OnDragEnterEx);
            this.LvwItm.OnQueryContinueDragEx += new System.Windows.Forms.QueryContinueDragEventHandler(this.LvwItm_OnQueryContinueDragEx);
            this.LvwItm.OnDragDropEx += new System.Windows.Forms.DragEventHandler(this.LvwItm_OnDragDropEx);
            this.LvwItm.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.LvwItm_AfterLabelEdit);
            this.LvwItm.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.LvwItm_ItemCheck);
            this.LvwItm.DragDrop += new System.Windows.Forms.DragEventHandler(this.LvwItm_DragDrop);
            this.LvwItm.DragEnter += new System.Windows.Forms.DragEventHandler(this.LvwItm_DragEnter);
            this.LvwItm.DragOver += new System.Windows.Forms.DragEventHandler(this.LvwItm_DragOver);
            this.LvwItm.DragLeave += new System.EventHandler(this.LvwItm_DragLeave);
            this.LvwItm.DoubleClick += new System.EventHandler(this.LvwItm_DoubleClick);
            this.LvwItm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LvwItm_MouseDown);
            this.LvwItm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LvwItm_MouseUp);
            // 
            // ColCnt
            // 
            this.ColCnt.Text = "実行回数";
            this.ColCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ColDtm
            // 
            this.ColDtm.Text = "最終実行日時";
            this.ColDtm.Width = 120;
            // 
            // LvwItmImglist
            // 
            this.LvwItmImglist.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.LvwItmImglist.ImageSize = new System.Drawing.Size(16, 16);
            this.LvwItmImglist.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // BtnDownItm
            // 
            this.BtnDownItm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDownItm.Location = new System.Drawing.Point(535, 250);
            this.BtnDownItm.Name = "BtnDownItm";
            this.BtnDownItm.Size = new System.Drawing.Size(90, 25);
            this.BtnDownItm.TabIndex = 27;
            this.BtnDownItm.Text = "↓下へ移動";
            this.BtnDownItm.UseVisualStyleBackColor = true;
            this.BtnDownItm.Click += new System.EventHandler(this.BtnDownItm_Click);
            // 
            // TvwGrp
            // 
            this.TvwGrp.AllowDrop = true;
            this.TvwGrp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.TvwGrp.FullRowSelect = true;
            this.TvwGrp.HideSelection = false;
            this.TvwGrp.ImageIndex = 0;
            this.TvwGrp.ImageList = this.TvwGrpImglist;
            this.TvwGrp.Location = new System.Drawing.Point(10, 10);
            this.TvwGrp.Name = "TvwGrp";
            this.TvwGrp.SelectedImageIndex = 0;
            this.TvwGrp.Size = new System.Drawing.Size(150, 435);
            this.TvwGrp.TabIndex = 17;
            this.TvwGrp.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.TvwGrp_AfterLabelEdit);
            this.TvwGrp.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.TvwGrp_BeforeSelect);
            this.TvwGrp.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvwGrp_AfterSelect);
            this.TvwGrp.DragDrop += new System.Windows.Forms.DragEventHandler(this.TvwGrp_DragDrop);
            this.TvwGrp.DragEnter += new System.Windows.Forms.DragEventHandler(this.TvwGrp_DragEnter);
            this.TvwGrp.DragOver += new System.Windows.Forms.DragEventHandler(this.TvwGrp_DragOver);
            this.TvwGrp.DragLeave += new System.EventHandler(this.TvwGrp_DragLeave);
            // 
            // TvwGrpImglist
            // 
            this.TvwGrpImglist.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.TvwGrpImglist.ImageSize = new System.Drawing.Size(16, 16);
            this.TvwGrpImglist.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // BtnAddFld
            // 
            this.BtnAddFld.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddFld.Location = new System.Drawing.Point(535, 40);
            this.BtnAddFld.Name = "BtnAddFld";
            this.BtnAddFld.Size = new System.Drawing.Size(90, 25);
            this.BtnAddFld.TabIndex = 20;
            this.BtnAddFld.Text = "フォルダ追加";
            this.BtnAddFld.UseVisualStyleBackColor = true;
            this.BtnAddFld.Click += new System.EventHandler(this.BtnAddFld_Click);
            // 
            // BtnAddSep
            // 
            this.BtnAddSep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddSep.Location = new System.Drawing.Point(535, 100);
            this.BtnAddSep.Name = "BtnAddSep";
            this.BtnAddSep.Size = new System.Drawing.Size(90, 25);
            this.BtnAddSep.TabIndex = 22;
            this.BtnAddSep.Text = "区切り追加";
            this.BtnAddSep.UseVisualStyleBackColor = true;
            this.BtnAddSep.Click += new System.EventHandler(this.BtnAddSep_Click);
            // 
            // BtIitemlist_ini
            // 
            this.BtIitemlist_ini.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtIitemlist_ini.Location = new System.Drawing.Point(535, 405);
            this.BtIitemlist_ini.Name = "BtIitemlist_ini";
            this.BtIitemlist_ini.Size = new System.Drawing.Size(90, 40);
            this.BtIitemlist_ini.TabIndex = 31;
            this.BtIitemlist_ini.Text = "旧バージョン\r\n設定取込";
            this.BtIitemlist_ini.UseVisualStyleBackColor = true;
            this.BtIitemlist_ini.Click += new System.EventHandler(this.BtIitemlist_ini_Click);
            // 
            // BtnIconSearch
            // 
            this.BtnIconSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnIconSearch.Location = new System.Drawing.Point(535, 375);
            this.BtnIconSearch.Name = "BtnIconSearch";
            this.BtnIconSearch.Size = new System.Drawing.Size(90, 25);
            this.BtnIconSearch.TabIndex = 30;
            this.BtnIconSearch.Text = "アイコン抽出";
            this.BtnIconSearch.UseVisualStyleBackColor = false;
            this.BtnIconSearch.Click += new System.EventHandler(this.BtnIconSearch_Click);
            // 
            // BtnAddBrk
            // 
            this.BtnAddBrk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddBrk.Location = new System.Drawing.Point(535, 130);
            this.BtnAddBrk.Name = "BtnAddBrk";
            this.BtnAddBrk.Size = new System.Drawing.Size(90, 25);
            this.BtnAddBrk.TabIndex = 23;
            this.BtnAddBrk.Text = "折り返し追加";
            this.BtnAddBrk.UseVisualStyleBackColor = true;
            this.BtnAddBrk.Click += new System.EventHandler(this.BtnAddBrk_Click);
            // 
            // BtnCopyItm
            // 
            this.BtnCopyItm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCopyItm.Location = new System.Drawing.Point(535, 160);
            this.BtnCopyItm.Name = "BtnCopyItm";
            this.BtnCopyItm.Size = new System.Drawing.Size(90, 25);
            this.BtnCopyItm.TabIndex = 24;
            this.BtnCopyItm.Text = "コピー";
            this.BtnCopyItm.UseVisualStyleBackColor = true;
            this.BtnCopyItm.Click += new System.EventHandler(this.BtnCopyItm_Click);
            // 
            // BtnAddStore
            // 
            this.BtnAddStore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddStore.Location = new System.Drawing.Point(535, 345);
            this.BtnAddStore.Name = "BtnAddStore";
            this.BtnAddStore.Size = new System.Drawing.Size(90, 25);
            this.BtnAddStore.TabIndex = 29;
            this.BtnAddStore.Text = "ストアアプリ";
            this.BtnAddStore.UseVisualStyleBackColor = true;
            this.BtnAddStore.Click += new System.EventHandler(this.BtnAddStore_Click);
            // 
            // label69
            // 
            this.label69.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label69.Location = new System.Drawing.Point(10, 465);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(615, 15);
            this.label69.TabIndex = 33;
            this.label69.Text = "※ファイルをドラッグ中にツリーアイテム上でマウスホバーするとそのグループを選択できます";
            this.label69.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EnvPageItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label69);
            this.Controls.Add(this.BtnAddStore);
            this.Controls.Add(this.BtnCopyItm);
            this.Controls.Add(this.BtnAddBrk);
            this.Controls.Add(this.BtnIconSearch);
            this.Controls.Add(this.BtIitemlist_ini);
            this.Controls.Add(this.BtnAddSep);
            this.Controls.Add(this.BtnAddFld);
            this.Controls.Add(this.TvwGrp);
            this.Controls.Add(this.BtnDownItm);
            this.Controls.Add(this.LvwItm);
            this.Controls.Add(this.BtnUpItm);
            this.Controls.Add(this.BtnAddPg);
            this.Controls.Add(this.BtnDelItm);
            this.Controls.Add(this.BtnAddGrp);
            this.Controls.Add(this.BtnAddFunc);
            this.Controls.Add(this.label6);
            this.Name = "EnvPageItem";
            this.ResumeLayout(false);
		}
		#endregion

		#region 宣言

		/// <summary>
		/// The tree root created by InitTvwGrp; its null Tag marks the top level.
		/// </summary>
		private TreeNode RootNodeItem		= null;
		/// <summary>
		/// The list row currently highlighted during a drag; it is restored to the window colour on
		/// leave or drop.
		/// </summary>
		private ListViewItem _LvwItm_DropTargetItem	= null;
		/// <summary>
		/// The tree node currently highlighted during a drag, and the drop target for row moves.
		/// </summary>
		private TreeNode _TvwGrp_DropTargetNode	= null;
		/// <summary>
		/// TickCount at the moment _TvwGrp_DropTargetNode last changed; it drives the 500 ms
		/// hover-select in TvwGrp_DragOver.
		/// </summary>
		private int _TvwGrp_DropTargetNodeTickTime	= Environment.TickCount;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button BtnAddFunc;
		private System.Windows.Forms.Button BtnAddGrp;
		private System.Windows.Forms.Button BtnDelItm;
		private System.Windows.Forms.Button BtnAddPg;
		private System.Windows.Forms.Button BtnUpItm;
		private System.Windows.Forms.ColumnHeader ColName;
		private System.Windows.Forms.ColumnHeader ColHkey;
		private System.Windows.Forms.ColumnHeader ColCmd;
		private System.Windows.Forms.ColumnHeader ColPath;
		private System.Windows.Forms.ColumnHeader ColPrm;
		/// <summary>
		/// Besides the standard list view, it supplies SelectItem, SwapItem, UpItem, DownItem,
		/// DoubleClickFlag and the extended drag events used on this page.
		/// </summary>
		private ListViewEx LvwItm;
		private System.Windows.Forms.ImageList LvwItmImglist;
		private System.Windows.Forms.Button BtnDownItm;
		private System.Windows.Forms.TreeView TvwGrp;
		private System.Windows.Forms.ImageList TvwGrpImglist;
		private System.Windows.Forms.Button BtnAddFld;
		private System.Windows.Forms.Button BtnAddSep;
		private System.Windows.Forms.Button BtIitemlist_ini;
		private System.Windows.Forms.Button BtnIconSearch;
		private System.Windows.Forms.Button BtnAddBrk;
		private System.Windows.Forms.Button BtnCopyItm;
		private System.Windows.Forms.Button BtnAddStore;
		private System.Windows.Forms.Label label69;
		private System.Windows.Forms.ColumnHeader ColCnt;
		private System.Windows.Forms.ColumnHeader ColDtm;
		#endregion 定義
	} // public class EnvPageItem

	/// <summary>
	/// Item type codes compared with BaseItem.Type and passed to the BaseItem constructors here.
	/// FillTvwGrp treats ItemGrp and ItemGrpFoldar as the group kinds.
	/// </summary>
	static class MyConst
	{
		public static class BitemType
		{
			public const int ItemPage = 1;
			public const int ItemFoldar = 2;
			public const int ItemSep = 10;
			public const int ItemBrk = 14;
			public const int ItemGrp = 50;
			public const int ItemGrpFoldar = 51;
		}
	}
} // namespace CLaunch2.EnvPage
