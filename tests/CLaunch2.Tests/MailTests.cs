using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using CLaunch2.EnvPage;
using CLaunch2.Item;
using Xunit;

namespace CLaunch2.Tests
{
	// The mail server of the mail tests: Debian's dovecot (dovecot-pop3d, dovecot-imapd) run as
	// root on 127.0.0.1 with a private config in a temp folder: POP3, POP3 over TLS and IMAP over
	// TLS on free ports, one passwd-file user whose plain-text password also serves APOP, and a
	// maildir the tests fill. The program checks the server certificate with Mono's default
	// validation, so the self-signed certificate goes into the user's Mono trust store
	// (new-certs/Trust/<subject hash>.0) for the time of the tests; its subject is new each time,
	// so that test runs side by side do not share the file. Fake() serves scripted POP3 replies for
	// what dovecot does not do.
	public sealed class MailServer : IDisposable
	{
		public const string User = "user1", Pass = "pass1";
		public readonly int Pop3 = FreePort(), Pop3s = FreePort(), Imaps = FreePort();
		readonly string _Dir = Path.Combine(Path.GetTempPath(), "claunch2-mail-" + Guid.NewGuid().ToString("N"));
		readonly string _Trust;
		readonly Process _Proc;

		public MailServer()
		{
			Directory.CreateDirectory(_Dir + "/base");
			Sh("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=127.0.0.1/O=claunch2-test-" + Guid.NewGuid().ToString("N") + " -addext subjectAltName=IP:127.0.0.1"
				+ " -keyout " + _Dir + "/key.pem -out " + _Dir + "/cert.pem");
			// Mono reads only the older PKCS#12 ciphers.
			Sh("openssl", "pkcs12 -export -passout pass: -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 -inkey " + _Dir + "/key.pem -in " + _Dir + "/cert.pem -out " + _Dir + "/cert.pfx");
			string trust = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "new-certs", "Trust");
			Directory.CreateDirectory(trust);
			_Trust = Path.Combine(trust, Sh("openssl", "x509 -noout -subject_hash -in " + _Dir + "/cert.pem").Trim() + ".0");
			File.Copy(_Dir + "/cert.pem", _Trust, true);
			File.WriteAllText(_Dir + "/passwd", User + ":{PLAIN}" + Pass + ":::::\n");
			File.WriteAllText(_Dir + "/dovecot.conf", string.Join("\n",
				"base_dir = " + _Dir + "/base", "state_dir = " + _Dir + "/base", "log_path = " + _Dir + "/dovecot.log",
				"protocols = pop3 imap", "listen = 127.0.0.1", "ssl = yes",
				"ssl_cert = <" + _Dir + "/cert.pem", "ssl_key = <" + _Dir + "/key.pem",
				"disable_plaintext_auth = no", "auth_mechanisms = plain apop",
				"default_login_user = nobody", "default_internal_user = nobody", "default_internal_group = nogroup",
				"mail_location = maildir:" + _Dir + "/mail/%u", "first_valid_uid = 0",
				"passdb {", "  driver = passwd-file", "  args = " + _Dir + "/passwd", "}",
				"userdb {", "  driver = static", "  args = uid=nobody gid=nogroup home=" + _Dir + "/mail/%u", "}",
				"service pop3-login {", "  inet_listener pop3 {", "    port = " + Pop3, "  }",
				"  inet_listener pop3s {", "    port = " + Pop3s, "    ssl = yes", "  }", "}",
				"service imap-login {", "  inet_listener imap {", "    port = 0", "  }",
				"  inet_listener imaps {", "    port = " + Imaps, "    ssl = yes", "  }", "}", ""));
			Fill(3);
			// At most ten minutes even if the test run never reaches Dispose.
			_Proc = Process.Start(new ProcessStartInfo("timeout", "600 /usr/sbin/dovecot -F -c " + _Dir + "/dovecot.conf") { UseShellExecute = false });
			var end = DateTime.Now.AddSeconds(10);
			foreach (int port in new[] { Pop3, Pop3s, Imaps }) {
				while (true) {
					try { using (var tc = new TcpClient()) tc.Connect(IPAddress.Loopback, port); break; }
					catch (SocketException) { if (DateTime.Now > end) throw; Thread.Sleep(100); }
				}
			}
		}

