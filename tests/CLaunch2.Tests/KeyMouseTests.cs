using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CLaunch2.Item;
using Xunit;

namespace CLaunch2.Tests
{
	// Keyboard and mouse actions. No hook event or WM_HOTKEY arrives here, so the tests hand the
	// form what Windows would: WM_HOTKEY to its WndProc, and low-level hook messages to KeyMouHook's
	// own message mapping, which raises the events the form subscribed to.
	public class KeyMouseTests
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_MOUSEMOVE = 0x200, WM_RBUTTONDOWN = 0x204, WM_RBUTTONUP = 0x205, WM_MOUSEWHEEL = 0x20A;

		static object Field(object o, string name) => o.GetType().GetField(name, Any).GetValue(o);
		static KeyMouHook Hook(CLaunchForm f) => Ui.Run(() => (KeyMouHook)Field(f, "_GKMHook"));

		// Control.MouseButtons is Mono's record of the buttons pressed on its own windows; a button
		// held anywhere on screen is set there, as Windows reports it.
		static void Buttons(MouseButtons b) =>
			typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MouseState", Any).SetValue(null, b);

		// A low-level mouse hook message at a screen point (the cursor is put there first).
		static void Mouse(CLaunchForm f, int msg, int x, int y, int wheel = 0)
		{
			Ui.Run(() => {
				Cursor.Position = new Point(x, y);
				var st = typeof(KeyMouHook).GetNestedType("MSLLHOOKSTRUCT", Any);
				var s = Activator.CreateInstance(st);
				st.GetField("mouseData").SetValue(s, (uint)(wheel << 16));
				typeof(KeyMouHook).GetMethod("MouseHookMessage", Any).Invoke(Field(f, "_GKMHook"), new[] { msg, s });
			});
			Ui.Pump(60);
		}

		static void Key(CLaunchForm f, int msg, Keys k)
		{
			Ui.Run(() => {
				var st = typeof(KeyMouHook).GetNestedType("KBDLLHOOKSTRUCT", Any);
				var s = Activator.CreateInstance(st);
				st.GetField("vkCode").SetValue(s, (uint)k);
				typeof(KeyMouHook).GetMethod("KeyHookMessage", Any).Invoke(Field(f, "_GKMHook"), new[] { msg, s });
			});
			Ui.Pump(30);
		}

		static void Hotkey(CLaunchForm f, int id) => Ui.Run(() => {
			var m = Message.Create(f.Handle, 0x0312, new IntPtr(id), IntPtr.Zero);
			typeof(CLaunchForm).GetMethod("WndProc", Any).Invoke(f, new object[] { m });
		});

		// A hotkey set up in the hotkey dialog is saved, registered at the next start, and its
		// WM_HOTKEY runs the chosen action (here the settings menu).
		[Fact]
		public void HotkeyFromDialogRunsActionAfterRestart()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			Ui.Run(() => {
				var ai = new ActionItem(true, 0, "", "");
				using (var d = new DlgHotkey(f, f.CEnv)) {
					d.SetEnv(new ActionItem(true, (int)CLaunchForm.ActType.RMenu, "", "") { HkMod = 2, HkKey = (int)Keys.F9 });
					d.GetEnv(ai);
				}
				f.CEnv.UseHotkey = true;
				f.CEnv.HotkeyList = new List<ActionItem> { ai };
			});
			Ui.Exit(f);

