using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CLaunch2.Item;
using Xunit;

namespace CLaunch2.Tests
{
	// Lifecycle and main bar.
	public class BarTests
	{
		const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		internal static object Call(object o, string name, params object[] a) =>
			o.GetType().GetMethods(NP).First(m => m.Name == name && m.GetParameters().Length == a.Length).Invoke(o, a);

		internal static T Get<T>(object o, string name)
		{
			for (var t = o.GetType(); t != null; t = t.BaseType) {
				var fi = t.GetField(name, NP);
				if (fi != null) return (T)fi.GetValue(o);
			}
			throw new MissingFieldException(name);
		}

		// Windows messages from another process can't arrive here: the form's WndProc gets them.
		internal static void Send(CLaunchForm f, int msg, int lparam = 0)
		{
			var m = Message.Create(f.Handle, msg, IntPtr.Zero, (IntPtr)lparam);
			typeof(CLaunchForm).GetMethod("WndProc", NP).Invoke(f, new object[] { m });
		}

		// A launcher item that runs a script which records its arguments.
		internal static BaseItem ScriptItem(CLaunchForm f, string name, string outFile, string cmd = "")
		{
			var sh = Path.Combine(Ui.EnvDir, name + ".sh");
			File.WriteAllText(sh, "#!/bin/sh\necho \"$@\" >> '" + outFile + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x '" + sh + "'").WaitForExit();
			File.Delete(outFile);
			return new BaseItem(f, 1, name, sh) { Command = cmd };
		}

		internal static string WaitFile(string path)
		{
			for (int i = 0; i < 100 && !File.Exists(path); i++) Ui.Pump(50);
			Ui.Pump(100);
			return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
		}

		static string LogText => File.Exists(Path.Combine(Ui.EnvDir, "log", "claunch2.log"))
			? File.ReadAllText(Path.Combine(Ui.EnvDir, "log", "claunch2.log")) : "";

		// A second start hands its argument to the first instance (0x402: launcher menu with the
		// text to register), or just asks for the launcher menu (0x403).
		[Fact]
		public void SecondStartMessagesOpenLauncherMenu()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => { Clipboard.SetText("/tmp/handed.txt"); Send(f, 0x402); });
				Ui.Pump(200);
				var reg = Ui.Run(() => f.LMenu?.ItemList.FirstOrDefault(i => i.Type == 148));
				Assert.NotNull(reg);
				Assert.Equal("/tmp/handed.txt", reg.Path);