		// Writes a new mailbox of n messages ("Test mail i", body "Body of mail i"; mail 2's body, with
		// Japanese text, in Shift_JIS and base64), each with asterisks in a header.
		public void Fill(int n)
		{
			string box = _Dir + "/mail/" + User;
			if (Directory.Exists(box)) Directory.Delete(box, true);
			foreach (var d in new[] { "cur", "new", "tmp" }) Directory.CreateDirectory(box + "/" + d);
			for (int i = 1; i <= n; i++)
				File.WriteAllText(box + "/new/" + (1700000000 + i) + ".M" + i + "P1.test",
					"From: Sender " + i + " <s" + i + "@example.com>\r\nTo: " + User + "@example.com\r\nSubject: Test mail " + i
					+ "\r\nComments: rated *****\r\nDate: Mon, 01 Jan 2024 10:0" + i + ":00 +0900\r\n" + (i != 2
					? "Content-Type: text/plain; charset=utf-8\r\n\r\nBody of mail " + i + "\r\n"
					: "Content-Type: text/plain; charset=Shift_JIS\r\nContent-Transfer-Encoding: base64\r\n\r\n"
						+ Convert.ToBase64String(Encoding.GetEncoding("shift_jis").GetBytes("Body of mail 2 日本語の本文")) + "\r\n"));
			Sh("chown", "-R nobody:nogroup " + _Dir + "/mail");
		}

		// Messages left in the mailbox on the server's disk.
		public int Count => new[] { "cur", "new" }.Sum(d => Directory.GetFiles(_Dir + "/mail/" + User + "/" + d).Length);

		public MailChkItem.MailAcc Acc(int prt, bool apop, bool ssl, string pwd = Pass)
		{
			return new MailChkItem.MailAcc { Prt = prt, Srv = "127.0.0.1", Acc = User, Pwd = pwd, Apop = apop, Ssl = ssl,
				Port = prt == 1 ? Imaps : ssl ? Pop3s : Pop3 };
		}