			var g = Ui.StartForm();
			try {
				Assert.Equal(Keys.F9, Ui.Run(() => (Keys)g.CEnv.HotkeyList[0].HkKey));
				Hotkey(g, 100);
				Ui.Pump(300);
				Assert.True(Ui.Run(() => g.IsRMenuVisible));
			} finally { Ui.Exit(g); }
		}

		// A right-button gesture, edited in the gesture dialog from a wheel entry to a stroke, is
		// hooked at start: press, drag right past the threshold and release runs its action. (The
		// press also runs the Explorer/desktop drag check.)
		[Fact]
		public void RightButtonGestureRunsActionAfterRestart()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			Ui.Run(() => {
				f.CEnv.UseKMHook = true;
				var gi = new GestureItem() { RbtnClick = true, Wheel = 1, ActType = (int)CLaunchForm.ActType.RMenu };
				using (var d = new DlgGesture(f, f.CEnv)) {
					d.SetEnv(gi);
					((CheckBox)Field(d, "ChkWheelUp")).Checked = false;
					((TextBox)Field(d, "TbxGesture")).Text = "→";
					d.GetEnv(gi);
				}
				f.CEnv.GestureList = new List<GestureItem> { gi };
			});
			Ui.Exit(f);

			var g = Ui.StartForm();
			try {
				Buttons(MouseButtons.Right);
				Mouse(g, WM_RBUTTONDOWN, 400, 400);
				Mouse(g, WM_MOUSEMOVE, 440, 400);
				Mouse(g, WM_MOUSEMOVE, 500, 400);
				Assert.True(Ui.Run(() => g.IsMGTipWndVisible));
				Buttons(MouseButtons.None);
				Mouse(g, WM_RBUTTONUP, 500, 400);
				Ui.Pump(300);
				Assert.True(Ui.Run(() => g.IsRMenuVisible));
			} finally { Buttons(MouseButtons.None); Ui.Exit(g); }
		}

		// The other two kinds of gesture entry: wheel while the right button is held, and a screen
		// corner reached by the cursor.
		[Theory]
		[InlineData("wheel")]
		[InlineData("corner")]
		public void WheelAndCornerGesturesRunAction(string kind)
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					var gi = kind == "wheel" ? new GestureItem() { RbtnClick = true, Wheel = 1 }
						: new GestureItem(true) { Corner = GestureItem.CM_ON | GestureItem.CM_RB };
					gi.ActType = (int)CLaunchForm.ActType.RMenu;
					f.CEnv.UseKMHook = true;
					f.CEnv.GestureList = new List<GestureItem> { gi };
					f.OnKMHook(true);
				});
				var scr = Ui.Run(() => Screen.PrimaryScreen.Bounds);
				if (kind == "wheel") {
					Buttons(MouseButtons.Right);
					Mouse(f, WM_RBUTTONDOWN, 400, 400);
					Mouse(f, WM_MOUSEWHEEL, 400, 400, 120);
					Buttons(MouseButtons.None);
				} else {
					Mouse(f, WM_MOUSEMOVE, scr.Right - 1, scr.Bottom - 1);
				}
				Ui.Pump(300);
				Assert.True(Ui.Run(() => f.IsRMenuVisible));
			} finally { Buttons(MouseButtons.None); Ui.Exit(f); }
		}

		// A modifier tapped twice runs its action; the same key is needed (left and right differ),
		// and any other key in between cancels the pair.
		[Theory]
		[InlineData(new[] { Keys.LControlKey, Keys.LControlKey }, true)]
		[InlineData(new[] { Keys.LControlKey, Keys.RControlKey }, false)]
		[InlineData(new[] { Keys.LControlKey, Keys.C, Keys.LControlKey }, false)]
		public void ModifierDoubleTapRunsAction(Keys[] keys, bool opens)
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					f.CEnv.UseKMHook = true;
					f.CEnv.CtrlDDAct = new KeyMouAct((int)CLaunchForm.ActType.RMenu, "", "");
					f.OnKMHook(true);
				});
				foreach (var k in keys) {
					Key(f, WM_KEYDOWN, k);
					Key(f, WM_KEYUP, k);
				}
				Ui.Pump(300);
				Assert.Equal(opens, Ui.Run(() => f.IsRMenuVisible));
			} finally { Ui.Exit(f); }
		}

		// A hotkey whose action runs a program starts it; one whose action is a folder menu opens
		// the folder's listing.
		[Theory]
		[InlineData(CLaunchForm.ActType.File)]
		[InlineData(CLaunchForm.ActType.FileMenu)]
		public void FileAndFolderMenuActions(CLaunchForm.ActType act)
		{
			Ui.CleanEnv();
			var dir = Path.Combine(Path.GetTempPath(), "je-kmact");
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
			Directory.CreateDirectory(dir);
			var script = Path.Combine(dir, "run.sh");
			var marker = Path.Combine(dir, "ran");
			File.WriteAllText(script, "#!/bin/sh\ntouch '" + marker + "'\n");
			Process.Start("chmod", "+x " + script).WaitForExit();

			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					f.CEnv.UseHotkey = true;
					f.CEnv.HotkeyList = new List<ActionItem> {
						new ActionItem(true, (int)act, act == CLaunchForm.ActType.File ? script : dir, "") { HkMod = 2, HkKey = (int)Keys.F9 } };
					f.OnHotkey(true);
				});
				Hotkey(f, 100);
				Ui.Pump(300);
				if (act == CLaunchForm.ActType.File) {
					for (int i = 0; i < 50 && !File.Exists(marker); i++) Ui.Pump(100);
					Assert.True(File.Exists(marker));
				} else {
					Assert.True(Ui.Run(() => f.IsLMenuVisible));
					Assert.Contains("run.sh", Ui.Run(() => f.LMenu.ItemList.Select(i => i.Name).ToList()));
				}
			} finally { Ui.Exit(f); }
		}

		// Every action the settings lists offer is one the dispatcher knows.
		[Fact]
		public void EveryListedActionIsDispatched()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				foreach (var t in Util.KM_TYPE_LIST.Where(t => t.Type != 0))
					Assert.True(Ui.Run(() => f.ExecKeyMouAction(t.Type)), t.Name);
			} finally { Ui.Exit(f); }
		}

		// Turning the navigation aids on from the menu, while only the keyboard hook is in use (a
		// Ctrl double-tap), adds the mouse hook; the key display shows the keys pressed.
		[Fact]
		public void NaviAidsTurnedOnFromMenuGetBothHooks()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					f.CEnv.UseKMHook = true;
					f.CEnv.CtrlDDAct = new KeyMouAct((int)CLaunchForm.ActType.RMenu, "", "");
					f.CEnv.NaviCursor = true;
					f.CEnv.NaviKeyboard = true;
					f.OnKMHook(true);
				});
				Assert.False(Ui.Run(() => Hook(f).IsMouseHook));
				Ui.Run(() => new FuncItem(f, 94, "").ExecL(Point.Empty));
				Assert.True(Ui.Run(() => Hook(f).IsMouseHook && Hook(f).IsKeyboardHook));

				Key(f, WM_KEYDOWN, Keys.LControlKey);
				Key(f, WM_KEYDOWN, Keys.A);
				var nk = Ui.Run(() => (Form)Field(f, "_NaviKeyboard"));
				Assert.True(Ui.Run(() => nk.Visible));
				Assert.Equal("Ctrl + A", Ui.Run(() => (string)Field(nk, "_KeyText")));
			} finally { Ui.Exit(f); }
		}

		// The disabled-program check: a path matches exactly or through * wildcards, case aside;
		// unchecked entries and "only while active" entries for a background window don't count.
		[Theory]
		[InlineData(@"C:\Tools\Game.exe", true, false, true)]
		[InlineData(@"c:\tools\*.EXE", true, false, true)]
		[InlineData(@"C:\Other\*.exe", true, false, false)]
		[InlineData(@"C:\Tools\Game.exe", false, false, false)]
		[InlineData(@"C:\Tools\Game.exe", true, true, false)]
		public void DisabledProgramMatch(string path, bool chk, bool onlyActive, bool match)
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var task = Ui.Run(() => new FuncItem(f, 450, "Game", @"C:\Tools\Game.exe") { Tag = new IntPtr(0x1234) });
				var ngpg = new List<NgPgItem> { new NgPgItem(chk, path, onlyActive) };
				Assert.Equal(match, Ui.Run(() => (bool)typeof(CLaunchForm).GetMethod("ExistsTaskList", Any)
					.Invoke(f, new object[] { new List<BaseItem> { task }, ngpg })));
			} finally { Ui.Exit(f); }
		}
	}
}