				Ui.Run(() => { f.CloseAllMenu(); f.CEnv.ItemList.Add(new BaseItem(f, 1, "one", "/bin/true")); Send(f, 0x403); });
				Ui.Pump(200);
				Assert.True(Ui.Run(() => f.LMenu.Visible && f.LMenu.ItemList.Any(i => i.Name == "one")));
			} finally { Ui.Exit(f); }
		}

		// Exit saves the item tree, the run history and the pinned menus beside claunch.xml.
		[Fact]
		public void ExitSavesItemsHistoryAndPinnedMenus()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			var outFile = Path.Combine(Ui.EnvDir, "exit.out");
			try {
				Ui.Run(() => {
					var itm = ScriptItem(f, "exitrun", outFile);
					f.CEnv.ItemList.Add(itm);
					itm.ExecL(Point.Empty);
					f.OpenLMenu(new Point(50, 50));
					f.LMenu.IsHold = true;
				});
				Ui.Pump(200);
			} finally { Ui.Exit(f); }
			foreach (var x in new[] { "claunch.xml", "itemlist.xml", "histlist.xml", "holdlist.xml" })
				Assert.True(File.Exists(Path.Combine(Ui.EnvDir, x)), x);
			Assert.Contains("exitrun", File.ReadAllText(Path.Combine(Ui.EnvDir, "itemlist.xml")));
			Assert.Contains("exitrun", File.ReadAllText(Path.Combine(Ui.EnvDir, "histlist.xml")));
		}

		// Show/hide from the settings menu (136) fades the bar out and back, with the tray icon on
		// while it is hidden.
		[Fact]
		public void ShowHideFromSettingsMenu()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => { f.CEnv.AlwaysTray = false; f.Init(false); });
				Func<FuncItem> item136 = () => Ui.Run(() => f.GetRMenuItemList().OfType<FuncItem>().First(i => i.Type == 136));
				var hide = item136();
				Ui.Run(() => hide.ExecL(Point.Empty));
				Ui.Pump(600);
				Assert.False(Ui.Run(() => f.Visible));
				Assert.True(Ui.Run(() => Get<NotifyIcon>(f, "NIcoCLaunch").Visible));
				var show = item136();
				Ui.Run(() => show.ExecL(Point.Empty));
				Ui.Pump(600);
				Assert.True(Ui.Run(() => f.Visible));
				Assert.Equal(1.0, Ui.Run(() => f.Opacity));
				Assert.False(Ui.Run(() => Get<NotifyIcon>(f, "NIcoCLaunch").Visible));
			} finally { Ui.Exit(f); }
		}

		// The clock timer slides a bar at a screen edge away (side-hide) and fades an idle bar to
		// the set opacity.
		[Fact]
		public void ClockTimerSideHidesAndFades()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					Cursor.Position = new Point(900, 700);
					var wa = Screen.PrimaryScreen.WorkingArea;
					f.CEnv.Xpos = 300; f.CEnv.Ypos = wa.Top;
					f.CEnv.SideAct = (int)CLaunchEnv.SideActList.Hide;
					f.CEnv.OpacityWnd = true; f.CEnv.OpacityVal = 0.5;
					f.Init(true);
				});
				Ui.Pump(2000);
				Assert.Equal(2, Ui.Run(() => f.Height));
				Assert.Equal(0.5, Ui.Run(() => f.Opacity), 2);
			} finally { Ui.Exit(f); }
		}

		// The cursor on the side-hidden, faded bar brings it back (Mono raises MouseEnter from its
		// own WM_USER+1, which the bar's WndProc must pass on).
		[Fact]
		public void CursorOnSideHiddenBarBringsItBack()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					Cursor.Position = new Point(900, 700);
					f.CEnv.Xpos = 300; f.CEnv.Ypos = Screen.PrimaryScreen.WorkingArea.Top;
					f.CEnv.SideAct = (int)CLaunchEnv.SideActList.Hide;
					f.CEnv.OpacityWnd = true; f.CEnv.OpacityVal = 0.5;
					f.Init(true);
				});
				Ui.Pump(2000);
				Assert.Equal(2, Ui.Run(() => f.Height));
				Ui.Run(() => Cursor.Position = new Point(f.Left + 20, f.Top));
				Ui.Pump(500);
				Assert.True(Ui.Run(() => f.Height) > 2);
				Assert.Equal(1.0, Ui.Run(() => f.Opacity), 2);
			} finally { Ui.Exit(f); }
		}

		// Tray icon: left button opens the launcher menu, right button the settings menu.
		[Fact]
		public void TrayIconOpensLauncherAndSettingsMenus()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					f.CEnv.ItemList.Add(new BaseItem(f, 1, "one", "/bin/true"));
					Call(f, "NIcoCLaunch_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
				});
				Ui.Pump(200);
				Assert.True(Ui.Run(() => f.LMenu != null && f.LMenu.Visible && f.LMenu.ItemList.Any(i => i.Name == "one")));
				Ui.Run(() => Call(f, "NIcoCLaunch_MouseUp", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
				Ui.Pump(200);
				Assert.True(Ui.Run(() => f.RMenu != null && f.RMenu.Visible && f.RMenu.ItemList.Any(i => i.Type == 135)));
			} finally { Ui.Exit(f); }
		}

		// Keys on the bar: Right selects the clock, Enter opens its launcher menu, Up its
		// settings menu.
		[Fact]
		public void BarKeysSelectAndOpenMenus()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => f.CEnv.ItemList.Add(new BaseItem(f, 1, "one", "/bin/true")));
				Action<Keys> key = k => Ui.Run(() => Call(f, "CLaunchForm_KeyDown", f, new KeyEventArgs(k)));
				key(Keys.Right);
				Assert.Equal(102, Ui.Run(() => Get<BaseItem>(f, "_MouseOverItem").Type));
				key(Keys.Enter);
				Ui.Pump(200);
				Assert.True(Ui.Run(() => f.LMenu != null && f.LMenu.Visible));
				key(Keys.Up);
				Ui.Pump(200);
				Assert.True(Ui.Run(() => f.RMenu != null && f.RMenu.Visible));
			} finally { Ui.Exit(f); }
		}

		// Theme from the settings menu (モード切替 › テーマカラー): the colour is applied and saved.
		[Fact]
		public void ThemeFromSettingsMenu()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Func<int, FuncItem> theme = t => Ui.Run(() => f.GetRMenuItemList().OfType<FuncItem>().First(i => i.Type == 131)
					.ItemList.First(i => i.Type == 137).ItemList.OfType<FuncItem>().First(i => i.Type == t));
				var light = Ui.Run(() => f.CEnv.BrBack.Color);
				var dark = theme(139);
				Ui.Run(() => dark.ExecL(Point.Empty));
				Assert.Equal(1, Ui.Run(() => f.CEnv.ThemaColor));
				Assert.NotEqual(light, Ui.Run(() => f.CEnv.BrBack.Color));
				var custom = theme(143);
				Ui.Run(() => custom.ExecL(Point.Empty));
				Assert.Equal(90, Ui.Run(() => f.CEnv.ThemaColor));
			} finally { Ui.Exit(f); }
		}

		// Skin: the skin menu (133) lists the skin folder; picking one (132) skins the bar,
		// スキン解除 (134) removes it.
		[Fact]
		public void SkinFromSettingsMenu()
		{
			Ui.CleanEnv();
			var dir = CLaunchEnv.SkinFolder;
			Directory.CreateDirectory(dir);
			using (var bmp = new Bitmap(120, 100)) {
				using (var g = Graphics.FromImage(bmp)) g.Clear(Color.SteelBlue);
				bmp.Save(Path.Combine(dir, "blue.png"), System.Drawing.Imaging.ImageFormat.Png);
			}
			var f = Ui.StartForm();
			try {
				var list = Ui.Run(() => f.GetRMenuItemList().OfType<FuncItem>().First(i => i.Type == 131)
					.ItemList.First(i => i.Type == 133).GetMenuItemList());
				Assert.Equal(new[] { 134, 10, 132 }, list.Select(i => i.Type).ToArray());
				Ui.Run(() => list[2].ExecL(Point.Empty));
				Assert.Equal(1, Ui.Run(() => f.CEnv.SkinMode));
				Assert.NotNull(Ui.Run(() => Get<Image>(f, "_ImgSkin")));
				Ui.Run(() => list[0].ExecL(Point.Empty));
				Assert.Equal(0, Ui.Run(() => f.CEnv.SkinMode));
				Assert.Null(Ui.Run(() => Get<Image>(f, "_ImgSkin")));
			} finally { Ui.Exit(f); Directory.Delete(dir, true); }
		}

		// Feature toggles (モード切替 71-78, 91-94) start the feature; where the bar has a button
		// for it, the button toggle (81-88) takes it off the bar again.
		[Theory]
		[InlineData(71, 81, "UseMailChk")]
		[InlineData(72, 82, "UseVolCtrl")]
		[InlineData(73, 83, "UseMemo")]
		[InlineData(74, 84, "UseAlarm")]
		[InlineData(75, 85, "UseCalendar")]
		[InlineData(76, 86, "UseTaskList")]
		[InlineData(77, 87, "UseResMon")]
		[InlineData(78, 88, "UseColPic")]
		[InlineData(91, 0, "UseClipChk")]
		[InlineData(92, 0, "UseHotkey")]
		[InlineData(93, 0, "UseKMHook")]
		[InlineData(94, 0, "UseNaviMouse")]
		public void FeatureAndButtonToggles(int feature, int button, string flag)
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Func<int, FuncItem> mode = t => Ui.Run(() => f.GetRMenuItemList().OfType<FuncItem>().First(i => i.Type == 131)
					.ItemList.OfType<FuncItem>().First(i => i.Type == t));
				Func<bool> on = () => Ui.Run(() => (bool)typeof(CLaunchEnv).GetField(flag).GetValue(f.CEnv));
				int before = Ui.Run(() => f.BtnList.Count);
				var fi = mode(feature);
				Ui.Run(() => fi.ExecL(Point.Empty));
				Ui.Pump(300);
				Assert.True(on());
				if (button != 0) {
					Assert.Equal(before + 1, Ui.Run(() => f.BtnList.Count));
					var bi = Ui.Run(() => new FuncItem(f, button, ""));
					Ui.Run(() => bi.ExecL(Point.Empty));
					Assert.Equal(before, Ui.Run(() => f.BtnList.Count));
				}
				fi = mode(feature);
				Ui.Run(() => fi.ExecL(Point.Empty));
				Ui.Pump(300);
				Assert.False(on());
				Assert.DoesNotContain(LogText.Split('\n'), l => l.Contains("\tError\t") && !l.Contains("Util.ChkNewVer"));
			} finally { Ui.Exit(f); }
		}

		// Update check: 3 s after start the version text is fetched through the system proxy (here
		// a server on 127.0.0.1) and a newer version is noted for the dialog that message 1028
		// opens.
		[Fact]
		public void UpdateCheckShowsNewVersion()
		{
			var srv = new TcpListener(IPAddress.Loopback, 0);
			srv.Start();
			var asked = new StringBuilder();
			var task = Task.Run(() => {
				using (var c = srv.AcceptTcpClient())
				using (var s = c.GetStream()) {
					var buf = new byte[4096];
					int n = s.Read(buf, 0, buf.Length);
					lock (asked) asked.Append(Encoding.ASCII.GetString(buf, 0, n));
					var ans = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 7\r\nConnection: close\r\n\r\n99.0.0\n");
					s.Write(ans, 0, ans.Length);
				}
			});
			var old = WebRequest.DefaultWebProxy;
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)srv.LocalEndpoint).Port);
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Assert.True(task.Wait(8000));
				for (int i = 0; i < 50 && !Util.CL2_NEWVER; i++) Ui.Pump(50);
				lock (asked) Assert.StartsWith("GET http://help.example/claunch2/version.txt", asked.ToString());
				Assert.True(Util.CL2_NEWVER);
				Assert.Equal("新しいバージョン（Ver 99.0.0）があります", Util.CL2_CHKVER_INFO);
			} finally {
				WebRequest.DefaultWebProxy = old;
				srv.Stop();
				Util.CL2_NEWVER = false; Util.CL2_CHKVER_INFO = "";
				Ui.Exit(f);
			}
		}
	}
}
