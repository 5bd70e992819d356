/*
 * Shows the mail found by a MailChkItem check in a checkable list, lets the user read a message's
 * body or header, and lets them delete selected or checked messages. User actions collect
 * ListViewItems and pass them to MCItm.MailChk with a mode (RcvData or Delete). Results come back
 * through the public methods AddLvwMailList, SetMailText, DelMailListItem, SetTssLblMsg and
 * MailChkEnd. Window bounds, the auto-close flag and the five column widths are restored from
 * CEnv.MailWndStat when the form is built, and written back to it when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Management;
using System.Drawing;
using CLaunch2.Item;

namespace CLaunch2
{
	public class DlgMailChk : Form
	{
		#region 変数群

		/// <summary>
		/// Owning launcher form and the source of the CEnv settings. The constructor reads
		/// CEnv.MailSoft right away, so a non-null form is needed to build the dialog.
		/// </summary>
		private CLaunchForm	CForm;
		/// <summary>
		/// Runs the checks. IsChkMode equal to None means no check is running, which gates the
		/// context menu and the delete button.
		/// </summary>
		private MailChkItem	MCItm;

		/// <summary>
		/// Set once a body is requested by double-click. From then on Resize stops pinning the
		/// splitter to the form height, so the text pane stays visible.
		/// </summary>
		private bool	_ShowMailText;

		private System.ComponentModel.IContainer	components;
		private ListViewEx		LvwMailList;
		private ColumnHeader	ColAcc;
		private ColumnHeader	ColSub;
		private ColumnHeader	ColSend;
		private ColumnHeader	ColRcv;
		private ColumnHeader	ColSize;
		private TextBox			TbxMailText;
		private StatusStrip		SspStat;
		private ToolStripStatusLabel	TssLblMsg;
		private ToolStrip		TspCtrl;
		private ToolStripButton	BtnClose;
		private ToolStripButton	BtnMailSoft;
		private ToolStripButton	BtnDelMail;
		private CheckBox		ChkAutoClose;
		private ToolStripButton	BtnAllchk;
		private ToolStripButton	BtnAllunchk;
		private Splitter		SplitDlgMail;
		private ImageList		LvwMailImglist;
		#endregion

		public CLaunchEnv CEnv
		{
			get
			{
				// Returns null when the form was built without a CLaunchForm.
				if ( CForm == null ) return null;
				return CForm.CEnv;
			}
		}

		public bool DelBtnEnable
		{
			set {
				// Non-short-circuit AND of two booleans: the button is enabled only when at least
				// one row is checked and the caller passes true. For example, idle with zero
				// checked rows gives false.
				BtnDelMail.Enabled = (LvwMailList.CheckedItems.Count > 0) & value;
			}
		}

		#region 初期化
		public DlgMailChk( CLaunchForm cf, MailChkItem mci ) : base()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			DoubleBuffered = true;
			Icon = (Icon)Util.ICON_MAIL.Clone();
			Text = Util.WND_TTL_MAIL;
			Font = Util.DLG_FONT;

			CForm = cf;
			MCItm = mci;

			// 初期化
			Bitmap Bmp;		// 一時使用
			Bmp = Util.GetIcon( "shell32.dll|131", Util.ToDpiInt( 16 ) );
			if ( Bmp != null ) BtnClose.Image = Bmp;
			// With no mail program configured, the launch button is hidden rather than left
			// without an icon.
			if ( (CEnv.MailSoft != null) && (CEnv.MailSoft.Length > 0) ) {
				Bmp = Util.GetIcon( CEnv.MailSoft, Util.ToDpiInt( 16 ) );
				if ( Bmp != null ) BtnMailSoft.Image = Bmp;
			} else {
				BtnMailSoft.Visible = false;
			}
			// Moves the checkbox that overlays the toolbar one scaled pixel below the toolbar top
			// and shrinks it by two, so it fits inside the toolbar.
			if ( Util.IsDpiScale ) {
				// Win8.1以上のDPIスケーリングが有効な場合のCheckBoxサイズ調整
				ChkAutoClose.Location = new Point( ChkAutoClose.Left, TspCtrl.Top + Util.ToDpiInt( 1 ) );
				ChkAutoClose.Height = ChkAutoClose.Height - Util.ToDpiInt( 2 );
			}
			BtnAllchk.Image = Util.ICON_ALLCHK.ToBitmap();
			BtnAllunchk.Image = Util.ICON_ALLUNCHK.ToBitmap();

			// Stays disabled until MailChkEnd runs or a row is checked while idle.
			BtnDelMail.Enabled = false;
			Bmp = Util.GetIcon( "shell32.dll|32", Util.ToDpiInt( 16 ) );
			if ( Bmp != null ) BtnDelMail.Image = Bmp;

			// Order matters: SetLvwMailList maps MailDat.ImgIdx 1, 2 and 3 to the images at
			// positions 0, 1 and 2 added here.
			LvwMailImglist.Images.Clear();
			LvwMailImglist.Images.Add( Util.GetResIcon( "CLaunch2.Res.maillv1.ico" ) );
			LvwMailImglist.Images.Add( Util.GetResIcon( "CLaunch2.Res.maillv2.ico" ) );
			LvwMailImglist.Images.Add( Util.GetResIcon( "CLaunch2.Res.maillv3.ico" ) );

			SetWndSize();
			// SetWndSize may change Height, so this runs after it. Putting the splitter at the
			// full height lets the list fill the window and hides the text pane until a message is
			// shown.
			SplitDlgMail.SplitPosition = Height;
			Util.InnerDesktop( this, false );

			return;
		}

		/// <summary>
		/// DlgMailChk の位置、サイズを個別に設定する
		/// </summary>
		private void SetWndSize()
		{
			// 設定値を取得
			if ((CEnv.MailWndStat == null) || (CEnv.MailWndStat.Length == 0))
			{
				// 初期値
				Util.CenterForm( this, Cursor.Position );	// 画面中央表示
				return;
			}
			// Fields are x, y, width, height, auto-close (1 or 0), then the five column widths, in
			// the same order FormClosing writes them. A string with fewer than ten fields applies
			// nothing, not even centering.
			string[] fStat = CEnv.MailWndStat.Split(',');

			if (fStat.Length >= 10)
			{
				ChkAutoClose.Checked = (fStat[4] == "1");
				LvwMailList.Columns[0].Width = Util.ToInt( fStat[5] );
				LvwMailList.Columns[1].Width = Util.ToInt( fStat[6] );
				LvwMailList.Columns[2].Width = Util.ToInt( fStat[7] );
				LvwMailList.Columns[3].Width = Util.ToInt( fStat[8] );
				LvwMailList.Columns[4].Width = Util.ToInt( fStat[9] );
				Bounds = new Rectangle(Util.ToInt(fStat[0]), Util.ToInt(fStat[1]), Util.ToInt(fStat[2]), Util.ToInt(fStat[3]));
				Util.InnerDesktop( this, true, 0 );
			}
		}
		#endregion

		#region チェック準備
		/// <summary>
		/// フィールド初期化
		/// </summary>
		public void Init()
		{
			// リストクリア
			LvwMailList.Items.Clear();
			TbxMailText.Text = "";
		}
		#endregion

		/// <summary>
		/// 終了時
		/// </summary>
		private void DlgMailChk_FormClosing( object sender, FormClosingEventArgs e )
		{
			// Writes the fields in the order SetWndSize reads them, e.g.
			// "100,80,654,400,1,140,200,100,100,80".
			CEnv.MailWndStat = string.Format( "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", Location.X, Location.Y, Width, Height,
							   ChkAutoClose.Checked ? 1 : 0,
							   LvwMailList.Columns[0].Width,
							   LvwMailList.Columns[1].Width,
							   LvwMailList.Columns[2].Width,
							   LvwMailList.Columns[3].Width,
							   LvwMailList.Columns[4].Width );
		}

		#region サブクラス

		protected override void WndProc( ref Message m )
		{
			switch ( m.Msg )
			{
				// This message is consumed here: the window is forced to the foreground and
				// base.WndProc never sees it.
				case 1025:		// WM_USER + 1
					Util.SetForceForegroundWindow( m.HWnd );
					return;
				default:
					break;
			}
			base.WndProc( ref m );
			return;
		}
		#endregion

		/// <summary>
		/// メールアイテム追加
		/// </summary>
		public void AddLvwMailList( MailChkItem.MailDat md )
		{
			ListViewItem lvi = new ListViewItem( md.Acc );	// アカウント
			// SetLvwMailList rebuilds every column of the row, so the same routine can fill a new
			// row or refresh an existing one.
			SetLvwMailList( lvi, md );
			LvwMailList.Items.Add( lvi );
		}

		/// <summary>
		/// リストビューにメールの情報をセットする
		/// </summary>
		private void SetLvwMailList( ListViewItem lvi, MailChkItem.MailDat md )
		{
			if ( (lvi == null) || (md == null) ) return;

			// After the clear, the account is set again as the first column. Subject, sender, date
			// and size are then appended in column order.
			lvi.SubItems.Clear();
			lvi.Text = md.Acc;
			lvi.SubItems.Add( md.Subject );								// 件名
			lvi.SubItems.Add( md.From );								// 送信者
			lvi.SubItems.Add( md.Date );								// メール受信日付
			lvi.SubItems.Add( md.Size.ToString() );						// メールサイズ
			// The MailDat kept in Tag is what the menu, double-click and delete actions read back.
			lvi.Tag = md;
			// ImgIdx is one-based, and -1 means no icon. For example, ImgIdx 2 becomes ImageIndex
			// 1, the maillv2 icon.
			if ( md.ImgIdx != -1 ) lvi.ImageIndex = md.ImgIdx - 1;
		}
		#region メール操作
		/// <summary>
		/// メール削除コンテキストメニュー表示
		/// </summary>
		private void LvwMailList_MouseUp( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Right ) {			// 右クリックは表示ボタン
				// No menu while a check is running or when no row is selected.
				if ( MCItm.IsChkMode != MailChkItem.ChkMode.None ) return;
				if ( LvwMailList.SelectedItems.Count == 0 ) return;

				ContextMenu cm = new System.Windows.Forms.ContextMenu();
				MenuItem mi;
				// Mi_Click dispatches on each item's Text, so these labels must match its case
				// strings exactly.
				mi = new MenuItem( "本文表示" );
				mi.Click += new System.EventHandler( Mi_Click );
				cm.MenuItems.Add( mi );
				mi = new MenuItem( "ヘッダ表示" );
				mi.Click += new System.EventHandler( Mi_Click );
				cm.MenuItems.Add( mi );
				cm.MenuItems.Add( "-" );
				mi = new MenuItem( "メール削除" );
				mi.Click += new System.EventHandler( Mi_Click );
				cm.MenuItems.Add( mi );
				cm.Show( LvwMailList, e.Location );
				return;
			}
		}

		private void Mi_Click( object sender, EventArgs e )
		{
			MenuItem mi	    = sender as MenuItem;
			if ( mi == null ) return;

			// MultiSelect is false, so only the first selected row is used, and it is wrapped in a
			// one-item list for MailChk.
			if ( LvwMailList.SelectedItems.Count == 0 ) return;
			MailChkItem.MailDat md = LvwMailList.SelectedItems[ 0 ].Tag as MailChkItem.MailDat;
			if ( md == null ) return;

			List<ListViewItem> lvwList = new List<ListViewItem>();
			lvwList.Add( LvwMailList.SelectedItems[ 0 ] );
			switch ( mi.Text ) {
				case "本文表示":
					TbxMailText.Text = "";
					MCItm.MailChk( MailChkItem.ChkMode.RcvData, lvwList );
					break;
				case "ヘッダ表示":
					// The header is already held in the MailDat, so it is shown directly without
					// starting a check.
					SetMailText( md.HeadText );
					break;
				case "メール削除":
					if ( MsgBox.ShowDialog( this, "選択中のメールを削除しますが、よろしいですか？\r\n※削除したメールは復元できません",
										  "メール削除確認", MsgBox.IconStat.Question ) != DialogResult.Yes ) return;
					MCItm.MailChk( MailChkItem.ChkMode.Delete, lvwList );
					break;
				default:
					break;
			}
			return;
		}

		/// <summary>
		/// 選択行のメールを表示
		/// </summary>
		private void LvwMailList_DoubleClick( object sender, EventArgs e )
		{
			if ( LvwMailList.SelectedItems.Count == 0 ) return;
			ListViewItem lvi = LvwMailList.SelectedItems[ 0 ];
			if ( lvi == null ) return;
			List<ListViewItem> lvwList = new List<ListViewItem>();
			lvwList.Add( lvi );
			TbxMailText.Text = "";
			MCItm.MailChk( MailChkItem.ChkMode.RcvData, lvwList );
			// Only this path sets the flag. A body or header shown from the context menu is hidden
			// again by the next resize.
			_ShowMailText = true;
		}
		#endregion

		#region リストビュー操作処理

		/// <summary>
		/// ダブルクリック判定のためのフラグセット
		/// </summary>
		private void LvwMailList_MouseDown( object sender, MouseEventArgs e )
		{
			// Records whether this press is part of a double click (Clicks of 2 or more), so that
			// ItemCheck can undo the toggle the double click would cause.
			LvwMailList.DoubleClickFlag = ( 2 <= e.Clicks ) ? true : false;
		}

		/// <summary>
		/// チェックボックス選択時の２段処理防止
		/// </summary>
		private void LvwMailList_ItemCheck( object sender, ItemCheckEventArgs e )
		{
			// The check change is cancelled by restoring CurrentValue. The flag is reset so the
			// next single click toggles normally.
			if ( LvwMailList.DoubleClickFlag || (2 <= LvwMailList.SelectedIndices.Count) ) {
				e.NewValue = e.CurrentValue;
				LvwMailList.DoubleClickFlag = false;
				return;
			}
		}

		/// <summary>
		/// チェックボックスにチェックが入っているアイテム数の有無で「削除」ボタンの使用可能状態をセット
		/// </summary>
		private void LvwMailList_ItemChecked( object sender, ItemCheckedEventArgs e )
		{
			// Checked rows turn red. The delete button then depends on both the checked count and
			// the dialog being idle.
			e.Item.ForeColor = ( e.Item.Checked ) ? Color.Red : SystemColors.ControlText;
			DelBtnEnable = ( MCItm.IsChkMode == MailChkItem.ChkMode.None );
		}
		#endregion

		#region ツールバー処理

		/// <summary>
		/// DlgMailChk を閉じる
		/// </summary>
		private void BtnClose_Click( object sender, EventArgs e )
		{
			Close();
		}

		/// <summary>
		/// メールソフトを起動
		/// </summary>
		private void BtnMailSoft_Click( object sender, EventArgs e )
		{
			// Starts the configured mail program and closes the dialog. The button is hidden when
			// MailSoft is empty.
			Util.ProcessStart( CForm.CEnv.MailSoft, "" );
			Close();
			return;
		}

		/// <summary>
		/// 全チェック
		/// </summary>
		private void BtnAllChk_Click( object sender, EventArgs e )
		{
			LvwMailList.AllChk();
			return;
		}

		/// <summary>
		/// 全解除
		/// </summary>
		private void BtnAllUnchk_Click( object sender, EventArgs e )
		{
			LvwMailList.AllUnchk();
			return;
		}

		/// <summary>
		/// 指定メール削除
		/// </summary>
		private void BtnMailDel_Click( object sender, EventArgs e )
		{
			List<ListViewItem> lvi = new List<ListViewItem>();
			foreach (ListViewItem item in LvwMailList.Items)
				if ( item.Checked ) lvi.Add( item );
			// With no checked rows, no confirmation is shown and nothing is deleted.
			if ( lvi.Count == 0 ) return;
			if ( MsgBox.ShowDialog( this, "チェックを付けたメール " + lvi.Count.ToString() + " 件を削除しますが、よろしいですか？\r\n※削除したメールは復元できません",
								  "メール削除確認", MsgBox.IconStat.Question ) != DialogResult.Yes ) return;
			MCItm.MailChk( MailChkItem.ChkMode.Delete, lvi );
		}
		#endregion

		#region スレッドから呼ばれる関数

		/// <summary>
		/// メールチェック終了後の処理（処理スレッドから呼ばれる）
		/// </summary>
		public void MailChkEnd( int mailcnt )
		{
			// Re-enables delete after a check whatever the checked count is, unlike DelBtnEnable.
			BtnDelMail.Enabled = true;
			// Auto-close happens only when the option is on and the check found zero mails. It
			// closes through a 600 ms timer rather than at once.
			if ( ChkAutoClose.Checked && (mailcnt == 0) ) {
				Timer tm = new Timer() {
					Interval = 600,
				};
				tm.Tick += TmClose_Tick;
				tm.Start();
				return;
			}
		}

		/// <summary>
		/// 呼び出す側が非同期時のタイマクローズ
		/// </summary>
		private void TmClose_Tick( object sender, EventArgs e )
		{
			Timer tm = sender as Timer;
			// Stopping on the first tick makes the timer fire once. Close is skipped if the user
			// already closed or disposed the form.
			tm.Stop();
			if ( Visible && !IsDisposed ) Close();
		}

		/// <summary>
		/// ステータスバーにメッセージを表示（処理スレッドから呼ばれる）
		/// </summary>
		public void SetTssLblMsg( string msg )
		{
			TssLblMsg.Text = msg;
		}

		/// <summary>
		/// メール本文を表示
		/// </summary>
		public void SetMailText( ListViewItem lvi )
		{
			MailChkItem.MailDat md = lvi.Tag as MailChkItem.MailDat;
			// Rows without a MailDat or without a fetched body are ignored.
			if ( (md == null) || (md.MailText == null) ) return;
			SetMailText( md.MailText );
		}

		public void SetMailText( string text )
		{
			TbxMailText.Text = text;
			// Makes room for the body. For example, a height of 400 becomes 600, and a splitter at
			// 600 is capped to 140.
			if ( Height < 600 ) Height = 600;
			if ( SplitDlgMail.SplitPosition > 140 ) SplitDlgMail.SplitPosition = 140;
			return;
		}

		/// <summary>
		/// メールリストのアイテム削除（処理スレッドから呼ばれる）
		/// </summary>
		public void DelMailListItem( ListViewItem lvi )
		{
			LvwMailList.DeleteItem( lvi );
		}
		#endregion

		/// <summary>
		/// ウィンドウサイズ変更時
		/// </summary>
		private void DlgMailChk_Resize( object sender, EventArgs e )
		{
			// Until a body is shown by double-click, resizing keeps the splitter at full height so
			// the text pane stays hidden.
			if ( !_ShowMailText ) SplitDlgMail.SplitPosition = Height;
			return;
		}

		/// <summary>
		/// アクティベート
		/// </summary>
		private void DlgMailChk_Activated(object sender, EventArgs e)
		{
			// メニュー系を閉じる
			CForm.CloseAllMenu( false, false, false );
			return;
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The add order sets docking: controls added later dock first. This stacks the toolbar,
		/// list and splitter from the top, puts the status bar at the bottom and lets the text box
		/// fill the rest.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			TbxMailText = new TextBox();
			SspStat = new StatusStrip();
			TssLblMsg = new ToolStripStatusLabel();
			TspCtrl = new ToolStrip();
			BtnClose = new ToolStripButton();
			BtnMailSoft = new ToolStripButton();
			BtnAllchk = new ToolStripButton();
			BtnAllunchk = new ToolStripButton();
			BtnDelMail = new ToolStripButton();
			ChkAutoClose = new CheckBox();
			SplitDlgMail = new Splitter();
			LvwMailImglist = new ImageList( components );
			LvwMailList = new ListViewEx();
			ColAcc = new ColumnHeader();
			ColSub = new ColumnHeader();
			ColSend = new ColumnHeader();
			ColRcv = new ColumnHeader();
			ColSize = new ColumnHeader();
			SspStat.SuspendLayout();
			TspCtrl.SuspendLayout();
			SuspendLayout();
			//
			// TbxMailText
			//
			TbxMailText.BorderStyle = BorderStyle.None;
			TbxMailText.Dock = DockStyle.Fill;
			TbxMailText.Location = new Point( 0, 224 );
			TbxMailText.Multiline = true;
			TbxMailText.Name = "TbxMailText";
			TbxMailText.ReadOnly = true;
			TbxMailText.ScrollBars = ScrollBars.Both;
			TbxMailText.Size = new Size( 654, 115 );
			TbxMailText.TabIndex = 6;
			//
			// SspStat
			//
			SspStat.Items.AddRange( new ToolStripItem[] { TssLblMsg } );
			SspStat.Location = new Point( 0, 339 );
			SspStat.Name = "SspStat";
			SspStat.Size = new Size( 654, 22 );
			SspStat.TabIndex = 3;
			//
			// TssLblMsg
			//
			TssLblMsg.Name = "TssLblMsg";
			TssLblMsg.Size = new Size( 0, 17 );
			//
			// TspCtrl
			//
			TspCtrl.Items.AddRange( new ToolStripItem[] { BtnClose, BtnMailSoft, BtnAllchk, BtnAllunchk, BtnDelMail } );
			TspCtrl.Location = new Point( 0, 0 );
			TspCtrl.Name = "TspCtrl";
			TspCtrl.Size = new Size( 654, 25 );
			TspCtrl.TabIndex = 0;
			TspCtrl.Text = "toolStrip1";
			//
			// BtnClose
			//
			BtnClose.ImageTransparentColor = Color.Magenta;
			BtnClose.Name = "BtnClose";
			BtnClose.Size = new Size( 57, 22 );
			BtnClose.Text = "閉じる";
			BtnClose.Click += new EventHandler( BtnClose_Click );
			//
			// BtnMailSoft
			//
			BtnMailSoft.ImageTransparentColor = Color.Magenta;
			BtnMailSoft.Name = "BtnMailSoft";
			BtnMailSoft.Size = new Size( 83, 22 );
			BtnMailSoft.Text = "メーラー起動";
			BtnMailSoft.Click += new EventHandler( BtnMailSoft_Click );
			//
			// BtnAllchk
			//
			BtnAllchk.ImageTransparentColor = Color.Magenta;
			BtnAllchk.Name = "BtnAllchk";
			BtnAllchk.Size = new Size( 72, 22 );
			BtnAllchk.Text = "全チェック";
			BtnAllchk.Click += new EventHandler( BtnAllChk_Click );
			//
			// BtnAllunchk
			//
			BtnAllunchk.ImageTransparentColor = Color.Magenta;
			BtnAllunchk.Name = "BtnAllunchk";
			BtnAllunchk.Size = new Size( 63, 22 );
			BtnAllunchk.Text = "全解除";
			BtnAllunchk.Click += new EventHandler( BtnAllUnchk_Click );
			//
			// BtnDelMail
			//
			BtnDelMail.ImageTransparentColor = Color.Magenta;
			BtnDelMail.Name = "BtnDelMail";
			BtnDelMail.Size = new Size( 77, 22 );
			BtnDelMail.Text = "メール削除";
			BtnDelMail.Click += new EventHandler( BtnMailDel_Click );
			//
			// ChkAutoClose
			//
			ChkAutoClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			ChkAutoClose.BackColor = Color.Transparent;
			ChkAutoClose.Font = new Font( "Yu Gothic UI", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128 );
			ChkAutoClose.Location = new Point( 460, 3 );
			ChkAutoClose.Name = "ChkAutoClose";
			ChkAutoClose.Size = new Size( 190, 20 );
			ChkAutoClose.TabIndex = 1;
			ChkAutoClose.Text = "メール 0 件の場合、自動で閉じる";
			ChkAutoClose.UseVisualStyleBackColor = false;
			//
			// SplitDlgMail
			//
			SplitDlgMail.Dock = DockStyle.Top;
			SplitDlgMail.Location = new Point( 0, 219 );
			SplitDlgMail.MinExtra = 0;
			SplitDlgMail.MinSize = 80;
			SplitDlgMail.Name = "SplitDlgMail";
			SplitDlgMail.Size = new Size( 654, 5 );
			SplitDlgMail.TabIndex = 8;
			SplitDlgMail.TabStop = false;
			//
			// LvwMailImglist
			//
			LvwMailImglist.ColorDepth = ColorDepth.Depth24Bit;
			LvwMailImglist.ImageSize = new Size( 16, 16 );
			LvwMailImglist.TransparentColor = Color.Transparent;
			//
			// LvwMailList
			//
			LvwMailList.CheckBoxes = true;
			LvwMailList.Columns.AddRange( new ColumnHeader[] { ColAcc, ColSub, ColSend, ColRcv, ColSize } );
			LvwMailList.Dock = DockStyle.Top;
			LvwMailList.FullRowSelect = true;
			LvwMailList.HideSelection = false;
			LvwMailList.Location = new Point( 0, 25 );
			LvwMailList.MultiSelect = false;
			LvwMailList.Name = "LvwMailList";
			LvwMailList.Size = new Size( 654, 194 );
			LvwMailList.SmallImageList = LvwMailImglist;
			LvwMailList.TabIndex = 2;
			LvwMailList.UseCompatibleStateImageBehavior = false;
			LvwMailList.View = View.Details;
			LvwMailList.ItemCheck += new ItemCheckEventHandler( LvwMailList_ItemCheck );
			LvwMailList.ItemChecked += new ItemCheckedEventHandler( LvwMailList_ItemChecked );
			LvwMailList.DoubleClick += new EventHandler( LvwMailList_DoubleClick );
			LvwMailList.MouseDown += new MouseEventHandler( LvwMailList_MouseDown );
			LvwMailList.MouseUp += new MouseEventHandler( LvwMailList_MouseUp );
			//
			// ColAcc
			//
			ColAcc.Text = "アカウント";
			ColAcc.Width = 140;
			//
			// ColSub
			//
			ColSub.Text = "件名";
			ColSub.Width = 200;
			//
			// ColSend
			//
			ColSend.Text = "送信者";
			ColSend.Width = 100;
			//
			// ColRcv
			//
			ColRcv.Text = "受信日時";
			ColRcv.Width = 100;
			//
			// ColSize
			//
			ColSize.Text = "サイズ";
			ColSize.TextAlign = HorizontalAlignment.Right;
			ColSize.Width = 80;
			//
			// DlgMailChk
			//
			AutoScaleDimensions = new SizeF( 96F, 96F );
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size( 654, 361 );
			Controls.Add( TbxMailText );
			Controls.Add( SspStat );
			Controls.Add( ChkAutoClose );
			Controls.Add( SplitDlgMail );
			Controls.Add( LvwMailList );
			Controls.Add( TspCtrl );
			Font = new Font( "Yu Gothic UI", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128 );
			Name = "DlgMailChk";
			StartPosition = FormStartPosition.Manual;
			Text = "メールチェッカー";
			Activated += new EventHandler( DlgMailChk_Activated );
			FormClosing += new FormClosingEventHandler( DlgMailChk_FormClosing );
			Resize += new EventHandler( DlgMailChk_Resize );
			SspStat.ResumeLayout( false );
			SspStat.PerformLayout();
			TspCtrl.ResumeLayout( false );
			TspCtrl.PerformLayout();
			ResumeLayout( false );
			PerformLayout();
		}
		#endregion
	}
}