		// A POP3 server of one connection on a free port, over TLS with this server's certificate when
		// ssl is set: it sends the greeting, answers each command line with reply's text, and closes
		// when reply is null or gives null.
		public int Fake(bool ssl, string greeting, Func<string, string> reply)
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			Task.Run(() => {
				using (var tc = l.AcceptTcpClient()) {
					l.Stop();
					Stream st = tc.GetStream();
					if (ssl) {
						var ss = new SslStream(st);
						ss.AuthenticateAsServer(new X509Certificate2(_Dir + "/cert.pfx", ""));
						st = ss;
					}
					var w = new StreamWriter(st) { AutoFlush = true };
					var r = new StreamReader(st);
					w.Write(greeting);
					string line, ans;
					while (reply != null && (line = r.ReadLine()) != null && (ans = reply(line)) != null) w.Write(ans);
					st.Dispose();
				}
			});
			return ((IPEndPoint)l.LocalEndpoint).Port;
		}

		public void Dispose()
		{
			File.Delete(_Trust);
			// timeout hands the TERM on to dovecot, which stops its own processes.
			Sh("kill", _Proc.Id.ToString());
			_Proc.WaitForExit(10000);
			Directory.Delete(_Dir, true);
		}

		static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		static string Sh(string cmd, string args)
		{
			using (var p = Process.Start(new ProcessStartInfo(cmd, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true })) {
				string o = p.StandardOutput.ReadToEnd();
				p.StandardError.ReadToEnd();
				if (!p.WaitForExit(30000) || p.ExitCode != 0) throw new Exception(cmd + " " + args + " failed");
				return o;
			}
		}
	}

	public class MailTests : IClassFixture<MailServer>
	{
		readonly MailServer _Srv;
		public MailTests(MailServer srv) { _Srv = srv; srv.Fill(3); }

		static T Get<T>(object o, string name) =>
			(T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

		static void WaitFor(Func<bool> cond, string what, int ms = 15000)
		{
			var end = DateTime.Now.AddMilliseconds(ms);
			while (!Ui.Run(cond)) {
				Assert.True(DateTime.Now < end, "timed out: " + what);
				Ui.Pump(100);
			}
		}

		// Starts the bar with the given settings saved by a start before (as a user's next start).
		// A test lets the first check of such a start end before it exits the bar, since the
		// program's 5 s timer outlives the form here, where the process does not end.
		static CLaunchForm StartWith(Action<CLaunchEnv> set)
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			Ui.Run(() => { f.CEnv.UseMailChk = true; set(f.CEnv); });
			Ui.Exit(f);
			return Ui.StartForm();
		}

		static MailChkItem MailBtn(CLaunchForm f) => Ui.Run(() => f.BtnList.OfType<MailChkItem>().Single());

		// The first check 5 s after the start has ended and put its count on the bar button.
		static string WaitFirstCheck(MailChkItem mci)
		{
			WaitFor(() => mci.IsChkMode == MailChkItem.ChkMode.None && mci.TipString(false) != "メールチェッカー", "first check");
			return Ui.Run(() => mci.TipString(false));
		}

		static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);

		static string Script(string name)
		{
			string path = Path.Combine(Ui.EnvDir, name + ".sh");
			File.Delete(path + ".out");
			File.WriteAllText(path, "#!/bin/sh\necho run >> \"" + path + ".out\"\n");
			Process.Start("chmod", "+x " + path).WaitForExit();
			return path;
		}

		static int Runs(string script)
		{
			string o = script + ".out";
			return File.Exists(o) ? File.ReadAllLines(o).Length : 0;
		}

		// Periodic check over each protocol: the count reaches the bar button and the alert the
		// settings choose is given.
		[Theory]
		[InlineData(0, false, false, 1)]	// POP3 USER/PASS, message box
		[InlineData(0, true, false, 6)]		// POP3 APOP, notice window
		[InlineData(0, false, true, 2)]		// POP3 over TLS, program
		[InlineData(1, false, true, 5)]		// IMAP over TLS, mail viewer
		public void PeriodicCheckCountsMailAndAlerts(int prt, bool apop, bool ssl, int alert)
		{
			string prog = Script("alert");
			var f = StartWith(e => { e.MailAlertType = alert; e.MailAlertPath = prog; e.MailAccList.Add(_Srv.Acc(prt, apop, ssl)); });
			try {
				var mci = MailBtn(f);
				Assert.Contains("3 件のメールが届いています", WaitFirstCheck(mci));
				switch (alert) {
					case 1: WaitFor(() => Open<MsgBox>()?.Text == "新着メール", "message box"); break;
					case 6: WaitFor(() => Open<TipWnd>() != null && Get<string>(Open<TipWnd>(), "_TipText").Contains("3 件"), "notice"); break;
					case 2: WaitFor(() => Runs(prog) == 1, "program"); break;
					case 5: WaitFor(() => Open<DlgMailChk>() != null && mci.IsChkMode == MailChkItem.ChkMode.None
						&& Get<ListView>(Open<DlgMailChk>(), "LvwMailList").Items.Count == 3, "viewer"); break;
				}
			} finally { Ui.Exit(f); }
		}

		// An interval of 0 turns the periodic check off: the minute tick's AutoMailChk starts none.
		[Fact]
		public void ZeroIntervalStopsPeriodicCheck()
		{
			var f = StartWith(e => { e.MailChkMin = 0; e.MailAccList.Add(_Srv.Acc(0, false, false)); });
			try {
				var mci = MailBtn(f);
				WaitFirstCheck(mci);
				typeof(MailChkItem).GetField("_RcvDtm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(mci, DateTime.Now.AddHours(-1));
				Ui.Run(() => mci.AutoMailChk());
				Assert.Equal(MailChkItem.ChkMode.None, Ui.Run(() => mci.IsChkMode));
			} finally { Ui.Exit(f); }
		}

		// The viewer from the bar button's menu lists the mails, shows a body on double-click and
		// deletes a checked mail on the server after the confirmation.
		[Theory]
		[InlineData(0, false)]	// POP3
		[InlineData(0, true)]	// POP3 over TLS
		[InlineData(1, true)]	// IMAP over TLS
		public void ViewerListsShowsAndDeletesMail(int prt, bool ssl)
		{
			var f = StartWith(e => e.MailAccList.Add(_Srv.Acc(prt, false, ssl)));
			try {
				var mci = MailBtn(f);
				WaitFirstCheck(mci);
				Ui.Run(() => mci.GetMenuItemList()[0].MenuExec(MouseButtons.Left, Point.Empty));
				var dlg = Ui.Run(() => Open<DlgMailChk>());
				var lvw = Get<ListView>(dlg, "LvwMailList");
				WaitFor(() => mci.IsChkMode == MailChkItem.ChkMode.None && lvw.Items.Count == 3, "list");
				Assert.Equal(new[] { "Test mail 3", "Test mail 2", "Test mail 1" }, Ui.Run(() => lvw.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray()));

				Ui.Run(() => {
					lvw.Items[1].Selected = true;
					typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lvw, new object[] { EventArgs.Empty });
				});
				WaitFor(() => mci.IsChkMode == MailChkItem.ChkMode.None && Get<TextBox>(dlg, "TbxMailText").Text.Contains("Body of mail 2 日本語の本文"), "body");

				Ui.Run(() => {
					lvw.Items[1].Checked = true;
					dlg.BeginInvoke((Action)(() => Get<ToolStripButton>(dlg, "BtnDelMail").PerformClick()));
				});
				WaitFor(() => Open<MsgBox>() != null, "confirmation");
				Ui.Run(() => Get<Button>(Open<MsgBox>(), "BtnYes").PerformClick());
				WaitFor(() => mci.IsChkMode == MailChkItem.ChkMode.None && lvw.Items.Count == 2, "list after delete");
				Assert.Equal(new[] { "Test mail 3", "Test mail 1" }, Ui.Run(() => lvw.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray()));
				Assert.Equal(2, _Srv.Count);
			} finally { Ui.Exit(f); }
		}

		// The mail program starts from the bar button's menu and from the viewer's button, which
		// then closes the viewer.
		[Fact]
		public void MailProgramStartsFromMenuAndViewer()
		{
			string soft = Script("mailer");
			var f = StartWith(e => e.MailSoft = soft);
			try {
				var mci = MailBtn(f);
				WaitFirstCheck(mci);
				var items = Ui.Run(() => mci.GetMenuItemList());
				Ui.Run(() => items.Single(i => i.Type == 362).MenuExec(MouseButtons.Left, Point.Empty));
				WaitFor(() => Runs(soft) == 1, "from the menu");
				Ui.Run(() => items[0].MenuExec(MouseButtons.Left, Point.Empty));
				var dlg = Ui.Run(() => Open<DlgMailChk>());
				Ui.Run(() => Get<ToolStripButton>(dlg, "BtnMailSoft").PerformClick());
				WaitFor(() => Runs(soft) == 2 && !dlg.Visible, "from the viewer");
			} finally { Ui.Exit(f); }
		}

		// An account added on the settings page through DlgMailAcc is saved with account and
		// password encrypted, checked after OK and read back at the next start; the alert test
		// button gives the chosen alert.
		[Fact]
		public void SettingsPageAddsAccountSavedEncrypted()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => f.DlgCEnv(DlgEnv.EPNAME_MAIL));
				var de = Ui.Run(() => Open<DlgEnv>());
				var page = Get<EnvPageMail>(de, "EPMail");
				Ui.Run(() => {
					Get<CheckBox>(page, "ChkUseMailChk").Checked = true;
					Get<ComboBox>(page, "CmbMailAlertType").SelectedIndex = 1;
					page.BeginInvoke((Action)(() => Get<Button>(page, "BtnAddMailAcc").PerformClick()));
				});
				WaitFor(() => Open<DlgMailAcc>() != null, "account dialog");
				Ui.Run(() => {
					var d = Open<DlgMailAcc>();
					Get<TextBox>(d, "TbxSrv").Text = "127.0.0.1";
					Get<TextBox>(d, "TbxAcc").Text = MailServer.User;
					Get<TextBox>(d, "TbxPwd").Text = MailServer.Pass;
					Get<NumericUpDown>(d, "NudPort").Value = _Srv.Pop3;
					Get<Button>(d, "BtnOk").PerformClick();
				});
				// The page adds the account when the dialog's modal loop has returned.
				WaitFor(() => Open<DlgMailAcc>() == null, "account dialog closed");
				Ui.Run(() => Get<Button>(page, "BtnMailAlertTest").PerformClick());
				WaitFor(() => Open<MsgBox>()?.Text == "新着メール", "alert test");
				Ui.Run(() => Get<Button>(de, "BtnOk").PerformClick());

				var doc = new XmlDocument();
				doc.Load(Path.Combine(Ui.EnvDir, "claunch.xml"));
				var acc = (XmlElement)doc.SelectSingleNode("//mailchk/mailacc");
				Assert.False(acc.HasAttribute("acc") || acc.HasAttribute("pwd"));
				Assert.NotEqual("", acc.GetAttribute("pacc"));
				Assert.DoesNotContain(MailServer.User, acc.GetAttribute("pacc"));
				Assert.DoesNotContain(MailServer.Pass, doc.OuterXml);
				Assert.Contains("3 件のメールが届いています", WaitFirstCheck(MailBtn(f)));
			} finally { Ui.Exit(f); }

			var g = Ui.StartForm();
			try {
				Assert.Contains("3 件のメールが届いています", WaitFirstCheck(MailBtn(g)));
				var ma = Ui.Run(() => g.CEnv.MailAccList.Single());
				Assert.Equal(new object[] { "127.0.0.1", MailServer.User, MailServer.Pass, _Srv.Pop3 }, new object[] { ma.Srv, ma.Acc, ma.Pwd, ma.Port });
			} finally { Ui.Exit(g); }
		}

		// A wrong password: the server's refusal goes to the program's error log, the bar shows
		// no mail and the account its error state. Each row has a server of its own, because
		// dovecot delays every later login from an address that failed one.
		[Theory]
		[InlineData(0, false)]	// POP3
		[InlineData(0, true)]	// POP3 over TLS
		[InlineData(1, true)]	// IMAP over TLS
		public void WrongPasswordIsLogged(int prt, bool ssl)
		{
			using (var srv = new MailServer()) {
				var f = StartWith(e => e.MailAccList.Add(srv.Acc(prt, false, ssl, "wrong")));
				try {
					Assert.Contains("メールは届いていません", WaitFirstCheck(MailBtn(f)));
					var log = File.ReadAllLines(Path.Combine(Ui.EnvDir, "log", "claunch2.log"));
					Assert.Contains(log, l => l.Contains("\tError\t") && l.Contains("MailChkItem.") && l.Contains("[AUTH"));
					Assert.Equal(-1, Ui.Run(() => f.CEnv.MailAccList.Single().RcvCnt));
				} finally { Ui.Exit(f); }
			}
		}

		// A server that closes the connection before a whole reply line: the check ends and the
		// account shows its error state.
		[Theory]
		[InlineData(false)]	// POP3
		[InlineData(true)]	// POP3 over TLS
		public void ConnectionClosedMidReplyEndsCheck(bool ssl)
		{
			var ma = _Srv.Acc(0, false, ssl);
			ma.Port = _Srv.Fake(ssl, "+OK POP3 rea", null);
			var f = StartWith(e => e.MailAccList.Add(ma));
			try {
				Assert.Contains("メールは届いていません", WaitFirstCheck(MailBtn(f)));
				Assert.Equal(-1, Ui.Run(() => f.CEnv.MailAccList.Single().RcvCnt));
			} finally { Ui.Exit(f); }
		}

		// APOP with a greeting that has text after its timestamp: the digest is made of the
		// timestamp alone, so the login succeeds.
		[Fact]
		public void ApopTimestampBeforeGreetingText()
		{
			const string ts = "<1896.697170952@127.0.0.1>";
			string digest = string.Concat(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(ts + MailServer.Pass)).Select(b => b.ToString("x2")));
			bool login = false;
			var ma = _Srv.Acc(0, true, false);
			ma.Port = _Srv.Fake(false, "+OK " + ts + " POP3 server ready\r\n", cmd =>
				cmd.StartsWith("APOP ") ? ((login = cmd == "APOP " + MailServer.User + " " + digest) ? "+OK\r\n" : "-ERR\r\n")
				: cmd == "STAT" ? (login ? "+OK 2 320\r\n" : "-ERR\r\n") : cmd == "QUIT" ? "+OK\r\n" : null);
			var f = StartWith(e => e.MailAccList.Add(ma));
			try {
				Assert.Contains("2 件のメールが届いています", WaitFirstCheck(MailBtn(f)));
			} finally { Ui.Exit(f); }
		}
	}
}
