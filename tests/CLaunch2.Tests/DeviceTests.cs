using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CLaunch2.Item;
using Xunit;

namespace CLaunch2.Tests
{
	// Volume (K), resource monitor (L), task list and windows (M). The sound device is the ole32
	// stand-in's endpoint; the stand-in user32 knows no windows, so the window list is empty.
	public class DeviceTests
	{
		// Starts the bar and switches a feature on through its settings menu entry (72 volume,
		// 76 task list, 77 resource monitor).
		static CLaunchForm Start(int toggle)
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			Ui.Run(() => new FuncItem(f, toggle, "").ExecL(Point.Empty));
			return f;
		}

		static CLaunchMenu Menu(CLaunchMenu.MenuType t) => Ui.Run(() => CLaunchMenu.IsMenuAlive(t).Single());

		// The volume button's menu shows the output device; the slider, the mute button and the
		// wheel set the endpoint's level and mute, which the menu reads back.
		[Fact]
		public void VolumeMenuSetsEndpointLevelAndMute()
		{
			var f = Start(72);
			try {
				Ui.Run(() => { Util.SetVolume(0.5f); Util.SetMute(false); });
				var vol = Ui.Run(() => f.BtnList.OfType<VolCtrlItem>().Single());
				Ui.Run(() => vol.BtnExec(MouseButtons.Left, Point.Empty));
				var menu = Menu(CLaunchMenu.MenuType.VolCtrl);
				Assert.Equal(new[] { 181, 10, 187, 10, 188 }, Ui.Run(() => menu.ItemList.Select(i => i.Type).ToArray()));
				Assert.Equal("Stand-in audio output (no audio device)", Ui.Run(() => menu.ItemList[2].Name));

				var panel = Ui.Run(() => menu.ItemList[0]);
				// The thumb dragged to 150 px of the 200 px track (7 px grip offset) sets 75 %.
				Ui.Run(() => panel.PartList.Single(p => p.Type == VolCtrlItem.TP_VOLPIC).MouseDown(Util.ToDpiInt(50 + 150 + 7), 0));
				Assert.Equal(0.75f, Ui.Run(() => Util.GetVolume()), 3);
				Ui.Run(() => panel.PartList.Single(p => p.Type == VolCtrlItem.TP_VOLTEXT).MouseDown(0, 0));
				Assert.True(Ui.Run(() => Util.GetMute()));
				// A wheel notch over the button steps to the next 5 % and unmutes.
				Ui.Run(() => vol.MouseWheel(f, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120)));
				Assert.Equal(0.80f, Ui.Run(() => Util.GetVolume()), 3);
				Assert.False(Ui.Run(() => Util.GetMute()));
				Assert.StartsWith("音量：80", Ui.Run(() => vol.TipString(Util.TipStat.PathPrm)));
				Ui.Run(() => menu.ItemList[2].MenuExec(MouseButtons.Left, Point.Empty));   // the device stays the default
				Assert.Equal(0, Ui.Run(() => Util.GetAudioDeviceId(new System.Text.StringBuilder())));
			} finally { Ui.Exit(f); }
		}

		// The resource monitor button opens the gauge menu; the clock's second tick samples the
		// counters into the gauge's history.
		[Fact]
		public void ResourceMonitorGaugeIsSampledEverySecond()
		{
			var f = Start(77);
			try {
				var rm = Ui.Run(() => f.BtnList.OfType<ResMonItem>().Single());
				Ui.Run(() => rm.BtnExec(MouseButtons.Left, Point.Empty));
				var menu = Menu(CLaunchMenu.MenuType.Resmon);
				Assert.Equal(new[] { 54, 351, 353, 354, 355, 10, 6, 6, 6 }, Ui.Run(() => menu.ItemList.Select(i => i.Type).ToArray()));
				Ui.Pump(2500);
				var cpu = (List<float>)typeof(ResMonItem).GetField("_HisCpu", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				Assert.InRange(Ui.Run(() => cpu.Count), 1, 90);
				Assert.StartsWith("リソースモニター\r\nCPU ： ", Ui.Run(() => rm.TipString()));
			} finally { Ui.Exit(f); }
		}

		// The task list button opens the window list (none here) with the all-window operations.
		[Fact]
		public void TaskListMenuListsWindowsAndAllWindowOperations()
		{
			var f = Start(76);
			try {
				var btn = Ui.Run(() => f.BtnList.Single(b => b.Type == 111));
				Ui.Run(() => btn.ExecL(Point.Empty));
				var menu = Menu(CLaunchMenu.MenuType.Task);
				Assert.Equal(new[] { 54, 465, 6 }, Ui.Run(() => menu.ItemList.Select(i => i.Type).ToArray()));
			} finally { Ui.Exit(f); }
		}

		// A window row's close button sends the close and greys the row, whose buttons then do
		// nothing more.
		[Fact]
		public void WindowRowCloseDisablesTheRow()
		{
			var f = Start(76);
			try {
				var row = new FuncItem(f, 450, "&1 window", "", "", "") { Tag = (IntPtr)0x1234 };
				Ui.Run(() => f.ExecTaskWnd(new FuncItem(f, null, 455, "", "", "", "", row)));
				Assert.False(row.IsEnable);
				var tray = new FuncItem(f, null, 456, "", "", "", "", row);
				Ui.Run(() => f.ExecTaskWnd(tray));
				Assert.Null(typeof(CLaunchForm).GetField("_TrayList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
			} finally { Ui.Exit(f); }
		}

		// "To the tray" hides the window behind a tray icon item of its own; clicking that item
		// gives the window back.
		[Fact]
		public void WindowGoesToTrayAndComesBack()
		{
			var f = Start(76);
			try {
				var row = new FuncItem(f, 450, "&1 window", Application.ExecutablePath, "", "") { Tag = (IntPtr)0x1234 };
				Ui.Run(() => f.ExecTaskWnd(new FuncItem(f, null, 456, "", "", "", "", row)));
				var trays = (List<BaseItem>)typeof(CLaunchForm).GetField("_TrayList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				var ti = Assert.IsType<TaskTrayItem>(Assert.Single(trays));
				Assert.Equal("window", ti.Name);
				Assert.Equal((IntPtr)0x1234, ti.Tag);
				Ui.Run(() => ti.ExecL(Point.Empty));
				Assert.Empty(trays);
			} finally { Ui.Exit(f); }
		}
	}
}
