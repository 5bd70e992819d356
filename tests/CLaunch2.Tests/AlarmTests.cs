/*
 * Drives the alarm feature of CLaunchForm through its real forms, reaching private fields and
 * handlers by reflection. The tests check that alarms edited on the settings page are saved and
 * read back on the next start, and that alarms fire at their minute or at start with each action.
 * They also check that a countdown started from the alarm button's menu fires once. Each test
 * starts with Ui.CleanEnv, does its UI work inside Ui.Run and ends with Ui.Exit in a finally
 * block. The firing tests close message boxes and tips before and after, because these modeless
 * windows outlast a test in Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CLaunch2.Item;
using Xunit;
using Alarm = CLaunch2.Item.AlarmItem.Alarm;

namespace CLaunch2.Tests
{
	public class AlarmTests
	{
		/// <summary>
		/// Lets the helpers reach private members as well as public instance fields and methods.
		/// </summary>
		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		/// <summary>
		/// If no field has this name, GetField returns null and the call throws
		/// NullReferenceException.
		/// </summary>
		static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

		static void Set(object o, string name, object v) => o.GetType().GetField(name, Any).SetValue(o, v);

		/// <summary>
		/// Event handlers are invoked directly, with null or the form as sender.
		/// </summary>
		static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);

		// Runs a page button that opens DlgAlarm modally; fill runs inside the dialog's loop,
		// then the dialog's OK button closes it.
		static void WithDlgAlarm(Action click, Action<DlgAlarm> fill)
		{
			// click shows the dialog modally and does not return until it closes, so fill can only
			// run from a timer ticking in the dialog's own message loop; polling every 50 ms waits
			// until the dialog is visible.
			var tm = new System.Windows.Forms.Timer { Interval = 50 };
			tm.Tick += (s, e) => {
				var dlg = Application.OpenForms.OfType<DlgAlarm>().FirstOrDefault();
				if (dlg == null || !dlg.Visible) return;
				// Stopping before fill keeps a later tick from filling and confirming a dialog a
				// second time.
				tm.Stop();
				fill(dlg);
				Call(dlg, "BtnOk_Click", null, EventArgs.Empty);
			};
			tm.Start();
			click();
			// click has returned by now, so the dialog is closed and the timer is no longer
			// needed.
			tm.Dispose();
		}

		// Messages the alarms have shown (MsgBox is modeless).
		static List<string> MsgBoxTexts() =>
			Ui.Run(() => Application.OpenForms.OfType<MsgBox>().Select(m => string.Join(" ", m.Controls.Cast<Control>().SelectMany(Texts))).ToList());

		/// <summary>
		/// Yields a control's text and then the texts of all its descendants, depth first.
		/// </summary>
		static IEnumerable<string> Texts(Control c) => new[] { c.Text }.Concat(c.Controls.Cast<Control>().SelectMany(Texts));

		// Closes the message boxes and tips left open (also by earlier tests).
		static void CloseMsgBoxes() => Ui.Run(() => {
			// ToList takes a copy first, because closing a form removes it from
			// Application.OpenForms while the loop is still enumerating it.
			foreach (var m in Application.OpenForms.Cast<Form>().Where(m => m is MsgBox || m is TipWnd).ToList()) m.Close();
		});

		// Lets the clock's per-minute pass run now, as when the minute turns.
		static void MinutePasses(CLaunchForm f) => Ui.Run(() => {
			Set(f, "_PrevTime", DateTime.Now.AddMinutes(-1));
			Call(f, "TmClock_Tick", f, EventArgs.Empty);
		});

		// Settings › アラーム: an alarm is added, copied and edited through DlgAlarm; OK stores the
		// list in claunch.xml and the next start reads it back.
		[Fact]
		public void AlarmsAddedCopiedEditedSavedAndReadBack()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => f.DlgCEnv(DlgEnv.EPNAME_ALARM));
				Ui.Pump(200);
				var dlg = Ui.Run(() => Get<DlgEnv>(f, "_DlgEnv"));
				var page = Ui.Run(() => Get<EnvPage.EnvPageAlarm>(dlg, "EPAlarm"));
				var lvw = Ui.Run(() => Get<ListViewEx>(page, "LvwAlarm"));
				Ui.Run(() => {
					Get<CheckBox>(page, "ChkUseAlarm").Checked = true;
					// Adds a weekly alarm for the days ticked by ChkWeek1 and ChkWeek5 (shown as
					// 月・金) at 07:30, using the first action with the text "wake up".
					WithDlgAlarm(() => Call(page, "BtnAddAlarm_Click", null, EventArgs.Empty), d => {
						Get<RadioButton>(d, "RdoDayWeek").Checked = true;
						Get<CheckBox>(d, "ChkWeek1").Checked = true;
						Get<CheckBox>(d, "ChkWeek5").Checked = true;
						Get<NumericUpDown>(d, "NudHour").Value = 7;
						Get<NumericUpDown>(d, "NudMin").Value = 30;
						Get<ComboBox>(d, "CmbAct").SelectedIndex = 0;
						Get<TextBox>(d, "TbxActPath").Text = "wake up";
					});
					// Copies the new alarm and turns the copy into a repeat every 1 hour 15
					// minutes; the weekdays and the action carry over.
					WithDlgAlarm(() => Call(page, "BtnCpyAlarm_Click", null, EventArgs.Empty), d => {
						Get<RadioButton>(d, "RdoTimeSpan").Checked = true;
						Get<NumericUpDown>(d, "NudHour").Value = 1;
						Get<NumericUpDown>(d, "NudMin").Value = 15;
					});
					// Row 0 is the original alarm, which the double-click edits to the second
					// action with a path.
					lvw.SelectItem(0);
					WithDlgAlarm(() => Call(page, "LvwAlarm_DoubleClick", null, EventArgs.Empty), d => {
						Get<ComboBox>(d, "CmbAct").SelectedIndex = 1;
						Get<TextBox>(d, "TbxActPath").Text = "/bin/true";
					});
				});
				Assert.Equal(new[] { "毎週 月・金 07:30", "毎週 月・金 1時間15分毎" },
					Ui.Run(() => lvw.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
				Ui.Run(() => Call(dlg, "BtnOk_Click", null, EventArgs.Empty));
				Ui.Pump(200);
				Assert.True(Ui.Run(() => f.BtnList.Any(b => b is AlarmItem)));
			} finally {
				Ui.Exit(f);
			}
			var g = Ui.StartForm();
			try {
				// After the restart the edited original is first (time of day, action 1,
				// "/bin/true") and the copy second (span, action 0, "wake up"). Weeks indices 1
				// and 5 are the days set through ChkWeek1 and ChkWeek5.
				var list = Ui.Run(() => g.CEnv.AlarmList.ToList());
				Assert.True(Ui.Run(() => g.CEnv.UseAlarm));
				Assert.Equal(2, list.Count);
				Assert.Equal(new[] { Alarm.TM_TIME, Alarm.TM_SPAN }, list.Select(a => a.TimeId));
				Assert.Equal(new[] { 1, 0 }, list.Select(a => a.ActId));
				Assert.Equal(new[] { "/bin/true", "wake up" }, list.Select(a => a.ActPath));
				Assert.All(list, a => Assert.Equal(new[] { false, true, false, false, false, true, false }, a.Weeks));
				Assert.Equal(new[] { 7, 1 }, list.Select(a => a.Hour));
				Assert.Equal(new[] { 30, 15 }, list.Select(a => a.Min));
			} finally {
				Ui.Exit(g);
			}
		}

		// At its minute the clock's per-minute pass fires an alarm once, doing what its action
		// says: message box, program, sound with message (no media player here: an error tip),
		// toast.
		[Fact]
		public void AlarmFiresAtItsMinuteWithItsAction()
		{
			Ui.CleanEnv();
			CloseMsgBoxes();
			string marker = Path.Combine(Ui.EnvDir, "alarm-ran.txt");
			string script = Path.Combine(Ui.EnvDir, "alarm-prog.sh");
			File.Delete(marker);
			// When run, the script writes the marker file; chmod makes it executable so the
			// program action can start it.
			File.WriteAllText(script, "#!/bin/sh\necho ran > '" + marker + "'\n");
			Ui.Run(() => System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit());
			var f = Ui.StartForm();
			try {
				while (DateTime.Now.Second >= 58) Thread.Sleep(500);
				var now = DateTime.Now;
				Ui.Run(() => {
					f.CEnv.UseAlarm = true;
					// Four alarms match now, with actions 0, 1, 3 and 4. The one an hour later and
					// the unchecked one must not fire.
					f.CEnv.AlarmList = new List<Alarm> {
						new Alarm { Hour = now.Hour, Min = now.Minute, ActId = 0, ActPath = "stand up" },
						new Alarm { Hour = now.Hour, Min = now.Minute, ActId = 1, ActPath = script },
						new Alarm { Hour = now.Hour, Min = now.Minute, ActId = 3, ActPath = "/nonexistent/bell.wav" },
						new Alarm { Hour = now.Hour, Min = now.Minute, ActId = 4, ActPath = "stretch" },
						new Alarm { Hour = (now.Hour + 1) % 24, Min = now.Minute, ActId = 0, ActPath = "later" },
						new Alarm { Chk = false, Hour = now.Hour, Min = now.Minute, ActId = 0, ActPath = "off" },
					};
					f.OnAlarm(true, true);
				});
				MinutePasses(f);
				// A second pass within the same minute must not fire anything again; the exact
				// counts below show each alarm fired once.
				MinutePasses(f);
				Ui.Pump(500);
				var texts = MsgBoxTexts();
				// One box is action 0's "stand up"; the other is the sound action's message,
				// titled with the alarm's daily time.
				Assert.Equal(2, texts.Count);
				Assert.Single(texts, t => t.Contains("stand up"));
				Assert.Single(texts, t => t.Contains("アラーム（毎日 " + now.ToString("HH:mm") + "）"));
				var tips = Ui.Run(() => Application.OpenForms.OfType<TipWnd>().Select(t => Get<string>(t, "_TipText")).ToList());
				// One tip is action 4's toast "stretch"; the other is the error from playing the
				// missing sound file.
				Assert.Equal(2, tips.Count);
				Assert.Contains("stretch", tips);
				Assert.Contains(tips, t => t.Contains("Util.WmpPlay") && t.Contains("bell.wav"));
				// The script runs as a separate process, so the marker is polled for up to 2
				// seconds (40 × 50 ms).
				for (int i = 0; i < 40 && !File.Exists(marker); i++) Thread.Sleep(50);
				Assert.True(File.Exists(marker));
			} finally {
				CloseMsgBoxes();
				Ui.Exit(f);
			}
		}

		// Alarms whose time is "at start" fire when the program starts, and only those.
		[Fact]
		public void StartupAlarmFiresAtStart()
		{
			Ui.CleanEnv();
			CloseMsgBoxes();
			var f = Ui.StartForm();
			Ui.Run(() => {
				f.CEnv.UseAlarm = true;
				// Only the checked start alarm may show a message. The unchecked one and the one
				// two hours ahead must stay silent.
				f.CEnv.AlarmList = new List<Alarm> {
					new Alarm { TimeId = Alarm.TM_START, ActPath = "good morning" },
					new Alarm { TimeId = Alarm.TM_START, Chk = false, ActPath = "disabled" },
					new Alarm { Hour = (DateTime.Now.Hour + 2) % 24, ActPath = "not now" },
				};
			});
			Ui.Exit(f);
			var g = Ui.StartForm();
			try {
				// Start alarms fire as the second form starts; pumping lets their message boxes
				// appear.
				Ui.Pump(300);
				var texts = MsgBoxTexts();
				Assert.Single(texts);
				Assert.Contains("good morning", texts[0]);
			} finally {
				CloseMsgBoxes();
				Ui.Exit(g);
			}
		}

		// The alarm button's menu starts a countdown; when it runs out it fires once and stops.
		[Fact]
		public void CountdownTimerFromButtonMenuFiresOnce()
		{
			Ui.CleanEnv();
			CloseMsgBoxes();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => { new FuncItem(f, 74, "").ExecL(Point.Empty); f.InitBtnList(true); });
				var btn = Ui.Run(() => f.BtnList.OfType<AlarmItem>().Single());
				Ui.Run(() => btn.BtnExec(MouseButtons.Left, Point.Empty));
				Ui.Pump(100);
				// The left click opens the button's menu as LMenu, and the one-minute timer entry
				// is run from it.
				var start = Ui.Run(() => f.LMenu.ItemList.First(i => i.Name == "1 分タイマー"));
				Ui.Run(() => start.MenuExec(MouseButtons.Left, Point.Empty));
				Assert.True(Ui.Run(() => f.CEnv.AlmCdt.Chk));
				Assert.Contains("タイマー停止", Ui.Run(() => btn.GetMenuItemList()[0].Name));

				// A tick before the countdown ends must show nothing.
				Ui.Run(() => Call(f, "TmClock_Tick", f, EventArgs.Empty));
				Assert.Empty(MsgBoxTexts());
				// Moving the end a minute into the past makes the next tick fire. The second tick
				// checks that it does not fire again and that Chk has been cleared.
				Ui.Run(() => f.CEnv.AlmCdt.Date = DateTime.Now.AddMinutes(-1));
				Ui.Run(() => Call(f, "TmClock_Tick", f, EventArgs.Empty));
				Ui.Run(() => Call(f, "TmClock_Tick", f, EventArgs.Empty));
				var texts = MsgBoxTexts();
				Assert.Single(texts);
				Assert.Contains("1 分が経過しました", texts[0]);
				Assert.False(Ui.Run(() => f.CEnv.AlmCdt.Chk));
			} finally {
				CloseMsgBoxes();
				Ui.Exit(f);
			}
		}
	}
}
