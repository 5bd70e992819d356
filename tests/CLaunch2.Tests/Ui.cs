using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CLaunch2.Tests
{
	// Test helper: runs test code on one UI thread with a message loop, as Program.Main's thread is
	// for the program, and prepares the settings folder (the exe folder, as on a first start).
	public static class Ui
	{
		static Control _Ctl = Start();

		static Control Start()
		{
			Control ctl = null;
			var ready = new ManualResetEvent(false);
			var th = new Thread(() => {
				ctl = new Control();
				var h = ctl.Handle;
				ready.Set();
				// Application.Exit (the program's own exit path) ends a loop; the next one starts,
				// with the UI thread's context again, as the program's background workers need.
				while (true) {
					SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
					Application.Run();
				}
			});
			th.SetApartmentState(ApartmentState.STA);
			th.IsBackground = true;
			th.Start();
			ready.WaitOne();
			return ctl;
		}

		public static T Run<T>(Func<T> f)
		{
			T ret = default(T);
			Exception err = null;
			_Ctl.Invoke((Action)(() => {
				try {
					if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
						SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
					ret = f();
				} catch (Exception ex) { err = ex; }
			}));
			if (err != null) throw new Exception(err.GetType().Name + ": " + err.Message, err);
			return ret;
		}

		public static void Run(Action a) => Run(() => { a(); return 0; });

		// Lets the UI thread handle its queued messages and timers for the given time.
		public static void Pump(int ms)
		{
			var end = DateTime.Now.AddMilliseconds(ms);
			do {
				Run(() => Application.DoEvents());
				Thread.Sleep(20);
			} while (DateTime.Now < end);
		}

		// The folder the program keeps its settings in (no globalsetting.xml: the exe folder).
		public static string EnvDir => Application.StartupPath;

		// Removes what an earlier start wrote, so that the next form starts as on a first start.
		public static void CleanEnv()
		{
			foreach (var f in new[] { "claunch.xml", "itemlist.xml", "holdlist.xml", "histlist.xml", "globalsetting.xml" })
				File.Delete(Path.Combine(EnvDir, f));
			foreach (var d in new[] { "clip", "memo", "cal", "backup", "log", "capture", "icon" })
				if (Directory.Exists(Path.Combine(EnvDir, d))) Directory.Delete(Path.Combine(EnvDir, d), true);
		}

		// Starts the main form the way Program.Main does, on the UI thread.
		public static CLaunchForm StartForm()
		{
			var f = Run(() => { var cf = new CLaunchForm(); cf.Show(); return cf; });
			Pump(300);
			return f;
		}

		// Ends the form through the program's own exit path (saves the settings).
		public static void Exit(CLaunchForm f)
		{
			Run(() => f.AppExit(0, false));
			Pump(100);
		}
	}
}
