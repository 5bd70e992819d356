using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CLaunch2.Item;
using Xunit;

namespace CLaunch2.Tests
{
	public class CalendarTests
	{
		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

		static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);

		static List<CLaunchCal.CalDat> Days(CLaunchCal cal) =>
			Ui.Run(() => Get<List<CLaunchCal.CalDat>>(cal, "_DayList").ToList());

		static CLaunchCal.CalDat Today(CLaunchCal cal) =>
			Days(cal).First(d => d.Type == CLaunchCal.CalType.Day && d.Dtm.Date == DateTime.Today);

		// Starts the form and turns the calendar on through the options menu toggle (75); the bar
		// is rebuilt as after any menu toggle.
		static CLaunchForm StartWithCalendar(bool clean = true)
		{
			if (clean) Ui.CleanEnv();
			var f = Ui.StartForm();
			if (clean) Ui.Run(() => { new FuncItem(f, 75, "").ExecL(Point.Empty); f.InitBtnList(true); });
			Ui.Pump(200);
			return f;
		}

		// Menu 75 opens the calendar window; each view lays out today with prev/next items;
		// prev/next (mouse down) and the wheel move the shown period.
		[Fact]
		public void CalendarWindowViewsAndPrevNext()
		{
			var f = StartWithCalendar();
			try {
				var cal = Ui.Run(() => f.Calendar);
				Assert.True(Ui.Run(() => cal.Visible));
				foreach (int type in new[] { 0, 1, 2, 3, 4, 5 }) {
					Ui.Run(() => { f.CEnv.CalDispType = type; cal.Init(); });
					Today(cal);
					Assert.Contains(Days(cal), d => d.Type == CLaunchCal.CalType.Prev);
					var next = Days(cal).First(d => d.Type == CLaunchCal.CalType.Next);
					Ui.Run(() => Call(cal, "CLaunchCal_MouseDown", cal,
						new MouseEventArgs(MouseButtons.Left, 1, next.CalRect.X + 1, next.CalRect.Y + 1, 0)));
					Assert.Equal(next.Dtm, Ui.Run(() => Get<DateTime>(cal, "_TargetDtm")));
					Ui.Run(() => Call(cal, "CLaunchCal_MouseWheel", cal, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120)));
					Today(cal);
				}
			} finally {
				Ui.Exit(f);
			}
		}

		// Function 170 hides the calendar window (its tray icon stands for it) and shows it again.
		[Fact]
		public void ShowHideTogglesWindow()
		{
			var f = StartWithCalendar();
			try {
				var cal = Ui.Run(() => f.Calendar);
				Ui.Run(() => new FuncItem(f, 170, "").ExecL(Point.Empty));
				Assert.False(Ui.Run(() => cal.Visible));
				Assert.True(Ui.Run(() => f.CEnv.CalHideWnd));
				// A theme picked from the tray icon's menu rebuilds the window and keeps it hidden.
				Ui.Run(() => new FuncItem(f, 176, "").ExecL(Point.Empty));
				Assert.False(Ui.Run(() => cal.Visible));
				Ui.Run(() => new FuncItem(f, 170, "").ExecL(Point.Empty));
				Assert.True(Ui.Run(() => cal.Visible));
				Assert.False(Ui.Run(() => f.CEnv.CalHideWnd));
			} finally {
				Ui.Exit(f);
			}
		}

		// The bar's calendar button (109) opens the calendar menu: settings, themes, a month
		// submenu holding a memo entry per day, show/hide; a right-click on a day opens the same.
		[Fact]
		public void CalendarButtonAndRightClickOpenMenu()
		{
			var f = StartWithCalendar();
			try {
				var cal = Ui.Run(() => f.Calendar);
				var btn = Ui.Run(() => f.BtnList.First(b => b.Type == 109));
				Ui.Run(() => btn.ExecL(Point.Empty));
				Ui.Pump(100);
				var items = Ui.Run(() => f.LMenu.ItemList.ToList());
				Assert.Equal(new[] { 169, 174, 171, 170 }, items.Select(i => i.Type).Where(t => t != 10).ToArray());
				Assert.Contains(items.First(i => i.Type == 171).ItemList, i => i.Type == 166 && (i.Tag as CLaunchCal.CalDat).Dtm == DateTime.Today);

				var day = Today(cal);
				var pt = new Point(day.CalRect.X + 1, day.CalRect.Y + 1);
				Ui.Run(() => {
					Call(cal, "CLaunchCal_MouseDown", cal, new MouseEventArgs(MouseButtons.Right, 1, pt.X, pt.Y, 0));
					Call(cal, "CLaunchCal_MouseUp", cal, new MouseEventArgs(MouseButtons.Right, 1, pt.X, pt.Y, 0));
				});
				var rmenu = Ui.Run(() => Get<CLaunchMenu>(cal, "_RMenu"));
				Assert.NotNull(rmenu);
				Assert.Equal(items.Count, Ui.Run(() => rmenu.ItemList.Count));
			} finally {
				Ui.Exit(f);
			}
		}

		// A day memo typed in DlgCalMemo (opened by function 166) is written to cal\yyyyMM.xml on
		// close and shown for that day again after a restart, first in the day's toast.
		[Fact]
		public void DayMemoSavedAndShownAfterRestart()
		{
			var f = StartWithCalendar();
			try {
				var cal = Ui.Run(() => f.Calendar);
				var day = Today(cal);
				Ui.Run(() => new FuncItem(f, 166, "") { Tag = day }.ExecL(Point.Empty));
				var dlg = Ui.Run(() => Get<DlgCalMemo>(cal, "_DlgCalMemo"));
				Ui.Run(() => {
					Get<TextBox>(dlg, "TbxMemo").Text = "dentist";
					Get<CheckBox>(dlg, "ChkHoliday").Checked = true;
					Call(dlg, "BtnClose_Click", null, EventArgs.Empty);
				});
				Assert.True(File.Exists(Path.Combine(Ui.EnvDir, "cal", DateTime.Today.ToString("yyyyMM") + ".xml")));
			} finally {
				Ui.Exit(f);
			}
			// Settings last written yesterday: the start shows today's memo in a toast.
			File.SetLastWriteTime(Path.Combine(Ui.EnvDir, "claunch.xml"), DateTime.Now.AddDays(-1));
			var g = StartWithCalendar(false);
			try {
				Assert.Contains(Ui.Run(() => Application.OpenForms.OfType<TipWnd>().Select(t => Get<string>(t, "_TipText")).ToList()),
					t => t.EndsWith("】\r\ndentist"));
				Assert.Equal("dentist", Ui.Run(() => g.CalGetMemo(DateTime.Today)));
				var day = Today(Ui.Run(() => g.Calendar));
				Ui.Run(() => g.Calendar.GetCalMemo(day));
				Assert.True(day.IsHoliday);
			} finally {
				Ui.Run(() => { foreach (var t in Application.OpenForms.OfType<TipWnd>().ToList()) t.Close(); });
				Ui.Exit(g);
			}
		}

		// Closing DlgCalMemo with its window close keeps the open day's edit; a month whose file
		// can't be read is left as it is, not written over with the edit.
		[Fact]
		public void DayMemoKeptOnWindowCloseAndUnreadableMonthLeft()
		{
			var f = StartWithCalendar();
			var next = DateTime.Today.AddMonths(1);
			var bad = Path.Combine(Ui.EnvDir, "cal", next.ToString("yyyyMM") + ".xml");
			Directory.CreateDirectory(Path.GetDirectoryName(bad));
			File.WriteAllText(bad, "<cal><memo");
			try {
				var cal = Ui.Run(() => f.Calendar);
				var day = Today(cal);
				Ui.Run(() => Get<System.Collections.Hashtable>(cal, "_htCalMemoList").Clear());
				Ui.Run(() => new FuncItem(f, 166, "") { Tag = day }.ExecL(Point.Empty));
				var dlg = Ui.Run(() => Get<DlgCalMemo>(cal, "_DlgCalMemo"));
				Ui.Run(() => {
					Get<DateTimePicker>(dlg, "DtpDate").Value = next;
					Get<TextBox>(dlg, "TbxMemo").Text = "lunch";
					Get<DateTimePicker>(dlg, "DtpDate").Value = DateTime.Today;
					Get<TextBox>(dlg, "TbxMemo").Text = "dentist";
					dlg.Close();
				});
				Assert.Equal("<cal><memo", File.ReadAllText(bad));
				Assert.Contains("dentist", File.ReadAllText(Path.Combine(Ui.EnvDir, "cal", DateTime.Today.ToString("yyyyMM") + ".xml")));
			} finally {
				Ui.Exit(f);
			}
		}

		// Functions 167/168 download the iCal feeds from the set URLs (here a local HTTP server);
		// the events land on their days; the URLs are kept encrypted in claunch.xml.
		[Fact]
		public void ImportCalendarAndHolidaysFromUrls()
		{
			int port;
			var tl = new TcpListener(IPAddress.Loopback, 0);
			tl.Start(); port = ((IPEndPoint)tl.LocalEndpoint).Port; tl.Stop();
			string url = "http://127.0.0.1:" + port + "/";
			DateTime d1 = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 3);
			DateTime d2 = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 5);
			var feeds = new Dictionary<string, string> {
				["/cal.ics"] = Ics("BEGIN:VEVENT", "DTSTART:" + d1.ToString("yyyyMMdd") + "T010000Z",
					"DTEND:" + d1.ToString("yyyyMMdd") + "T020000Z", "SUMMARY:Team\\, meeting", "END:VEVENT"),
				["/hol.ics"] = Ics("BEGIN:VEVENT", "DTSTART;VALUE=DATE:" + d2.ToString("yyyyMMdd"),
					"DTEND;VALUE=DATE:" + d2.AddDays(1).ToString("yyyyMMdd"), "SUMMARY:Founding Day", "END:VEVENT"),
			};
			var http = new HttpListener();
			http.Prefixes.Add(url);
			http.Start();
			var srv = new Thread(() => {
				try {
					while (http.IsListening) {
						var ctx = http.GetContext();
						byte[] b = Encoding.UTF8.GetBytes(feeds.TryGetValue(ctx.Request.Url.AbsolutePath, out var s) ? s : "");
						ctx.Response.OutputStream.Write(b, 0, b.Length);
						ctx.Response.Close();
					}
				} catch (Exception) { }
			}) { IsBackground = true };
			srv.Start();

			var f = StartWithCalendar();
			try {
				var cal = Ui.Run(() => f.Calendar);
				Ui.Run(() => { f.CEnv.CalGglUrl = url + "cal.ics"; f.CEnv.CalGglHoliday = url + "hol.ics"; });
				foreach (int type in new[] { 167, 168 }) {
					Ui.Run(() => new FuncItem(f, type, "").ExecL(Point.Empty));
					for (int i = 0; i < 100 && Ui.Run(() => cal.IsGetGgl); i++) Ui.Pump(50);
				}
				Assert.Equal("10:00 Team, meeting", Ui.Run(() => cal.GetCalMemoStr(d1)));
				Assert.Equal("Founding Day", Ui.Run(() => cal.GetCalMemoStr(d2)));
				Assert.True(Ui.Run(() => f.CEnv.CalDtmHoliday) > DateTime.Now.AddMinutes(-1));
			} finally {
				Ui.Exit(f);
				http.Stop();
			}
			var xml = File.ReadAllText(Path.Combine(Ui.EnvDir, "claunch.xml"));
			Assert.DoesNotContain("127.0.0.1", xml);
			var g = Ui.StartForm();
			try {
				Assert.Equal(url + "cal.ics", Ui.Run(() => g.CEnv.CalGglUrl));
				Assert.Equal(url + "hol.ics", Ui.Run(() => g.CEnv.CalGglHoliday));
				Ui.Run(() => { g.CEnv.CalGglUrl = ""; g.CEnv.CalDtmGgl = g.CEnv.CalDtmHoliday = DateTime.MinValue; });
			} finally {
				Ui.Exit(g);
			}
			// Both fetches due and no calendar URL: the start fetches the holidays.
			var h = Ui.StartForm();
			try {
				for (int i = 0; i < 100 && Ui.Run(() => h.CEnv.CalDtmHoliday) == DateTime.MinValue; i++) Ui.Pump(50);
				Assert.True(Ui.Run(() => h.CEnv.CalDtmHoliday) > DateTime.Now.AddMinutes(-1));
			} finally {
				Ui.Exit(h);
			}
		}

		static string Ics(params string[] lines) =>
			"BEGIN:VCALENDAR\r\n" + string.Join("\r\n", lines) + "\r\nEND:VCALENDAR\r\n";

		// Settings › カレンダー (function 169): the page's view type, theme and font are applied to the
		// calendar window on OK; the theme menu (175-180) switches the theme directly.
		[Fact]
		public void SettingsPageAndThemeMenuApply()
		{
			var f = StartWithCalendar();
			try {
				Ui.Run(() => new FuncItem(f, 169, "").ExecL(Point.Empty));
				Ui.Pump(200);
				var dlg = Ui.Run(() => Get<DlgEnv>(f, "_DlgEnv"));
				var page = Ui.Run(() => Get<EnvPage.EnvPageCal>(dlg, "EPCal"));
				Ui.Run(() => {
					page.CmbCalDispType_SelectedIndex = 3;
					Get<ComboBox>(page, "CmbCalThemaColor").SelectedIndex = 1;
					var tm = new System.Windows.Forms.Timer { Interval = 50 };
					tm.Tick += (s, e) => {
						var fd = Application.OpenForms.OfType<DlgSelFont>().FirstOrDefault();
						if (fd == null || !fd.Visible) return;
						tm.Stop();
						Get<ComboBox>(fd, "CmbSize").Text = "20";
						Call(fd, "BtnOk_Click", null, EventArgs.Empty);
					};
					tm.Start();
					Call(page, "BtnCalFont_Click", null, EventArgs.Empty);
					tm.Dispose();
					Call(dlg, "BtnOk_Click", null, EventArgs.Empty);
				});
				Ui.Pump(200);
				Assert.Equal(3, Ui.Run(() => f.CEnv.CalDispType));
				Assert.Equal(20f, Ui.Run(() => f.CEnv.CalFont.SizeInPoints));
				Assert.Equal(CLaunchEnv.CalThemaColors[1, 3], Ui.Run(() => f.CEnv.CalColorNmlBack));
				Assert.Single(Days(Ui.Run(() => f.Calendar)), d => d.Type == CLaunchCal.CalType.Day);

				Ui.Run(() => new FuncItem(f, 175, "").ExecL(Point.Empty));
				Assert.Equal(CLaunchEnv.CalThemaColors[0, 3], Ui.Run(() => f.CEnv.CalColorNmlBack));
			} finally {
				Ui.Exit(f);
			}
		}
	}
}
