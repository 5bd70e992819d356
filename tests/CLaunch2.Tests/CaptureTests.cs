using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CLaunch2.Item;
using Xunit;

namespace CLaunch2.Tests
{
	// Screen capture and colour: the capture button's menu, trimming, painting, the spuit,
	// the colour history, the colour dialog, the ruler and the loupe, on the real Xvfb screen.
	public class CaptureTests
	{
		static object Static(string name) => typeof(ColPicItem).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		static ColPicScreen Scr => (ColPicScreen)Static("_ColPicScr");
		static void Call(object o, string name, params object[] args) =>
			o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

		// Starts the bar with the capture feature switched on through its settings menu entry (78).
		static CLaunchForm Start()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			Ui.Run(() => { new FuncItem(f, 78, "").ExecL(Point.Empty); f.CEnv.ColPicSoft = ""; });
			return f;
		}

		// Opens a capture tool as its menu entry does.
		static void Exec(CLaunchForm f, int type) => Ui.Run(() => new ColPicItem(f, type, "").ExecL(Point.Empty));

		// A left drag on the capture screen, with the real cursor moved as a user's mouse would.
		static void Drag(ColPicScreen scr, int x1, int y1, int x2, int y2) => Ui.Run(() => {
			Cursor.Position = scr.PointToScreen(new Point(x1, y1));
			Call(scr, "ColPicScreen_MouseDown", scr, new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
			System.Threading.Thread.Sleep(30);
			Cursor.Position = scr.PointToScreen(new Point(x2, y2));
			Call(scr, "ColPicScreen_MouseMove", scr, new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
			Call(scr, "ColPicScreen_MouseUp", scr, new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
		});

		static void Key(ColPicScreen scr, Keys k) => Ui.Run(() => Call(scr, "ColPicScreen_PreviewKeyDown", scr, new PreviewKeyDownEventArgs(k)));

		static Color ScreenPixel(Point p) => Ui.Run(() => {
			using (var b = new Bitmap(1, 1)) {
				using (var g = Graphics.FromImage(b)) g.CopyFromScreen(p, Point.Empty, new Size(1, 1));
				return b.GetPixel(0, 0);
			}
		});

		static string[] Captures() => Directory.GetFiles(Path.Combine(Ui.EnvDir, "capture"), "*.png");

		// Answers the next question box with Yes, as the user would.
		static void AnswerYes()
		{
			var t = new Timer { Interval = 100 };
			t.Tick += (s, e) => {
				var m = Application.OpenForms.OfType<MsgBox>().FirstOrDefault();
				if (m == null) return;
				t.Stop();
				((Button)typeof(MsgBox).GetField("BtnYes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m)).PerformClick();
			};
			t.Start();
		}

		// The capture button opens its menu: the tools, the capture folder and the colour history.
		[Fact]
		public void CaptureButtonOpensToolMenuWithHistory()
		{
			var f = Start();
			try {
				Ui.Run(() => f.CEnv.ColPicList.Add(Color.FromArgb(1, 2, 3)));
				var btn = Ui.Run(() => f.BtnList.OfType<ColPicItem>().Single());
				Ui.Run(() => btn.ExecL(Point.Empty));
				var menu = Ui.Run(() => CLaunchMenu.IsMenuAlive(CLaunchMenu.MenuType.ColPic).Single());
				Assert.Equal(new[] { 54, 272, 271, 276, 291, 10, 3, 10, 279, 10, 280 }, Ui.Run(() => menu.ItemList.Select(i => i.Type).ToArray()));
				Assert.Equal(Path.Combine(Ui.EnvDir, "capture"), Ui.Run(() => Path.GetFullPath(menu.ItemList.First(i => i.Type == 3).Path)));
				Assert.Equal("RGB(  1,  2,  3) #010203", Ui.Run(() => menu.ItemList.First(i => i.Type == 279).Name));
			} finally { Ui.Exit(f); }
		}

		// A dragged region saved with Ctrl+S is a PNG of that part of the screen in the capture folder.
		// A click that finds no window leaves the capture screen up.
		[Fact]
		public void TrimSavesRegionAsPngInCaptureFolder()
		{
			var f = Start();
			try {
				Exec(f, 272);
				var scr = Scr;
				Assert.NotNull(scr);
				Drag(scr, 5, 5, 5, 5);
				Assert.True(Ui.Run(() => scr.Visible));
				Drag(scr, 5, 5, 60, 40);
				var expect = ScreenPixel(new Point(10, 12));   // the bar's edge, inside the region
				Key(scr, Keys.S | Keys.Control);
				Assert.Null(Scr);
				var png = Assert.Single(Captures());
				using (var b = new Bitmap(png)) {
					Assert.Equal(new Size(55, 35), b.Size);
					Assert.Equal(expect.ToArgb(), b.GetPixel(5, 7).ToArgb());
				}
			} finally { Ui.Exit(f); }
		}

		// A trim after a delay: the capture is taken when the wait tip ends. "Repeat the last trim"
		// waits as long again and takes the same region, which Ctrl+V puts on a new memo.
		[Fact]
		public void DelayedTrimRepeatsRegionOntoMemo()
		{
			var f = Start();
			try {
				Exec(f, 273);   // 3 s: only the wait tip is shown
				Assert.Null(Scr);
				Ui.Run(() => Application.OpenForms.OfType<TipWnd>().Single().Close());   // the wait ends
				Drag(Scr, 20, 20, 120, 70);
				Key(Scr, Keys.C | Keys.Control);
				Assert.Null(Scr);

				Exec(f, 277);
				Assert.Null(Scr);
				Ui.Run(() => Application.OpenForms.OfType<TipWnd>().Single().Close());
				Assert.True(Ui.Run(() => Scr.DoneTrim));
				Assert.Equal(new Rectangle(20, 20, 100, 50), Ui.Run(() => Scr.TrimRect));
				Key(Scr, Keys.V | Keys.Control);
				Assert.Null(Scr);
				var memo = Ui.Run(() => Application.OpenForms.OfType<CLaunchMemo>().Single());
				Assert.Equal(new Size(100, 50), Ui.Run(() => memo.MemoDt.Bmp.Size));
			} finally { Ui.Exit(f); }
		}

		// P on a trimmed region opens the paint tool; a pen stroke can be undone and redone and is
		// in the saved image.
		[Fact]
		public void PaintToolDrawsOnTheCapture()
		{
			var f = Start();
			try {
				Exec(f, 272);
				var scr = Scr;
				Drag(scr, 50, 50, 300, 250);
				Key(scr, Keys.P);
				Assert.True(Ui.Run(() => scr.PToolMenu.Visible));
				Drag(scr, 60, 60, 250, 200);
				Assert.Single(Ui.Run(() => scr.Drawings));
				Key(scr, Keys.Z | Keys.Control);
				Assert.Empty(Ui.Run(() => scr.Drawings));
				Key(scr, Keys.Y | Keys.Control);
				Assert.Single(Ui.Run(() => scr.Drawings));
				Key(scr, Keys.S | Keys.Control);
				using (var b = new Bitmap(Assert.Single(Captures()))) {
					var mid = b.GetPixel(105, 80);   // the middle of the stroke from (10,10) to (200,150)
					Assert.True(mid.R > 200 && mid.G < 80 && mid.B < 80, mid.ToString());
				}
			} finally { Ui.Exit(f); }
		}

		// The spuit picks the screen colour under the cursor (shown in the loupe) into the history,
		// copies it as text, and the history is kept in claunch.xml.
		[Fact]
		public void SpuitPicksScreenColourIntoSavedHistory()
		{
			var f = Start();
			var expect = Color.Empty;
			try {
				var pt = Ui.Run(() => f.PointToScreen(new Point(2, 2)));
				Ui.Run(() => Cursor.Position = pt);
				expect = ScreenPixel(pt);
				Exec(f, 271);
				Assert.NotNull(Static("_ColPicLpe"));
				var scr = Scr;
				Ui.Run(() => Call(scr, "ColPicScreen_MouseDown", scr, new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0)));
				Assert.Null(Scr);
				Assert.Null(Static("_ColPicLpe"));
				Assert.Equal(new[] { expect.ToArgb() }, Ui.Run(() => f.CEnv.ColPicList.Select(c => c.ToArgb()).ToArray()));
				Assert.Equal(ColPicItem.ToColorStr(expect), Ui.Run(() => Clipboard.GetText()));
			} finally { Ui.Exit(f); }
			var g = Ui.StartForm();
			try {
				Assert.Equal(new[] { expect.ToArgb() }, Ui.Run(() => g.CEnv.ColPicList.Select(c => c.ToArgb()).ToArray()));
			} finally { Ui.Exit(g); }
		}

		// A history entry's buttons copy its RGB and HEX values; deleting removes that entry and
		// clearing empties the history, each after a Yes.
		[Fact]
		public void HistoryEntriesCopyDeleteAndClear()
		{
			var f = Start();
			try {
				Ui.Run(() => f.CEnv.ColPicList.AddRange(new[] { Color.FromArgb(255, 0, 16), Color.FromArgb(7, 12, 255) }));
				Ui.Run(() => f.ColPicBtn.ExecL(Point.Empty));
				var menu = Ui.Run(() => CLaunchMenu.IsMenuAlive(CLaunchMenu.MenuType.ColPic).Single());
				var entry = Ui.Run(() => menu.ItemList.First(i => i.Type == 279));
				Ui.Run(() => entry.CreatePart(menu));
				Ui.Run(() => entry.PartList.Single(p => p.Type == 282).ExecL(Point.Empty));
				Assert.Equal("255,0,16", Ui.Run(() => Clipboard.GetText()));
				Ui.Run(() => entry.PartList.Single(p => p.Type == 283).ExecL(Point.Empty));
				Assert.Equal("#FF0010", Ui.Run(() => Clipboard.GetText()));

				Ui.Run(() => { AnswerYes(); new ColPicItem(f, 281, "", entry, menu).ExecL(Point.Empty); });
				Assert.Equal(new[] { Color.FromArgb(7, 12, 255) }, Ui.Run(() => f.CEnv.ColPicList.ToArray()));
				Assert.Equal(1, Ui.Run(() => CLaunchMenu.IsMenuAlive(CLaunchMenu.MenuType.ColPic).Single().ItemList.Count(i => i.Type == 279)));
				Ui.Run(() => { AnswerYes(); new ColPicItem(f, 280, "", null, menu).ExecL(Point.Empty); });
				Assert.Empty(Ui.Run(() => f.CEnv.ColPicList));
			} finally { Ui.Exit(f); }
		}

		// The spuit row's palette button opens the colour dialog; OK puts its colour first in the
		// history.
		[Fact]
		public void ColourDialogOkAddsColourToHistory()
		{
			var f = Start();
			try {
				Ui.Run(() => f.CEnv.ColPicList.Add(Color.FromArgb(1, 2, 3)));
				Exec(f, 284);
				var dlg = Ui.Run(() => Application.OpenForms.OfType<DlgSelColor>().Single());
				Ui.Run(() => { dlg.Color = Color.FromArgb(10, 20, 30); Call(dlg, "BtnOk_Click", dlg, EventArgs.Empty); });
				Assert.Equal(new[] { Color.FromArgb(10, 20, 30), Color.FromArgb(1, 2, 3) }, Ui.Run(() => f.CEnv.ColPicList.ToArray()));
			} finally { Ui.Exit(f); }
		}

		// The ruler opens at the cursor, the wheel turns it upright, and it fits to the desktop.
		[Fact]
		public void RulerOpensTurnsAndFitsDesktop()
		{
			var f = Start();
			ColPicRuler rl = null;
			try {
				ColPicRuler.RulerVertical = false;
				ColPicRuler.RulerRect = Rectangle.Empty;
				Ui.Run(() => Cursor.Position = new Point(100, 200));
				Exec(f, 291);
				rl = (ColPicRuler)Static("_ColPicRlr");
				Assert.Equal(new Rectangle(100, 200, 500, 50), Ui.Run(() => rl.Bounds));
				Ui.Run(() => Call(rl, "ColPicRulero_MouseWheel", rl, new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120)));
				Assert.True(ColPicRuler.RulerVertical);
				Assert.Equal(new Rectangle(325, 0, 50, 500), Ui.Run(() => rl.Bounds));
				Ui.Run(() => rl.FitSize(true, rl.Location));
				Assert.Equal(Ui.Run(() => Screen.PrimaryScreen.WorkingArea.Height), Ui.Run(() => rl.Height));
			} finally {
				Ui.Run(() => rl?.Close());
				Ui.Exit(f);
			}
		}

		// The loupe magnifies the live screen around the cursor, also at the desktop's corner where
		// part of its view lies off the screen; a second call closes it.
		[Fact]
		public void LoupeShowsScreenAtCursorEvenAtDesktopCorner()
		{
			var f = Start();
			try {
				Ui.Run(() => Cursor.Position = new Point(0, 0));
				var expect = ScreenPixel(new Point(0, 0));
				Exec(f, 292);
				var lp = (ColPicLoupe)Static("_ColPicLpe");
				Assert.NotNull(lp);
				Assert.True(Ui.Run(() => lp.Visible));
				Assert.Equal(expect.ToArgb(), Ui.Run(() => lp.SpuitColor.ToArgb()));
				Exec(f, 292);
				Assert.Null(Static("_ColPicLpe"));
			} finally { Ui.Exit(f); }
		}
	}
}
