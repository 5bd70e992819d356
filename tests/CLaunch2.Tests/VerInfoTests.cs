using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CLaunch2.Item;
using Xunit;

namespace CLaunch2.Tests
{
	// Version info / log viewer and the new-version dialog of the update check.
	public class VerInfoTests
	{
		// The dialog is modal: it is opened from a queued call, so that the test goes on while its
		// loop runs, and found among the open forms (null when none opened).
		static DlgVerInfo Open(Control f, Action open)
		{
			Ui.Run(() => f.BeginInvoke(open));
			DlgVerInfo dlg = null;
			for (int i = 0; i < 20 && dlg == null; i++) {
				Ui.Pump(50);
				dlg = Ui.Run(() => Application.OpenForms.OfType<DlgVerInfo>().FirstOrDefault(d => d.Visible));
			}
			return dlg;
		}

		static void Close(DlgVerInfo dlg)
		{
			Ui.Run(() => BarTests.Get<Button>(dlg, "BtnClose").PerformClick());
			Ui.Pump(100);
			Assert.False(Ui.Run(() => dlg.Visible));
		}

		// ログ情報 (41) in the settings menu opens the dialog on its log tab, which lists what
		// WriteLog and WriteErr wrote, newest first (date, version, method, place, message);
		// ログクリア deletes the log file and empties the list.
		[Fact]
		public void LogTabShowsAndClearsWrittenLog()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			var started = DateTime.Now;
			var log = Path.Combine(Ui.EnvDir, "log", "claunch2.log");
			try {
				Util.WriteLog(Util.LogStat.Notice, "VerInfoTests.Notice", "one\ttwo\r\nthree");
				try { throw new IOException("boom"); }
				catch (Exception ex) { Util.WriteErr("VerInfoTests.Err", ex, "x.txt", false); }
				var item = Ui.Run(() => f.GetRMenuItemList().OfType<FuncItem>().First(i => i.Type == 41));
				var dlg = Open(f, () => item.ExecL(Point.Empty));
				Assert.NotNull(dlg);
				Assert.StartsWith("\r\nCLaunch2", Ui.Run(() => BarTests.Get<TextBox>(dlg, "TbxHistory").Text));
				var lv = Ui.Run(() => BarTests.Get<ListView>(dlg, "LvwLog"));
				var rows = Ui.Run(() => lv.Items.Cast<ListViewItem>().Select(it => it.SubItems.Cast<ListViewItem.ListViewSubItem>()
					.Select(s => s.Text).Prepend(it.ImageIndex.ToString()).ToArray()).ToList());
				int err = rows.FindIndex(r => r[3] == "VerInfoTests.Err"), note = rows.FindIndex(r => r[3] == "VerInfoTests.Notice");
				Assert.True(err >= 0 && err < note);
				var e = rows[err]; var n = rows[note];
				Assert.Equal(new[] { "1", Util.CL2_VER, "VerInfoTests.Err", "boom（x.txt）" }, new[] { e[0], e[2], e[3], e[5] });
				Assert.StartsWith("at CLaunch2.Tests.VerInfoTests.LogTabShowsAndClearsWrittenLog", e[4]);
				Assert.Equal(new[] { "0", Util.CL2_VER, "VerInfoTests.Notice", "", "one two three" }, n.Where((c, i) => i != 1));
				Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d$", n[1]);

				// The start's update check (3 s after the start) and the dialog's own (1 s after it
				// opens) each log that the server can't be reached; both are let end before the log
				// is cleared.
				for (int i = 0; i < 100 && (DateTime.Now < started.AddSeconds(4) || System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(log), "Util.ChkNewVer").Count < 2); i++) Ui.Pump(100);
				Ui.Run(() => dlg.BeginInvoke((Action)(() => BarTests.Get<Button>(dlg, "BtnClsLog").PerformClick())));
				Ui.Pump(300);
				Ui.Run(() => BarTests.Get<Button>(Application.OpenForms.OfType<MsgBox>().First(), "BtnYes").PerformClick());
				Ui.Pump(100);
				Assert.False(File.Exists(log));
				Assert.Equal(0, Ui.Run(() => lv.Items.Count));
				Close(dlg);
			} finally { Ui.Exit(f); }
		}

		// Message 1028 (the start's update check is done) opens the dialog with the new-version
		// link only when a newer version was found.
		[Fact]
		public void NewVersionMessageOpensDialog()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Assert.Null(Open(f, () => BarTests.Send(f, 1028)));
				Util.CL2_NEWVER = true;
				Util.CL2_CHKVER_INFO = "新しいバージョン（Ver 99.0.0）があります";
				var dlg = Open(f, () => BarTests.Send(f, 1028));
				Assert.NotNull(dlg);
				var lnk = Ui.Run(() => BarTests.Get<LinkLabel>(dlg, "LnkNewVer"));
				Assert.True(Ui.Run(() => lnk.Visible));
				Assert.Equal("新しいバージョン（Ver 99.0.0）があります", Ui.Run(() => lnk.Text));
				Close(dlg);
			} finally {
				Util.CL2_NEWVER = false; Util.CL2_CHKVER_INFO = "";
				Ui.Exit(f);
			}
		}
	}
}
