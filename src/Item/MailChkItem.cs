/*
 * Checks mailboxes over POP3 (plain or SSL) and IMAP for a launcher button, then shows the result
 * in a dialog, in a tooltip and in the button icon. MailChk or AutoMailChk sets _IsChkMode and
 * starts a BackgroundWorker. Its DoWork walks CEnv.MailAccList and hands each checked account to
 * one protocol routine. Each routine reports sent commands, header rows, processed list items and
 * download progress back to the UI thread through ReportProgress. Headers become MailDat objects
 * through AnalyzeTop and the MIME helpers, and bodies are decoded by MailTextDecode.
 * RunWorkerCompleted resets the mode to None, stops the icon animation and may start a follow-up
 * list check or a new-mail alert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace CLaunch2.Item
{
	/// <summary>
	/// メールチェック
	/// </summary>
	public class MailChkItem : FuncItem
	{
		/// <summary>
		/// メールアカウント
		/// </summary>
		public class MailAcc
		{
			/// <summary>
			/// Chk decides whether DoWork and the tooltip include this account. Prt equal to 1
			/// sends the account down the IMAP path; any other value uses POP3, over SslStream when
			/// Ssl is true.
			/// </summary>
			public bool Chk = true;
			public int Prt = 0;
			public string Srv = "";
			public string Acc = "";
			public string Pwd = "";
			/// <summary>
			/// Port is passed unchanged to TcpClient.Connect, so an SSL or IMAP account only works
			/// once its port has been set to something other than the default 110.
			/// </summary>
			public int Port = 110;
			public bool Apop = false;
			public bool Ssl = false;
			/// <summary>
			/// RcvCnt is set to 0 when a count or list check begins and to the server's message
			/// count after a clean session. It becomes -1 when any exception reaches the protocol
			/// routine's catch block, and TipString shows -1 as an error line.
			/// </summary>
			public int RcvCnt = 0;

			/// <summary>
			/// コピーを作る
			/// </summary>
			/// <returns></returns>
			public MailAcc Clone () {
				// Every field is a value type or a string, so the copy can be edited without
				// touching the source account.
				return new MailAcc {
					Chk = Chk,
					Prt = Prt,
					Srv = Srv,
					Acc = Acc,
					Pwd = Pwd,
					Port = Port,
					Apop = Apop,
					Ssl = Ssl,
					RcvCnt = RcvCnt
				};
			}
		}

		/// <summary>
		/// メールデータ
		/// </summary>
		public class MailDat
		{
			/// <summary>
			/// GetTargetList compares Ma by reference, so it has to be the same MailAcc instance
			/// that is held in CEnv.MailAccList.
			/// </summary>
			public MailAcc Ma;
			public string Acc {
				get {
					if (Ma == null) {
						return "";
					}
					return Ma.Acc; 
				}
			}
			/// <summary>
			/// Size is parsed from the LIST reply or from the IMAP RFC822.SIZE value. It is the
			/// denominator of the download percentage while a body is being fetched.
			/// </summary>
			public int Size = 0;
			/// <summary>
			/// MailId is the server-side message number that RETR, DELE, FETCH and STORE use. POP3
			/// takes it from the descending loop index, and IMAP takes it from the position in the
			/// split FETCH reply.
			/// </summary>
			public int MailId = 0;
			private string _HeadText = "";
			public string HeadText {
				get { return _HeadText; }
				// Each assignment recounts HeadRowCnt as the number of non-empty CRLF-separated
				// lines. For example, "+OK\r\nA: 1\r\nB: 2\r\n.\r\n" gives 4. MailTextDecode later
				// skips that many lines, less one, of a POP3 RETR reply.
				set {
					_HeadText = value;
					if (HeadText == null || HeadText.Length == 0) {
						HeadRowCnt = 0;
					}
					string[] arrHeadText = HeadText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
					HeadRowCnt = arrHeadText.Length;
				}
			}
			public int HeadRowCnt = 0;
			public string Priority = "";
			public string ContentType = "";
			public string Subject = "";
			public string From = "";
			public string Date = "";
			/// <summary>
			/// ImgIdx is -1 for plain mail, 1 for X-Priority 1 or 2, 2 for multipart, and 3 for
			/// both. AnalyzeTop derives it.
			/// </summary>
			public int ImgIdx = -1;
			/// <summary>
			/// An empty Boundary makes MailTextDecode treat the body as single-part.
			/// </summary>
			public string Boundary = "";
			public string MailText = "";

			public MailDat () { }

			public MailDat (MailAcc ma) {
				Ma = ma;
			}
		}

		/// <summary>
		/// 動作モード
		/// </summary>
		public enum ChkMode
		{
			/// <summary>
			/// None means idle. RcvCnt only counts messages, RcvList also fetches every header, and
			/// RcvData and Delete act on the list items the dialog passes in.
			/// </summary>
			None,
			RcvCnt,
			RcvList,
			RcvData,
			Delete
		}

		//--------------------------------------------------
		//変数
		private DlgMailChk _MailChkWnd;
		/// <summary>
		/// The worker is created once and reused. IsBusy is the second guard against overlapping
		/// runs.
		/// </summary>
		private BackgroundWorker _BgwMailChk;
		/// <summary>
		/// This mode is written on the UI thread before RunWorkerAsync and read by the worker, and
		/// RunWorkerCompleted sets it back to None. While it is not None, new MailChk calls are
		/// ignored and the button icon animates.
		/// </summary>
		private ChkMode _IsChkMode = ChkMode.None;
		/// <summary>
		/// This is the animation frame, cycling 0 to 3, that DrawBtnIcon uses to offset the overlay
		/// icon.
		/// </summary>
		private int _MailChkTime = 0;
		/// <summary>
		/// This WinForms timer ticks on the UI thread every 100 ms, and only while a check runs.
		/// </summary>
		private System.Windows.Forms.Timer _TmInval;
		public ChkMode IsChkMode { get { return _IsChkMode; } }

		public bool IsMailChkWndVisible {
			get {
				if (_MailChkWnd == null || (_MailChkWnd != null && _MailChkWnd.IsDisposed)) {
					return false;
				}
				return _MailChkWnd.Visible;
			}
		}

		/// <summary>
		/// This is the time the last count or list check finished. AutoMailChk measures its
		/// interval from it, and TipString prints it.
		/// </summary>
		private DateTime _RcvDtm = DateTime.Now;
		/// <summary>
		/// A value of -1 means no count or list check has completed yet. _PrevRcvMailCnt keeps the
		/// total from before the latest check so that RunWorkerCompleted can detect growth.
		/// </summary>
		private int _PrevRcvMailCnt = -1;
		private int _RcvMailCnt = -1;
		/// <summary>
		/// The tag, including its trailing space, is placed before every IMAP command.
		/// SendAndReceiveIMAP stops reading once "\r\n" plus this tag appears, and IMAP_CSET is the
		/// encoding used for the IMAP bytes in both directions.
		/// </summary>
		private string IMAP_TAGN = "CLAUNCH2 ";
		private string IMAP_CSET = "UTF-8";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="cf">アイテムの親</param>
		public MailChkItem(CLaunchForm cf)
		{
			CForm = cf;
			Type = 105;
			Btn = true;					//このアイテムをボタン化する場合は true
			Name = "メールチェック (&C)";	//名前
			// _RcvDtm starts MailChkMin minutes in the future. AutoMailChk waits for _RcvDtm plus
			// MailChkMin, so the first automatic check comes about two intervals after
			// construction; with 5 minutes that is roughly 10 minutes.
			_RcvDtm = DateTime.Now.AddMinutes(CEnv.MailChkMin);
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~MailChkItem() {
			// Disposes the animation timer if one was ever created.
			if (_TmInval != null) {
				_TmInval.Dispose();
				_TmInval = null;
			}
		}

		/// <summary>
		/// ボタンクリック
		/// </summary>
		/// <param name="mb">クリックボタン</param>
		/// <param name="pt">クリック位置</param>
		/// <returns>成功したら true</returns>
		public override bool BtnExec(MouseButtons mb, Point pt)
		{
			// A left click opens the function menu from GetMenuItemList below the button, and a
			// right click opens the launcher's context menu for this item. The middle and other
			// buttons return false.
			switch (mb) {
				case MouseButtons.Left:
					OpenFuncMenu(MenuOpenPoint, CForm.RectangleToScreen(BtnRect), GetMenuItemList(), CLaunchMenu.MenuType.Normal);
					return true;
				case MouseButtons.Right:
					CForm.OpenRMenu(pt, Rectangle.Empty, this);
					return true;
				case MouseButtons.Middle:
				default:
					break;
			}
			return false;
		}

		/// <summary>
		/// メニュー項目クリック
		/// </summary>
		/// <param name="mb">クリックボタン</param>
		/// <param name="pt">クリック位置</param>
		/// <returns>成功したら true</returns>
		public override bool MenuExec(MouseButtons mb, Point pt)
		{
			// Choosing the menu entry with the left button runs a full list check, which opens the
			// dialog.
			switch (mb) {
				case MouseButtons.Left:
					MailChk(ChkMode.RcvList);
					return true;
				case MouseButtons.Right:
				case MouseButtons.Middle:
				default:
					break;
			}
			return false;
		}

		/// <summary>
		/// メニューリスト生成
		/// </summary>
		/// <returns>メニューリスト</returns>
		public override List<BaseItem> GetMenuItemList()
		{
			List<BaseItem> menulist = new List<BaseItem>();
			menulist.Add(new FuncItem(CForm, 361, "メールチェック (&C)"));
			// The separator and mailer entries are added only when a mail program path is
			// configured.
			if (CEnv.MailSoft != null && CEnv.MailSoft.Length > 0) {
				menulist.Add(new FuncItem(CForm, 10, "───（区切り）───"));
				menulist.Add(new FuncItem(CForm, 362, "メーラー起動 (&M)", CEnv.MailSoft));
			}
			return menulist;
		}

		/// <summary>
		/// メールアイコン取得
		/// </summary>
		/// <param name="iconsize"></param>
		/// <returns></returns>
		private Bitmap GetMailIcon (int iconsize)
		{
			// Before the first check _RcvMailCnt is -1, which shows the same empty-mailbox icon as
			// 0. Three or more messages share one icon.
			if (_RcvMailCnt <= 0) {
				return Util.ICON_MAIL0.ToBitmap();
			}else if (_RcvMailCnt == 1) {
				return Util.ICON_MAIL.ToBitmap();
			}else if (_RcvMailCnt == 2) {
				return Util.ICON_MAIL2.ToBitmap();
			}else { //_RcvMailCnt >= 3
				return Util.ICON_MAIL3.ToBitmap();
			}
		}
		/// <summary>
		/// 定期的に処理
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">ＥｖｅｎｔＡｒｇｓ</param>
		private void TmInval_Tick(object sender, EventArgs e)
		{
			// Steps the frame 0, 1, 2, 3, 0 on each tick and requests a repaint, so at 100 ms a
			// full wobble takes 400 ms.
			_MailChkTime++;
			if (_MailChkTime > 3) {
				_MailChkTime = 0;
			}
			CForm.InvalidateRect(this);
		}

		/// <summary>
		/// ボタンアイコン描画
		/// </summary>
		/// <param name="g">描画対象のグラフィック</param>
		/// <param name="brush_text">文字色</param>
		/// <param name="mstat">マウスオーバーしているか</param>
		/// <param name="x">アイコン描画位置左上X座標</param>
		/// <param name="y">アイコン描画位置左上Y座標</param>
		/// <param name="w">アイコン描画位置幅</param>
		/// <param name="h">アイコン描画位置高さ</param>
		protected override void DrawBtnIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
		{
			// While a check runs, an overlay image is drawn over the empty-mailbox icon. It is
			// shifted 3 px left, 2 px up, 3 px right and 2 px down on frames 0 to 3 respectively.
			if (IsChkMode != ChkMode.None) {
				g.DrawImage(Util.ICON_MAIL0.ToBitmap(), new Rectangle(x, y, w, h));
				Bitmap wbmp = Util.GetIcon("shell32.dll|22", Util.ToDpiInt(CEnv.BtnIconSize)); ;
				switch (_MailChkTime) {
					case 0:
						g.DrawImage(wbmp, new Rectangle(x - 3, y, w, h));
						break;
					case 1:
						g.DrawImage(wbmp, new Rectangle(x, y - 2, w, h));
						break;
					case 2:
						g.DrawImage(wbmp, new Rectangle(x + 3, y, w, h));
						break;
					case 3:
						g.DrawImage(wbmp, new Rectangle(x, y + 2, w, h));
						break;
				}
			}else {
				// When idle, the icon reflects the last total through GetMailIcon.
				Bitmap msb = GetMailIcon(Util.ToDpiInt(CEnv.BtnIconSize));
				if (msb == null) {
					return;
				}
				g.DrawImage(msb, new Rectangle(x, y, w, h));
			}
		}

		/// <summary>
		/// メニュー項目アイコン描画
		/// </summary>
		/// <param name="g">描画対象のグラフィック</param>
		/// <param name="brush_text">文字色</param>
		/// <param name="mstat">マウスオーバーしているか</param>
		/// <param name="x">アイコン描画位置左上X座標</param>
		/// <param name="y">アイコン描画位置左上Y座標</param>
		/// <param name="w">アイコン描画位置幅</param>
		/// <param name="h">アイコン描画位置高さ</param>
		protected override void DrawMenuIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
		{
			// The bitmap is disposed after drawing because ToBitmap creates a new one on each
			// call.
			using (Bitmap bmp = Util.ICON_MAIL.ToBitmap()) {
				g.DrawImage(bmp, new Rectangle(x, y, w, h));
			}
		}

		/// <summary>
		/// ツール簡易説明文字列
		/// </summary>
		/// <returns>ツール簡易説明文字列</returns>
		public override string TipString()
		{
			return TipString(Util.TipStat.Both);
		}

		/// <summary>
		/// ツール簡易説明文字列
		/// </summary>
		/// <returns>ツール簡易説明文字列</returns>
		public override string TipString(Util.TipStat ts)
		{
			// Path and Both produce the full text with per-account lines; Name, Title and any
			// other value produce an empty tip.
			switch (ts) {
				case Util.TipStat.Path:
				case Util.TipStat.Both:
					return TipString(true);
				case Util.TipStat.Name:
				case Util.TipStat.Title:
				default:
					break;
			}
			return "";
		}

		/// <summary>
		/// ツール簡易説明文字列
		/// </summary>
		/// <param name="fullText">true のときはメールの件数も含める</param>
		/// <returns>ツール簡易説明文字列</returns>
		public string TipString(bool fullText)
		{
			// Shows a fixed label until the first count or list check has completed.
			if (_RcvMailCnt == -1) {
				return "メールチェッカー";
			}
			StringBuilder sb = new StringBuilder();
			// The text starts with the finish time of the last check in the form [HH:mm].
			sb.Append(_RcvDtm.ToString("[HH:mm] "));
			if (_RcvMailCnt > 0) {
				sb.Append(_RcvMailCnt.ToString());
				sb.Append(" 件のメールが届いています");
			} else {
				sb.Append("メールは届いていません");
			}
			// Per-account lines appear only when fullText is true and more than one account is
			// configured. Every account with Chk set adds a line with its count, or an error
			// marker when RcvCnt is -1. Accounts with 2 and -1 give one count line and one error
			// line.
			if (fullText && CEnv.MailAccList != null && CEnv.MailAccList.Count > 1) {
				foreach (MailAcc ma in CEnv.MailAccList) {
					if (ma.Chk) {
						sb.Append("\r\n");
						if (ma.RcvCnt == -1) {
							sb.Append(" エラー ");
						}else {
							sb.Append(ma.RcvCnt.ToString() + " 件 ");
						}
						sb.Append(ma.Acc);
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// 定期的にメールチェック
		/// </summary>
		public void AutoMailChk () {
			// Starts a count-only check, which opens no dialog, once MailChkMin minutes have
			// passed since _RcvDtm. A MailChkMin of 0 or less disables automatic checks.
			if (CEnv.MailChkMin > 0 && _RcvDtm.AddMinutes(CEnv.MailChkMin) < DateTime.Now) {
				MailChk(ChkMode.RcvCnt);
			}
		}

		/// <summary>
		/// メールチェック
		/// </summary>
		public void MailChk (ChkMode chkmode) {
			// Only one check runs at a time; a request that arrives during a run is dropped rather
			// than queued.
			if (IsChkMode != ChkMode.None) {
				return;
			}
			// Every mode except RcvCnt needs the dialog, because progress rows and status text go
			// there. An existing visible window is re-initialised instead of being recreated.
			if (chkmode != ChkMode.RcvCnt) {
				if (!IsMailChkWndVisible) {
					_MailChkWnd = new DlgMailChk(CForm, this);
					// Clearing the field on close makes the next call build a fresh dialog instead
					// of touching a disposed one.
					_MailChkWnd.FormClosing += new FormClosingEventHandler(_MailChkWnd_FormClosing);
					_MailChkWnd.Init();
					_MailChkWnd.Show();
				}else {
					_MailChkWnd.Init();
					_MailChkWnd.Visible = true;
				}
				Util.SetFormActive(_MailChkWnd);
			}
			// RcvCnt and RcvList do not use target items, so no list is passed.
			BgwMailChkStart(chkmode, null);
		}

		/// <summary>
		/// メールチェック
		/// </summary>
		public void MailChk(ChkMode chkmode, List<ListViewItem> lviList)
		{
			// This overload serves RcvData and Delete for items chosen in the dialog. A null or
			// empty selection returns without contacting any server.
			if (IsChkMode != ChkMode.None) {
				return;
			}
			if (lviList == null || lviList.Count == 0) {
				return;
			}
			BgwMailChkStart(chkmode, lviList);
		}

		//--------------------------------------------------
		//ここから下はメールチェック関連
		//--------------------------------------------------

		#region メールチェック関連

		/// <summary>
		/// メールチェック用ウィンドウの閉じる前に処理
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">ＦｏｒｍＣｌｏｓｉｎｇＥｖｅｎｔＡｒｇｓ</param>
		private void _MailChkWnd_FormClosing(object sender, FormClosingEventArgs e)
		{
			// After the reference is dropped, IsMailChkWndVisible reports false, so later progress
			// reports and the completion message skip the window.
			_MailChkWnd = null;
		}

		/// <summary>
		/// メールチェックスレッドスタート
		/// </summary>
		/// <param name="chkmode">動作モード</param>
		/// <param name="lviList">対象対象のリストビューアイテムリスト</param>
		private void BgwMailChkStart (ChkMode chkmode, List<ListViewItem> lviList) {
			if (_BgwMailChk != null && _BgwMailChk.IsBusy) {
				return;
			}
			// The mode has to be stored before RunWorkerAsync, because DoWork reads _IsChkMode
			// rather than receiving it as an argument.
			_IsChkMode = chkmode;
			if (IsMailChkWndVisible) {
				// The delete button stays disabled for the whole run and is re-enabled in
				// RunWorkerCompleted.
				_MailChkWnd.DelBtnEnable = false;
			}
			_MailChkTime = 0;
			// The timer is built once and restarted for each run; RunWorkerCompleted stops it.
			if (_TmInval == null) {
				_TmInval = new System.Windows.Forms.Timer();
				_TmInval.Interval = 100;
				_TmInval.Tick += new EventHandler(TmInval_Tick);
			}
			if (_TmInval != null && !_TmInval.Enabled) {
				_TmInval.Start();
			}

			// Handlers are attached only when the worker is created, so repeated runs do not fire
			// each handler more than once.
			if (_BgwMailChk == null) {
				_BgwMailChk = new BackgroundWorker();
				_BgwMailChk.WorkerReportsProgress = true;
				_BgwMailChk.DoWork += new DoWorkEventHandler(BgwMailChk_DoWork);
				_BgwMailChk.ProgressChanged += new ProgressChangedEventHandler(BgwMailChk_ProgressChanged);
				_BgwMailChk.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BgwMailChk_RunWorkerCompleted);
			}
			// The target list reaches DoWork as e.Argument.
			_BgwMailChk.RunWorkerAsync(lviList);
		}

		/// <summary>
		/// メールチェック
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">ＤｏＷｏｒｋＥｖｅｎｔＡｒｇｓ</param>
		private void BgwMailChk_DoWork(object sender, DoWorkEventArgs e)
		{
			// This runs on a pool thread. rcvcnt adds up the counts that each contacted account
			// returns.
			int rcvcnt = 0;
			List<ListViewItem> tgtList = null;
			foreach (MailAcc ma in CEnv.MailAccList) {
				if (ma.Chk) {
					// Count and list checks clear RcvCnt before connecting. Delete and RcvData
					// keep only this account's items and skip accounts with none, so those
					// accounts are not contacted and keep their old RcvCnt.
					if (_IsChkMode == ChkMode.RcvCnt || _IsChkMode == ChkMode.RcvList) {
						ma.RcvCnt = 0;
					} else if (_IsChkMode == ChkMode.Delete || _IsChkMode == ChkMode.RcvData) {
						tgtList = GetTargetList(ma, e.Argument as List<ListViewItem>);
						if(tgtList == null || tgtList.Count == 0) {
							continue;
						}
					}
					// Prt takes precedence over Ssl. MailChkAccIMAP opens a TLS connection
					// whatever the Ssl flag says.
					if (ma.Prt == 1) {
						rcvcnt += MailChkAccIMAP(_IsChkMode, ma, tgtList);
					}else if (ma.Ssl) {
						rcvcnt += MailChkAccSSL(_IsChkMode, ma, tgtList);
					}else {
						rcvcnt += MailChkAcc(_IsChkMode, ma, tgtList);
					}
				}
			}
			// Only count and list checks change the shared totals, and the previous total is kept
			// for the new-mail test. The worker writes these fields, and RunWorkerCompleted reads
			// them after the worker has finished.
			if (_IsChkMode == ChkMode.RcvCnt || _IsChkMode == ChkMode.RcvList) {
				_PrevRcvMailCnt = _RcvMailCnt;
				_RcvMailCnt = rcvcnt;
				_RcvDtm = DateTime.Now;
			}
		}

		/// <summary>
		/// メール受信してる
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">ＰｒｏｇｒｅｓｓＣｈａｎｇｅｄＥｖｅｎｔＡｒｇｓ</param>
		private void BgwMailChk_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// This runs on the UI thread and dispatches on the type of UserState. A MailDat adds a
			// row, and a ListViewItem either shows its fetched text (RcvData) or is removed
			// (Delete). A string becomes the status line with a mode-specific prefix.
			if (!IsMailChkWndVisible) {
				return;
			}
			if (e.UserState == null) {
				return;
			}
			if (e.UserState is MailDat) {
				_MailChkWnd.AddLvwMailList((MailDat)e.UserState);
			} else if(e.UserState is ListViewItem) {
				if (IsChkMode == ChkMode.RcvData) {
					_MailChkWnd.SetMailText((ListViewItem)e.UserState);
				} else {
					_MailChkWnd.DelMailListItem((ListViewItem)e.UserState);
				}
			}else if (e.UserState is string) {
				switch (_IsChkMode) {
					case ChkMode.RcvCnt:
					case ChkMode.RcvList:
						_MailChkWnd.SetTssLblMsg("[メールチェック中...] " + ((string)e.UserState));
						break;
					case ChkMode.Delete:
						_MailChkWnd.SetTssLblMsg("[メール削除中...] " + ((string)e.UserState));
						break;
					case ChkMode.RcvData:
						_MailChkWnd.SetTssLblMsg("[メール本文取得中...] " + ((string)e.UserState));
						break;
				}
			}
		}

		/// <summary>
		/// メール処理終了した
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">ＲｕｎＷｏｒｋｅｒＣｏｍｐｌｅｔｅｄＥｖｅｎｔＡｒｇｓ</param>
		private void BgwMailChk_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			bool isdele = false;
			bool ismailwiter = false;
			if (IsMailChkWndVisible) {
				switch (_IsChkMode) {
					case ChkMode.RcvCnt:
					case ChkMode.RcvList:	//メールを受信した
						// TipString(false) leaves out the per-account lines, so the status bar
						// gets a single line.
						_MailChkWnd.SetTssLblMsg("[メールチェック完了] " + TipString(false));
						_MailChkWnd.MailChkEnd(_RcvMailCnt);
						break;
					case ChkMode.Delete:
						_MailChkWnd.SetTssLblMsg("[メール削除完了]");
						isdele = true;
						break;
					case ChkMode.RcvData:
						_MailChkWnd.SetTssLblMsg("[メール本文取得完了]");
						break;
				}
			}
			// Only count-only checks can raise an alert, and only when the total grew. A previous
			// 2 and a new 3 alerts, 3 and 3 does not, and -1 and 1 alerts on the first check.
			if (_IsChkMode == ChkMode.RcvCnt && _RcvMailCnt > 0 && _RcvMailCnt > _PrevRcvMailCnt) {
				ismailwiter = true;
			}
			// The mode is reset before the follow-up calls below; otherwise the guard in MailChk
			// would reject them.
			_IsChkMode = ChkMode.None;
			if (IsMailChkWndVisible) {
				_MailChkWnd.DelBtnEnable = true;
			}
			if (_TmInval != null && _TmInval.Enabled) {
				_TmInval.Stop();
			}
			CForm.InvalidateRect(this);
			// After a delete, the list is fetched again so the dialog matches what remains on the
			// server.
			if (isdele) {
				MailChk(ChkMode.RcvList);
			} else if (ismailwiter) {
				// Case 0 does nothing and case 1 shows the alert box. Case 4 calls WmpPlay with
				// MailAlertPath and then shows the box. Case 2 starts MailAlertPath as a process
				// and case 3 only calls WmpPlay. Case 5 opens the list dialog, and case 6 shows a
				// tip window for 5000 ms.
				switch (CEnv.MailAlertType) {
					case 0:
						break;
					case 1:
					case 4:
						//音を出して
						if (CEnv.MailAlertType == 4) {
							Util.WmpPlay(CEnv.MailAlertPath);
						}
						MsgBox.ShowMailAlert(CForm, TipString(), "新着メール");
						break;
					case 2:
						Util.ProcessStart(CEnv.MailAlertPath, "");
						break;
					case 3:
						Util.WmpPlay(CEnv.MailAlertPath);
						break;
					case 5:
						MailChk(ChkMode.RcvList);
						break;
					case 6:
						TipWnd.ShowTipWnd(TipString(), 5000, Util.ICON_MAIL.ToBitmap());
						break;
				}
			}
		}

		/// <summary>
		/// アカウントに該当するメールのリストビューアイテムリストを返す
		/// </summary>
		/// <param name="lviList"></param>
		/// <returns></returns>
		private List<ListViewItem> GetTargetList(MailAcc ma, List<ListViewItem> lviList) {
			// Returns null for a null or empty input. Otherwise it returns a possibly empty list
			// of the items whose Tag is a MailDat owned by this exact account instance; items with
			// other tags are skipped.
			if (lviList == null || lviList.Count == 0) {
				return null;
			}
			List<ListViewItem> tgtList = new List<ListViewItem>();
			MailDat md;
			foreach (ListViewItem lvi in lviList) {
				md = lvi.Tag as MailDat;
				if (md != null && md.Ma == ma) {
					tgtList.Add(lvi);
				}
			}
			return tgtList;
		}

		/// <summary>
		/// モードに応じてメールチェック
		/// </summary>
		/// <param name="chkmode">動作モード</param>
		/// <param name="ma">メールアカウント</param>
		/// <param name="tgtList">対象のリストビューアイテムリスト</param>
		/// <returns>新着件数</returns>
		private int MailChkAcc(ChkMode chkmode, MailAcc ma, List<ListViewItem> tgtList)
		{
			// Runs one plain POP3 session: greeting, login, STAT, then the mode-specific commands
			// and QUIT. It returns the STAT count.
			if (ma == null) {
				return 0;
			}
			int mailcnt = 0;
			try {
				using (TcpClient tc = new TcpClient()) {
					// The 5-second timeouts make a stalled server throw into the catch below,
					// which marks the account with -1.
					tc.ReceiveTimeout = 5000;
					tc.SendTimeout = 5000;
					tc.Connect(ma.Srv, ma.Port);
					NetworkStream ns = tc.GetStream();
					string str = "";
					// The greeting has to be consumed first, because it carries the APOP
					// timestamp.
					str = Receive(ns, false, ma);
					if (ma.Apop) {
						// A greeting such as "+OK ready <1.2@h>" yields "<1.2@h>". The digest is
						// the MD5 hex of that text followed by ma.Pwd.
						string timestamp = GetAPopTimeStamp(str);
						string digest = GetMD5String(timestamp + ma.Pwd);
						Send(ns, string.Format("APOP {0} {1}\r\n", ma.Acc, digest), ma);
						str = Receive(ns, false, ma);
					} else {
						Send(ns, "USER " + ma.Acc + "\r\n", ma);
						str = Receive(ns, false, ma);
						Send(ns, "PASS " + ma.Pwd + "\r\n", ma);
						str = Receive(ns, false, ma);
					}
					// The replies to USER, PASS and APOP are not inspected. A rejected login
					// surfaces here, because STAT then answers -ERR and throws.
					Send(ns, "STAT\r\n", ma);
					str = Receive(ns, false, ma);
					if (str.StartsWith("-ERR")) {
						throw new Exception(str.TrimEnd('\r', '\n'));
					}
					// A reply of "+OK 3 1200" splits into "+OK", "3" and "1200", so index 1 gives
					// 3 messages.
					mailcnt = Util.ToInt(str.Split(' ')[1]);

					MailDat md = null;
					if (chkmode == ChkMode.RcvList) {
						// Counting down from the highest message number adds rows newest-numbered
						// first. For each message, LIST gives the size and TOP n 0 returns only
						// the header block.
						for (int idx = mailcnt; idx > 0; idx--) {
							Send(ns, "LIST " + idx.ToString() + "\r\n", ma);
							str = Receive(ns, false, ma);
							string msb = AnalyzeList(ma, str);
							Send(ns, "TOP " + idx.ToString() + " 0\r\n", ma);
							str = Receive(ns, true, ma);
							md = AnalyzeTop(ma, str, msb);
							if (md != null) {
								// HeadText keeps the raw TOP reply, including the status line and
								// the closing ".". Its derived HeadRowCnt is what MailTextDecode
								// uses to skip the header part of a later RETR reply.
								md.HeadText = str;
								md.MailId = idx;
								_BgwMailChk.ReportProgress(0, md);
								//TopやListで取得してたものはテキストのエンコードなど必要ない
							}
						}
					} else if (chkmode == ChkMode.RcvData) {
						// Each RETR is read with progress based on md.Size. The decoded text is
						// stored on the MailDat, and the item is reported so the dialog can show
						// it.
						foreach (ListViewItem tgt in tgtList) {
							md = tgt.Tag as MailDat;
							Send(ns, "RETR " + md.MailId.ToString() + "\r\n", ma);
							str = Receive(ns, true, ma, md, "RETR " + md.MailId.ToString());
							md.MailText = MailTextDecode(ma, md, str, md.Boundary);
							_BgwMailChk.ReportProgress(0, tgt);
						}
					} else if (chkmode == ChkMode.Delete) {
						// DELE only marks a message. Under the POP3 standard the server removes
						// marked messages when the session ends with QUIT.
						foreach (ListViewItem tgt in tgtList) {
							md = tgt.Tag as MailDat;
							Send(ns, "DELE " + md.MailId.ToString() + "\r\n", ma);
							_BgwMailChk.ReportProgress(0, tgt);
						}
					}
					Send(ns, "QUIT\r\n", ma);
					str = Receive(ns, false, ma);
					// RcvCnt is updated only after a session that reaches QUIT. Any exception
					// leaves the account at -1 instead.
					ma.RcvCnt = mailcnt;
				}
			}catch (Exception ex) {
				// The return value is whatever mailcnt held at the failure: 0 before STAT,
				// otherwise the STAT count.
				ma.RcvCnt = -1;
				Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, ma.Acc, false);
			}
			return mailcnt;
		}

		/// <summary>
		/// メールアカウントに文字列送信
		/// </summary>
		/// <param name="st">ネットストリーム</param>
		/// <param name="str">送信する文字列</param>
		/// <param name="ma">メールアカウント</param>
		private void Send(NetworkStream st, string str, MailAcc ma) {
			// ASCII encoding turns any non-ASCII character in the command into '?'.
			byte[] buffer = Encoding.ASCII.GetBytes(str);
			st.Write(buffer, 0, buffer.Length);
			// A command containing PASS is not echoed to the progress log.
			if (str.IndexOf("PASS") == -1) {
				_BgwMailChk.ReportProgress(0, ma.Acc + " > " + str.TrimEnd('\r', '\n'));
			}
		}

		/// <summary>
		/// メールアカウントから文字列受信
		/// </summary>
		/// <param name="st">ネットストリーム</param>
		/// <param name="ml">マルチラインかどうか</param>
		/// <param name="ma">メールアカウント</param>
		/// <param name="md">メールデータ</param>
		/// <param name="msg">送った命令</param>
		/// <returns></returns>
		private string Receive(NetworkStream st, bool ml, MailAcc ma, MailDat md = null, string msg = "") {
			// Reads until a complete reply has arrived. A single-line reply ends at CRLF, a
			// multi-line reply ends at CRLF "." CRLF, and a -ERR reply is always treated as
			// single-line. The loop also continues while the socket still has buffered data.
			int rsz;
			int dlsz = 0;
			byte[] buffer = new byte[10 * 1024];
			string res = "";
			MemoryStream mst = new MemoryStream();
			StringBuilder pgsb = new StringBuilder(30);
			float pgper;
			int pgcnt = 0;
			do {
				rsz = st.Read(buffer, 0, buffer.Length);
				// A read of 0 bytes means the server closed the connection. Throwing here stops
				// the session and marks the account as failed.
				if (rsz == 0) {
					throw new Exception("Read Error.");
				}
				mst.Write(buffer, 0, rsz);
				// The whole accumulated buffer is decoded again on each pass, so a multi-byte
				// character split across two reads is whole by the time the end markers are
				// tested.
				res = Encoding.UTF8.GetString(mst.ToArray()); 
				dlsz += rsz;
				// Only every tenth read reports progress, and the 15 ms sleep gives the UI thread
				// time to show it. At 42 percent, 42 / 100 * 20 = 8.4 gives 8 filled cells and 12
				// empty ones, followed by " 42%".
				if (md != null && pgcnt % 10 == 0) {
					pgper = (float)dlsz / md.Size * 100;
					pgsb.Length = 0;
					pgsb.Append(" ");
					for (int i = 0; i < 20; i++) {
						if (i < (int)(pgper / 100 * 20)) {
							pgsb.Append("■");
						}else {
							pgsb.Append("□");
						}
					}
					pgsb.Append(" ");
					pgsb.Append($"{pgper,3:F0}%");
					_BgwMailChk.ReportProgress(0, ma.Acc + " > " + msg + pgsb.ToString());
					Thread.Sleep(15);
				}
				pgcnt++;
			}while (st.DataAvailable || ((!ml || res.StartsWith("-ERR")) && !res.EndsWith("\r\n")) || (ml && !res.StartsWith("-ERR") && !res.EndsWith("\r\n.\r\n"))); //強制ループ
			mst.Close();
			// A -ERR reply is logged and still returned, so each caller decides whether to stop.
			if (res.StartsWith("-ERR")) {
				Util.WriteLog(Util.LogStat.Error, GetType().Name + "." + MethodBase.GetCurrentMethod().Name, res);
			} else if (md != null) {
				// A final 100% frame is sent because the last progress report may have been
				// several reads earlier.
				_BgwMailChk.ReportProgress(0, ma.Acc + " > " + msg + " ■■■■■■■■■■■■■■■■■■■■ 100%");
				Thread.Sleep(15);
			}
			return res;
		}

		/// <summary>
		/// モードに応じてSSLアカウントのメールチェック
		/// </summary>
		/// <param name="chkmode">動作モード</param>
		/// <param name="ma">メールアカウント</param>
		/// <param name="tgtList">対象リストビューアイテムリスト</param>
		/// <returns>新着件数</returns>
		private int MailChkAccSSL (ChkMode chkmode, MailAcc ma, List<ListViewItem> tgtList)
		{
			// Follows the same session flow as MailChkAcc, but over an SslStream with the matching
			// SendSSL and ReceiveSSL helpers.
			int mailcnt = 0;
			try {
				using (TcpClient tc = new TcpClient()) {
					tc.ReceiveTimeout = 5000;
					tc.SendTimeout = 5000;
					tc.Connect(ma.Srv, ma.Port);
					// No certificate callback is given, so the default validation against ma.Srv
					// applies. A handshake failure throws into the catch and marks the account
					// with -1.
					SslStream ssl = new SslStream(tc.GetStream());
					ssl.AuthenticateAsClient(ma.Srv);
					string str = "";
					str = ReceiveSSL(ssl, false, ma);
					if (ma.Apop) {
						string timestamp = GetAPopTimeStamp(str);
						string digest = GetMD5String(timestamp + ma.Pwd);
						SendSSL(ssl, string.Format("APOP {0} {1}\r\n", ma.Acc, digest), ma);
						str = ReceiveSSL(ssl, false, ma);
					} else {
						SendSSL(ssl, "USER " + ma.Acc + "\r\n", ma);
						str = ReceiveSSL(ssl, false, ma);
						SendSSL(ssl, "PASS " + ma.Pwd + "\r\n", ma);
						str = ReceiveSSL(ssl, false, ma);
					}
					SendSSL(ssl, "STAT\r\n", ma);
					str = ReceiveSSL(ssl, false, ma);
					if (str.StartsWith("-ERR")) {
						throw new Exception(str.TrimEnd('\r', '\n'));
					}
					mailcnt = Util.ToInt(str.Split(' ')[1]);

					MailDat md = null;
					if (chkmode == ChkMode.RcvList) {
						for (int idx = mailcnt; idx > 0; idx--) {
							SendSSL(ssl, "LIST " + idx.ToString() + "\r\n", ma);
							str = ReceiveSSL(ssl, false, ma);
							string msb = AnalyzeList(ma, str);
							SendSSL(ssl, "TOP " + idx.ToString() + " 0\r\n", ma);
							str = ReceiveSSL(ssl, true, ma);
							md = AnalyzeTop(ma, str, msb);
							if (md != null) {
								md.HeadText = str;
								md.MailId = idx;
								_BgwMailChk.ReportProgress(0, md);
								//TopやListで取得してたものはテキストのエンコードなど必要ない
							}
						}
					} else if (chkmode == ChkMode.RcvData) {
						foreach (ListViewItem tgt in tgtList) {
							md = tgt.Tag as MailDat;
							SendSSL(ssl, "RETR " + md.MailId.ToString() + "\r\n", ma);
							str = ReceiveSSL(ssl, true, ma, md, "RETR " + md.MailId.ToString());
							md.MailText = MailTextDecode(ma, md, str, md.Boundary);
							_BgwMailChk.ReportProgress(0, tgt);
						}
					} else if (chkmode == ChkMode.Delete) {
						foreach (ListViewItem tgt in tgtList) {
							md = tgt.Tag as MailDat;
							SendSSL(ssl, "DELE " + md.MailId.ToString() + "\r\n", ma);
							_BgwMailChk.ReportProgress(0, tgt);
						}
					}
					SendSSL(ssl, "QUIT\r\n", ma);
					str = ReceiveSSL(ssl, false, ma);
					ma.RcvCnt = mailcnt;
				}
			}catch (Exception ex) {
				ma.RcvCnt = -1;
				Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, null, false);
			}
			return mailcnt;
		}

		/// <summary>
		/// メールアカウントに文字列送信(SSL)
		/// </summary>
		/// <param name="st">ネットストリーム</param>
		/// <param name="str">送信する文字列</param>
		/// <param name="ma">メールアカウント</param>
		private void SendSSL(SslStream st, string str, MailAcc ma) {
			byte[] buffer = Encoding.ASCII.GetBytes(str);
			st.Write(buffer, 0, buffer.Length);
			// The PASS command is logged as a masked placeholder instead of being skipped.
			if (str.IndexOf("PASS") != -1) {
				_BgwMailChk.ReportProgress(0, ma.Acc + " > PASS *****");
			}else {
				_BgwMailChk.ReportProgress(0, ma.Acc + " > " + str.TrimEnd('\r', '\n'));
			}
		}

		/// <summary>
		/// メールアカウントから文字列受信(SSL)
		/// </summary>
		/// <param name="st">ネットストリーム</param>
		/// <param name="ml">マルチラインかどうか</param>
		/// <param name="ma">メールアカウント</param>
		/// <param name="md">メールデータ</param>
		/// <param name="msg">送った命令</param>
		/// <returns></returns>
		private string ReceiveSSL(SslStream st, bool ml, MailAcc ma, MailDat md = null, string msg = "") {
			// Works like Receive, but SslStream exposes no DataAvailable, so the end of a reply is
			// detected only from the CRLF and CRLF "." CRLF terminators.
			int rsz;
			int dlsz = 0;
			byte[] buffer = new byte[10 * 1024];
			string res = "";
			MemoryStream mst = new MemoryStream();
			StringBuilder pgsb = new StringBuilder(30);
			float pgper;
			int pgcnt = 0;
			do {
				rsz = st.Read(buffer, 0, buffer.Length);
				if (rsz == 0) {
					throw new Exception("Read Error.");
				}
				mst.Write(buffer, 0, rsz);
				res = Encoding.UTF8.GetString(mst.ToArray());
				dlsz += rsz;
				if (md != null && pgcnt % 10 == 0) {
					pgper = (float)dlsz / md.Size * 100;
					pgsb.Length = 0;
					pgsb.Append(" ");
					for (int i = 0; i < 20; i++) {
						if (i < (int)(pgper / 100 * 20)) {
							pgsb.Append("■");
						} else {
							pgsb.Append("□");
						}
					}
					pgsb.Append(" ");
					pgsb.Append($"{pgper,3:F0}%");
					_BgwMailChk.ReportProgress(0, ma.Acc + " > " + msg + pgsb.ToString());
					Thread.Sleep(15);
				}
				pgcnt++;
			} while (((!ml || res.StartsWith("-ERR")) && !res.EndsWith("\r\n")) || (ml && !res.StartsWith("-ERR") && !res.EndsWith("\r\n.\r\n"))); //強制ループ
			mst.Close();
			if (res.StartsWith("-ERR")) {
				Util.WriteLog(Util.LogStat.Error, GetType().Name + "." + MethodBase.GetCurrentMethod().Name, res);
			} else if (md != null) {
				_BgwMailChk.ReportProgress(0, ma.Acc + " > " + msg + " ■■■■■■■■■■■■■■■■■■■■ 100%");
				Thread.Sleep(15);
			}
			return res;
		}

		/// <summary>
		/// モードに応じてIMAPメールチェック
		/// </summary>
		/// <param name="chkmode">動作モード</param>
		/// <param name="ma">メールアカウント</param>
		/// <param name="tgtList">対象リストビューアイテムリスト</param>
		/// <returns>新着件数</returns>
		private int MailChkAccIMAP (ChkMode chkmode, MailAcc ma, List<ListViewItem> tgtList)
		{
			// Runs one IMAP session over TLS from the start: greeting, LOGIN, STATUS, SELECT when
			// messages are touched, the mode-specific commands and then LOGOUT.
			int mailcnt = 0;
			try {
				using (TcpClient tc = new TcpClient()) {
					tc.ReceiveTimeout = 5000;
					tc.SendTimeout = 5000;
					tc.Connect(ma.Srv, ma.Port);
					SslStream ssl = new SslStream(tc.GetStream());
					ssl.AuthenticateAsClient(ma.Srv);
					string str = "";
					// With an empty request nothing is sent and only one read is made, which is
					// enough for the server greeting.
					str = SendAndReceiveIMAP(ssl, ma, "", IMAP_CSET);
					if (!str.StartsWith("*")) {
						Util.WriteLog(Util.LogStat.Error, GetType().Name + "." + MethodBase.GetCurrentMethod().Name, str);
					}
					// The account and ma.Pwd are sent as bare words. A reply that does not start
					// with "*" is only logged, and the session goes on.
					str = SendAndReceiveIMAP(ssl, ma, IMAP_TAGN + "LOGIN " + ma.Acc + " " + ma.Pwd + "\r\n", IMAP_CSET);
					if (!str.StartsWith("*")) {
						Util.WriteLog(Util.LogStat.Error, GetType().Name + "." + MethodBase.GetCurrentMethod().Name, str);
					}
					// STATUS gives the message count without selecting the mailbox. This is the
					// only failed reply that aborts the session.
					str = SendAndReceiveIMAP(ssl, ma, IMAP_TAGN + "STATUS INBOX (MESSAGES)\r\n", IMAP_CSET);
					if (!str.StartsWith("*")) {
						Util.WriteLog(Util.LogStat.Error, GetType().Name + "." + MethodBase.GetCurrentMethod().Name, str);
						throw new Exception(str.TrimEnd('\r', '\n'));
					}
					//* STATUS INBOX (MESSAGES 2)
					mailcnt = Util.ToInt(str.Replace(")", " ").Split(' ')[4]);

					MailDat md = null;
					// FETCH and STORE need a selected mailbox, so SELECT is sent for every mode
					// except a count-only check.
					if (chkmode != ChkMode.None && chkmode != ChkMode.RcvCnt) {
						str = SendAndReceiveIMAP(ssl, ma, IMAP_TAGN + "SELECT INBOX\r\n", IMAP_CSET);
						if (!str.StartsWith("*")) {
							Util.WriteLog(Util.LogStat.Error, GetType().Name + "." + MethodBase.GetCurrentMethod().Name, str);
						}
					}

					if (chkmode == ChkMode.RcvList) {
						// One FETCH returns every header. The regex splits before each line that
						// starts with "* n FETCH" and removes the "*", so element 0 is the text
						// before the first response and elements 1 and onward are the messages.
						str = SendAndReceiveIMAP(ssl, ma, IMAP_TAGN + "FETCH 1:* (RFC822.SIZE RFC822.HEADER)\r\n", IMAP_CSET);
						string[] arrHead = Regex.Split(str, @"(?m)^\*(?= \d+ FETCH )");
						for (int idx = arrHead.Length - 1; idx > 0; idx--) {
							// An element starting " 3 FETCH (RFC822.SIZE 512 RFC822.HEADER {22}"
							// splits into "", "3", "FETCH", "(RFC822.SIZE", "512", and so on, so
							// index 4 is the size "512".
							string msb = arrHead[idx].Replace(")", " ").Split(' ')[4];  //* 3 FETCH (RFC822.SIZE 512 RFC822.HEADER {22}
							md = AnalyzeTop(ma, arrHead[idx], msb);
							if (md != null) {
								md.HeadText = arrHead[idx];
								// MailId is the element's position in the split reply, and later
								// FETCH and STORE commands use it as the message number.
								md.MailId = idx;
								_BgwMailChk.ReportProgress(0, md);
								//Topと違ってIMAPでとった値はテキストのエンコードなど必要ない
							}
						}
					} else if (chkmode == ChkMode.RcvData) {
						foreach (ListViewItem tgt in tgtList) {
							md = tgt.Tag as MailDat;
							// RFC822.TEXT returns only the body. The untagged first line and the
							// closing lines are removed by the Prt equal to 1 branches of
							// MailTextDecode and MailTextDecodeMulti.
							str = SendAndReceiveIMAP(ssl, ma, IMAP_TAGN + "FETCH " + md.MailId.ToString()
											  + " (RFC822.TEXT)\r\n", IMAP_CSET, md);
							md.MailText = MailTextDecode(ma, md, str, md.Boundary);
							_BgwMailChk.ReportProgress(0, tgt);
						}
					} else if (chkmode == ChkMode.Delete) {
						foreach (ListViewItem tgt in tgtList) {
							md = tgt.Tag as MailDat;
							// Each STORE only adds the deleted flag; the item is reported so the
							// dialog drops its row.
							str = SendAndReceiveIMAP(ssl, ma, IMAP_TAGN + "STORE " + md.MailId.ToString()
											  + " +FLAGS (\\Deleted)\r\n", IMAP_CSET);
							if (!str.StartsWith("*")) {
								Util.WriteLog(Util.LogStat.Error, GetType().Name + "." + MethodBase.GetCurrentMethod().Name, str);
							}
							_BgwMailChk.ReportProgress(0, tgt);
						}
						//STOREは削除の印だけ。LOGOUTでは消えないのでEXPUNGEでサーバーから消す
						str = SendAndReceiveIMAP(ssl, ma, IMAP_TAGN + "EXPUNGE\r\n", IMAP_CSET);
					}
					str = SendAndReceiveIMAP(ssl, ma, IMAP_TAGN + "LOGOUT\r\n", IMAP_CSET);
					if (!str.StartsWith("*")) {
						Util.WriteLog(Util.LogStat.Error, GetType().Name + "." + MethodBase.GetCurrentMethod().Name, str);
					}
					ma.RcvCnt = mailcnt;
				}
			}catch (Exception ex) {
				ma.RcvCnt = -1;
				Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, null, false);
			}
			return mailcnt;
		}

		/// <summary>
		/// IMAPサーバーとやり取りする
		/// </summary>
		/// <param name="st">SSLストリーム</param>
		/// <param name="ma">メールアカウント</param>
		/// <param name="req">IMAPコマンド</param>
		/// <param name="cst">キャラセット</param>
		/// <param name="md">メールデータ</param>
		/// <returns></returns>
		private string SendAndReceiveIMAP (SslStream st, MailAcc ma, string req, string cst, MailDat md = null)
		{
			// Sends the request in the given charset, flushes it and logs it, masking LOGIN. It
			// then reads the reply, and it needs the tagged completion line to know a multi-line
			// reply is finished.
			string sstr;
			if (req != "") {
				byte[] buffer = Encoding.GetEncoding(cst).GetBytes(req);
				st.Write(buffer, 0, buffer.Length);
				st.Flush();
				if (req.IndexOf("LOGIN") != -1) {
					_BgwMailChk.ReportProgress(0, ma.Acc + " > " + IMAP_TAGN + "LOGIN *****");
				} else {
					_BgwMailChk.ReportProgress(0, ma.Acc + " > " + req.TrimEnd('\r','\n'));
				}
			}
			sstr = "";
			byte[] buf = new byte[0];
			StringBuilder pgsb = new StringBuilder(30);
			int rsz;
			int dlsz = 0;
			float pgper;
			int pgcnt = 0;
			do {
				// The buffer is grown back to 1 MiB before each read, because the previous pass
				// shrank it to the number of bytes read.
				Array.Resize(ref buf, 1024 * 1024);
				rsz = st.Read(buf, 0, buf.Length);
				if (rsz > 0) {
					Array.Resize(ref buf, rsz);
					// Each chunk is decoded on its own and appended to the reply text.
					sstr = sstr + Encoding.GetEncoding(cst).GetString(buf);
				} else {
					throw new Exception("Read Error.");
				}
				dlsz += rsz;
				if (md != null && pgcnt % 10 == 0) {
					pgper = (float)dlsz / md.Size * 100;
					pgsb.Length = 0;
					pgsb.Append(" ");
					for (int i = 0; i < 20; i++) {
						if (i < (int)(pgper / 100 * 20)) {
							pgsb.Append("■");
						} else {
							pgsb.Append("□");
						}
					}
					pgsb.Append(" ");
					pgsb.Append($"{pgper,3:F0}%");
					_BgwMailChk.ReportProgress(0, ma.Acc + " > " + req.TrimEnd('\r', '\n') + pgsb.ToString());
					Thread.Sleep(15);
				}
				pgcnt++;
			} while (req != "" && (sstr.StartsWith("*") && sstr.IndexOf("\r\n" + IMAP_TAGN) < 0)); //強制ループ
			if (md != null) {
				_BgwMailChk.ReportProgress(0, ma.Acc + " > " + req + " ■■■■■■■■■■■■■■■■■■■■ 100%");
				Thread.Sleep(15);
			}
			return sstr;
		}

		/// <summary>
		/// ＬＩＳＴの返事を解析
		/// </summary>
		/// <param name="acc">メールアカウント</param>
		/// <param name="rcvStr">受け取った文字列</param>
		/// <returns>メールサイズ</returns>
		private string AnalyzeList(MailAcc ma, string rcvStr)
		{
			// "+OK 3 1200\r\n" splits into "+OK", "3" and "1200\r\n", giving "1200". A reply with
			// fewer than three words yields an empty size.
			string[] arrRcv = rcvStr.Split(' ');
			if (arrRcv.Length >= 3) {
				return arrRcv[2].Replace("\r\n", "");
			}
			return "";
		}

		/// <summary>
		/// トップの返事を解析
		/// </summary>
		/// <param name="ma">メールアカウント</param>
		/// <param name="rcvStr">受け取った文字列</param>
		/// <param name="msb">メールサイズ</param>
		/// <returns>メールデータ</returns>
		private MailDat AnalyzeTop(MailAcc ma, string rcvStr, string msb)
		{
			// Builds a MailDat from a header block. An empty block yields null, which the callers
			// skip.
			if (rcvStr == null || rcvStr.Length == 0) {
				return null;
			}
			MailDat md = new MailDat(ma);

			md.Priority = GetMimeContent(rcvStr, "X-Priority:", true);
			// Priority 1 or 2 sets icon index 1. A multipart type then adds 2, so an urgent
			// multipart message gets 3 and a plain multipart one gets 2.
			if (md.Priority == "1" || md.Priority == "2") {
				md.ImgIdx = 1;
			}
			md.ContentType = GetContentType(rcvStr);
			if (md.ContentType != null && md.ContentType.IndexOf("multipart") != -1) {
				if (md.ImgIdx == -1) {
					md.ImgIdx = 2;
				}else {
					md.ImgIdx += 2;
				}
				md.Boundary = GetBoundary(md.ContentType);
			}
			// Subject and From are unfolded across continuation lines and MIME-decoded. Date is
			// read from its first line only and converted to local time.
			md.Subject = MIMEDecode(GetMimeContent(rcvStr, "Subject:", true));
			md.From = MIMEDecode(GetMimeContent(rcvStr, "From:", true));
			md.Date = ConvDate(GetMimeContent(rcvStr, "Date:", false));
			md.Size = Util.ToInt(msb);
			return md;
		}

		/// <summary>
		/// 境界線文字列取得
		/// </summary>
		/// <param name="ctStr">Content-Typeの文字列</param>
		/// <returns>境界線文字列</returns>
		private string GetBoundary(string ctStr) {
			// For 'multipart/mixed; boundary="abc"; x=1', the text after the word boundary is
			// '="abc"; x=1'. The ';' at position 6 cuts it to '"abc";', and the trimming leaves
			// abc. The search for the word is case-sensitive.
			if (ctStr == null || ctStr.Length == 0) {
				return "";
			}
			int idx = ctStr.IndexOf("boundary");
			if (idx == -1) {
				return "";
			}
			string bdstr = ctStr.Substring(idx + "boundary".Length);
			idx = bdstr.IndexOf("=");
			int edx = bdstr.IndexOf(";", idx + "=".Length);
			if (edx != -1) {
				bdstr = bdstr.Substring(idx + "=".Length, edx - idx);
			} else {
				bdstr = bdstr.Substring(idx + "=".Length);
			}
			bdstr = bdstr.TrimStart(' ', '"');
			bdstr = bdstr.TrimEnd(' ', '"', ';');
			return bdstr;
		}

		/// <summary>
		/// メールテキストを取得
		/// </summary>
		/// <param name="ma">メールアカウント</param>
		/// <param name="md">メールデータ</param>
		/// <param name="rcvStr">受け取った文字列</param>
		/// <param name="boundary">境界線文字列</param>
		/// <returns>メールテキスト</returns>
		private string MailTextDecode(MailAcc ma, MailDat md, string rcvStr, string boundary)
		{
			// A multipart message is handed to MailTextDecodeMulti. Otherwise the charset and
			// transfer encoding come from the stored header, and the header lines are removed
			// before decoding.
			if (rcvStr == null || rcvStr.Length == 0) {
				return "";
			}
			if (boundary.Length > 0) {
				return MailTextDecodeMulti(ma, md, rcvStr, boundary, true);
			}else {
				StringBuilder sb = new StringBuilder();
				List<string> listText = new List<string>();
				string charset = GetContentTypeCharSet(md.HeadText);
				string cte = GetContentTransferEncoding(md.HeadText);
				// Empty lines are removed by the split, which keeps the skip count in line with
				// HeadRowCnt, since that count ignores empty lines too.
				string[] arrText = rcvStr.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				int hcnt = 0;
				for (int idx = 0; idx < arrText.Length; idx++) {
					string str = arrText[idx];
					// For IMAP, the first line (the FETCH line) and the last two lines (the
					// closing parenthesis and the tagged OK) are dropped.
					if (ma.Prt == 1) {
						if (idx == 0) {
							continue;
						} else if (idx < arrText.Length - 2) {
							//ヘッダー行数じゃなくなる
						}else {
							continue;
						}
					} else if (hcnt < md.HeadRowCnt - 1) {	//HeadRowCntはTOPの終わりの「.」行も数えている
						// For POP3, a TOP reply with 5 header lines has a HeadRowCnt of 7, so the
						// first 6 RETR lines are skipped: the status line and the 5 headers.
						hcnt++;
						continue;
					}
					// The POP3 terminator line "." is never part of the body.
					if (str != ".") {
						listText.Add(str);
					}
					hcnt++;
				}
				sb.Append(TextDecode(listText, charset, cte));
				return sb.ToString();
			}
		}

		/// <summary>
		/// メールテキストを取得(マルチパートメール)
		/// </summary>
		/// <param name="ma">メールアカウント</param>
		/// <param name="md">メールデータ</param>
		/// <param name="rcvStr">受け取った文字列</param>
		/// <param name="boundary">境界線文字列</param>
		/// <returns>メールテキスト</returns>
		private string MailTextDecodeMulti(MailAcc ma, MailDat md, string rcvStr, string boundary, bool skiphead)
		{
			// Splits the reply at each "--" plus boundary and separates every part into its header
			// and body. Nested multiparts are decoded recursively, and every other part is
			// appended as a banner, its header lines and its decoded body.
			StringBuilder sb = new StringBuilder();
			string ct = "";
			string chs = "";
			string ctenc = "";
			string[] arrText = rcvStr.Split(new string[] { "--" + boundary }, StringSplitOptions.RemoveEmptyEntries);
			for (int idx = 0; idx < arrText.Length; idx++) {
				string div = arrText[idx];
				// Only the top-level call skips the message-level segments. POP3 drops the first
				// segment (status line, headers and preamble), and IMAP also drops the last
				// segment, which holds the closing marker and the tagged reply.
				if (skiphead) {
					if (ma.Prt == 1) {
						if (idx == 0) {
							continue;
						} else if (idx < arrText.Length - 1) {
							//ヘッダー行数じゃなくなる
						}else {
							continue;
						}
					} else if (idx == 0) {
						continue;
					}
				}
				string[] arrDiv = div.Split(new string[] { "\r\n" }, StringSplitOptions.None);
				int pcnt = 0;
				bool shead = true;
				StringBuilder sbHead = new StringBuilder(1024);
				StringBuilder sbBody = new StringBuilder(1024);
				foreach (string str in arrDiv) {
					if (shead) {
						// Each segment starts with the CRLF that follows the boundary marker,
						// giving an empty first line. The pcnt > 0 test keeps that line from
						// ending the header early.
						if ((str.Length == 0 && pcnt > 0) || (str.Length > 0 && str[0] != ' ' && str[0] != '\t' && str.IndexOf(":") == -1)) {
							//ヘッダーの次から空白行か、コロンの無い行が来たらヘッダー走査完了扱い
							shead = false;
						}
					}
					// "--" is what remains of the closing "--boundary--" marker. Empty, "--" and
					// "." lines are dropped from both the header and the body.
					if (str.Length == 0 || str == "--" || str == ".") {
						pcnt++;
						continue;
					}
					if (shead) {
						if (sbHead.Length > 0) {
							sbHead.Append("\r\n");
						}
						sbHead.Append(str);
					} else {
						if (sbBody.Length > 0) {
							sbBody.Append("\r\n");
						}
						sbBody.Append(str);
					}
					pcnt++;
				}
				//本体がないのは対象外
				if (sbBody.Length != 0) {
					ct = GetContentType(sbHead.ToString());
					// The charset is taken from the part's own Content-Type value, so onlyCT is
					// true.
					chs = GetContentTypeCharSet(ct, true);
					ctenc = GetContentTransferEncoding(sbHead.ToString());
					if (ct.IndexOf("multipart") != -1) { //入れ子
						string bdstr = GetBoundary(ct);
						if (bdstr.Length > 0) {
							sb.Append(MailTextDecodeMulti(ma, md, sbBody.ToString(), bdstr, false));
						}
					}else {
						if (sb.Length > 0) {
							sb.Append("\r\n");
						}
						string part = "==================================================";
						sb.Append(part).Append("\r\n").Append(sbHead.ToString()).Append("\r\n").Append(part).Append("\r\n");
						sb.Append(TextDecode(sbBody.ToString(), chs, ctenc));
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// 本文解読
		/// </summary>
		/// <param name="listTextOne">テキスト行リスト</param>
		/// <param name="charSet">キャラセット</param>
		/// <param name="ctEnc">コンテント変換方法</param>
		/// <returns>解読できた文字列</returns>
		private string TextDecode(List<string> listTextOne, string charSet, string ctEnc)
		{
			// Joins the lines with CRLF and decodes the result as one text.
			StringBuilder sb = new StringBuilder();
			foreach (string line in listTextOne) {
				if (sb.Length > 0) {
					sb.Append("\r\n");
				}
				sb.Append(line);
			}
			return TextDecode(sb.ToString(), charSet, ctEnc);
		}

		/// <summary>
		/// 本文解読
		/// </summary>
		/// <param name="srcStr">元の文字列</param>
		/// <param name="charSet">キャラセット</param>
		/// <param name="ctEnc">コンテント変換方法</param>
		/// <returns>解読できた文字列</returns>
		private string TextDecode(string srcStr, string charSet, string ctEnc)
		{
			// An empty body, or one with no charset, is returned unchanged.
			if (srcStr == null || srcStr.Length == 0) {
				return srcStr;
			}
			if (charSet == null || charSet.Length == 0) {
				return srcStr;
			}
			string resStr = "";
			try {
				// Base64 bodies are decoded to bytes and then to text with the charset. For
				// quoted-printable, the soft line breaks "=\r\n" are removed first so that escapes
				// split across lines join up.
				if (ctEnc.IndexOf("base64") != -1) {
					byte[] rbyte = Convert.FromBase64String(srcStr);
					resStr = Encoding.GetEncoding(charSet).GetString(rbyte);
				} else if (ctEnc.IndexOf("quoted-printable") != -1) {
					srcStr = srcStr.Replace("=\r\n", "");
					resStr = DecodeQuotedPrintable(srcStr, charSet);
				} else if (ctEnc.IndexOf("8bit") != -1) {
					byte[] rbyte = Encoding.UTF8.GetBytes(srcStr);
					resStr = Encoding.GetEncoding(charSet).GetString(rbyte);
				} else {
					byte[] rbyte = Encoding.ASCII.GetBytes(srcStr);
					resStr = Encoding.GetEncoding(charSet).GetString(rbyte);
				}
			} catch (Exception ex) {
				// A decoding failure, such as bad base64 or an unknown charset, is logged, and the
				// undecoded text is returned.
				Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, null, false);
				return srcStr;
			}
			// When decoding changed nothing, HtmlDecode is applied.
			if (srcStr == resStr) {
				resStr = HttpUtility.HtmlDecode(srcStr);//&#XXXXでエンコードされた文字列の復元
			}
			// Line endings are normalised: "\n" becomes "\r\n", which turns an existing "\r\n"
			// into "\r\r\n", and the second Replace brings that back to "\r\n".
			resStr = resStr.Replace("\n", "\r\n").Replace("\r\r", "\r");
			return resStr;
		}

		/// <summary>
		/// Content-Typeを返す
		/// </summary>
		/// <param name="str">受信データ</param>
		/// <returns>Content-Type</returns>
		private string GetContentType(string str)
		{
			return GetMimeContent(str, "Content-Type:", true);
		}

		/// <summary>
		/// Content-Typeからキャラセットを抜き出す
		/// </summary>
		/// <param name="str">受信データ</param>
		/// <param name="onlyCT">onlyContent-Typeだけ</param>
		/// <returns>Content-Typeから取り出したキャラセット</returns>
		private string GetContentTypeCharSet(string str, bool onlyCT = false)
		{
			// When onlyCT is true, str is already the Content-Type value; otherwise the header is
			// looked up first. A missing header falls back to "ascii".
			string ct;
			if (!onlyCT) {
				ct = GetContentType(str);
			}else {
				ct = str;
			}
			if(ct == null || ct.Length == 0) {
				return "ascii";
			}
			string chs = ct.ToLower();
			// UTF-8 and ISO-2022-JP are found by substring. Any other charset is read by the
			// regex, so 'text/plain; charset="shift_jis"' gives shift_jis, lowercased. Without a
			// charset parameter the result is "ascii".
			if (chs.IndexOf("utf-8") != -1) {
				return "utf-8";
			}else if (chs.IndexOf("iso-2022-jp") != -1) {
				return "iso-2022-jp";
			} else {
				Match mtch = Regex.Match(chs, @"charset\s*=\s*""?(?<CharSet>[^"";\s]+)");
				return mtch.Success ? mtch.Groups["CharSet"].Value : "ascii";
			}
		}

		/// <summary>
		/// Content-Transfer-Encodingからキーワードを抜き出して返す
		/// </summary>
		/// <param name="str">受信データ</param>
		/// <returns>Content-Transfer-Encodingから取り出したキーワード</returns>
		private string GetContentTransferEncoding(string str)
		{
			// If the header is missing, a second lookup tries the name exactly as written here.
			// GetMimeContent returns an empty string rather than null, so ToLower cannot fail.
			string cte = GetMimeContent(str, "Content-Transfer-Encoding:", true);
			if (cte == null || cte.Length == 0) {
				cte = GetMimeContent(str, "Content-Transfer-Encording:", true);
			}
			// Values containing base64 or quoted-printable are normalised to those words. Anything
			// else, such as 7bit, 8bit or an empty string, is returned lowercased.
			string ele = cte.ToLower();
			if (ele.IndexOf("base64") != -1) {
				return "base64";
			}else if (ele.IndexOf("quoted-printable") != -1) {
				return "quoted-printable";
			}
			return ele;
		}

		/// <summary>
		/// MIMEの文字列をデコードする
		/// </summary>
		/// <param name="rcvStr">受け取った文字列</param>
		/// <returns>解析した文字列</returns>
		private string MIMEDecode(string rcvStr)
		{
			// Decodes encoded words of the form "=?charset?enc?text?=" and keeps the text between
			// them as it is. For example, "=?UTF-8?B?SGk=?=" gives "Hi".
			if (rcvStr == null || rcvStr.Length == 0) {
				return "";
			}
			try {
				StringBuilder sb = new StringBuilder();
				int idx = 0;
				int edx = 0;
				do {
					// Each pass copies the plain text up to the next encoded word, then reads its
					// charset, its encoding letter and its payload by searching for the next '?'
					// markers.
					edx = rcvStr.IndexOf("=?", idx);
					if (edx == -1) {
						sb.Append(rcvStr.Substring(idx));
						idx = rcvStr.Length;
					} else {
						if (edx != idx) {
							sb.Append(rcvStr.Substring(idx, edx - idx));
						}
						idx = edx + "=?".Length;
						edx = rcvStr.IndexOf("?", idx);
						string charset = rcvStr.Substring(idx, edx - idx);
						idx = edx + "?".Length;
						edx = rcvStr.IndexOf("?", idx);
						string cte = rcvStr.Substring(idx, edx - idx);
						idx = edx + "?".Length;
						edx = rcvStr.IndexOf("?=", idx);
						string text = rcvStr.Substring(idx, edx - idx);
						idx = edx + "?=".Length;
						// B means base64 and Q means quoted-printable, in either case. With any
						// other letter the payload is kept undecoded.
						if (cte == "B" || cte == "b") {
							byte[] rbyte = Convert.FromBase64String(text);
							sb.Append(Encoding.GetEncoding(charset).GetString(rbyte));
						} else if (cte == "Q" || cte == "q") {
							sb.Append(DecodeQuotedPrintable(text, charset));
						} else {
							sb.Append(text);
						}
					}
				} while (idx < rcvStr.Length);
				return sb.ToString();
			}catch (Exception ex) {
				// A malformed word, such as one missing a '?', makes Substring throw. The error is
				// logged and the original header text is returned.
				Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, null, false);
			}
			return rcvStr;
		}

		/// <summary>
		/// quoted-printableをデコードする
		/// </summary>
		/// <param name="input">解読する文字列</param>
		/// <param name="charset">キャラセット</param>
		/// <returns>解読できた文字列</returns>
		private string DecodeQuotedPrintable(string input, string charset)
		{
			// Collects bytes first and decodes them with the charset only at the end, so a
			// multi-byte character written as several "=XX" escapes is rebuilt correctly. For
			// example, "a=3Db" gives the bytes a, 0x3D and b, which is "a=b".
			List<byte> buffer = new List<byte>();

			int cur = 0;
			int i = 0;
			while (cur < input.Length)
			{
				i = input.IndexOf("=", cur);
				// An '=' that has fewer than two characters after it ends the decoding, and the
				// rest of the input is copied as ASCII.
				if ((i < 0) || (i + 3 > input.Length))
				{
					buffer.AddRange(Encoding.ASCII.GetBytes(input.Substring(cur)));
					break;
				}

				if (i != cur)
					buffer.AddRange(Encoding.ASCII.GetBytes(input.Substring(cur, i-cur)));

				string res = input.Substring(i + 1, 2);
				// An '=' that is not followed by two hex digits is kept as a literal byte, and
				// scanning resumes right after it.
				if (Uri.IsHexDigit(res[0]) && Uri.IsHexDigit(res[1]))
				{
					buffer.Add((byte)Convert.ToInt32(res, 16));
					cur = i + 3;
				}
				else
				{
					buffer.Add((byte)input[i]);
					cur = i + 1;
				}
			}

			return Encoding.GetEncoding(charset).GetString(buffer.ToArray());
		}

		/// <summary>
		/// メールの情報を返す
		/// </summary>
		/// <param name="rcvStr">受け取った文字列</param>
		/// <param name="head">返して欲しい情報のヘッダー</param>
		/// <param name="multiFlag">二行分取るかどうか</param>
		/// <returns>取得した情報</returns>
		private string GetMimeContent(string rcvStr, string head, bool multiFlag)
		{
			// Finds the first line that begins with the header name, ignoring case, and returns
			// its value with leading whitespace trimmed. With multiFlag, continuation lines are
			// appended without their indent until an empty line or a new header line appears. For
			// example, "Subject: a\r\n b" gives "ab".
			if (rcvStr == null || rcvStr.Length == 0) {
				return "";
			}
			StringBuilder sb = new StringBuilder();
			try {
				string[] arrRcv = rcvStr.Split(new string[] { "\r\n" }, StringSplitOptions.None);
				bool bnext = false;
				foreach (string rstr in arrRcv) {
					string istr = rstr.ToLower();
					if (multiFlag && bnext) {
						//次の行が空か、空白で始まらずコロンがある行なら終了
						if (rstr.Length == 0 || (rstr[0] != ' ' && rstr[0] != '\t' && rstr.IndexOf(":") != -1)) {
							// An empty line or an unindented line containing a colon ends a folded
							// header.
							return sb.ToString();
						}
						sb.Append(rstr.TrimStart(' ', '\t'));
					} else if (istr.IndexOf(head.ToLower()) == 0) {
						//Content-Typeなど対象の文字列があった
						sb.Append(rstr.Substring(head.Length).TrimStart(' ', '\t'));
						// With multiFlag false, only the first line of the value is returned.
						if (!multiFlag) {
							return sb.ToString();
						}
						bnext = true;
					}
				}
			}catch (Exception ex) {
				Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, null, false);
			}
			return sb.ToString();
		}

		/// <summary>
		/// メール日付文字列を自動でローカルタイム表記の日付に変換する
		/// </summary>
		/// <param name="dateStr">受け取った文字列</param>
		/// <returns>変換した文字列</returns>
		public string ConvDate(string dateStr)
		{
			// Parses a mail date. Tokens containing a comma, such as a weekday, are skipped, and
			// the rest are read in order as day, month, year, time and offset. The month may be an
			// English abbreviation or a number.
			dateStr = dateStr.TrimStart(' ');
			dateStr = dateStr.TrimEnd(' ');
			dateStr = dateStr.Replace("  ", " ");
			string[] dtArr = dateStr.Split(' ');

			try {
				int wkarr = 1;	//0:ここには来ない 1:日 2:月 3:年 4:時間 5:差
				int wkyear = 0;
				int wkmon = 0;
				int wkday = 0;
				int wkhour = 0;
				int wkmin = 0;
				int diffh = 0;			//差分の時間 を分に直す用

				foreach (string s in dtArr) {
					if (s.IndexOf(',') != -1) {
						continue;
					}
					switch (wkarr) {
						case 1:
							wkday = Convert.ToInt32(s);
							break;
						case 2:
							switch (s) {
								case "Jan":
									wkmon = 1;
									break;
								case "Feb":
									wkmon = 2;
									break;
								case "Mar":
									wkmon = 3;
									break;
								case "Apr":
									wkmon = 4;
									break;
								case "May":
									wkmon = 5;
									break;
								case "Jun":
									wkmon = 6;
									break;
								case "Jul":
									wkmon = 7;
									break;
								case "Aug":
									wkmon = 8;
									break;
								case "Sep":
									wkmon = 9;
									break;
								case "Oct":
									wkmon = 10;
									break;
								case "Nov":
									wkmon = 11;
									break;
								case "Dec":
									wkmon = 12;
									break;
								default:
									wkmon = Convert.ToInt32(s);
									break;
							}
							break;
						case 3:
							wkyear = Convert.ToInt32(s);
							break;
						case 4:
							string[] wktime = s.Split(':');
							if (wktime.Length >= 2) {
								wkhour = Util.ToInt(wktime[0]);
								wkmin = Util.ToInt(wktime[1]);
							}
							break;
						case 5:
							if (s == "GMT") {
								diffh = 0;
							}else {
								// An offset such as "+0900" becomes the integer 900. A zone name
								// other than GMT fails Convert.ToInt32 and ends in the catch
								// block, which returns the input unchanged.
								diffh = Convert.ToInt32(s);
							}
							break;
					}
					wkarr++;
				}
				// 900 gives 9 * 60 + 0 = 540 minutes. For -530, the integer division gives -5 and
				// the remainder gives -30, so the absolute parts add up to 330 and the sign makes
				// it -330.
				int wkmin_gmt = (Math.Abs((diffh / 100) * 60) + Math.Abs(diffh % 100));
				wkmin_gmt *= (diffh < 0) ? -1 : 1;
				DateTime dtg = new DateTime(wkyear, wkmon, wkday, wkhour, wkmin, 0);
				// Subtracting the offset gives UTC. Adding BaseUtcOffset then gives the zone's
				// standard local time, without any daylight-saving adjustment.
				dtg = dtg.AddMinutes(-wkmin_gmt);      //加算する時間は逆にする
				dtg = dtg.AddMinutes(TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes);
				return dtg.ToString("yyyy/MM/dd HH:mm");
			}catch (Exception ex) {
				// Any parse or range failure logs the input and returns it unchanged.
				Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, dateStr, false);
			}
			return dateStr;
		}

		/// <summary>
		/// APOPのダイジェストを出すのにアカウント毎のタイムスタンプを返す
		/// </summary>
		/// <param name="rcvStr">受け取った文字列</param>
		/// <returns>取得したタイムスタンプ</returns>
		private string GetAPopTimeStamp(string rcvStr)
		{
			// Takes the first text enclosed in angle brackets from the greeting, brackets
			// included, using a non-greedy match. It returns an empty string if the greeting has
			// none.
			rcvStr = rcvStr.Trim();
			Regex rgx = new Regex(@"(?<TimeStamp>\<.*?\>)");
			Match mtch = rgx.Match(rcvStr);
			string tmstmp = "";
			if (mtch.Success) {
				tmstmp = mtch.Groups["TimeStamp"].Value;
			}
			return tmstmp;
		}

		/// <summary>
		/// MD5ダイジェストを返す
		/// </summary>
		/// <param name="input">処理する文字列</param>
		/// <returns>MD5ダイジェスト</returns>
		private string GetMD5String(string input)
		{
			byte[] aa = Encoding.ASCII.GetBytes(input);
			MD5CryptoServiceProvider mcsp = new MD5CryptoServiceProvider();
			// BitConverter produces text like "AB-CD-…". Lowercasing it and removing the dashes
			// leaves the 32-character lowercase hex digest that APOP sends.
			return BitConverter.ToString(mcsp.ComputeHash(aa)).ToLower().Replace("-", ""); //小文字にしてから「-」を取り除く
		}

		#endregion
	}
}
