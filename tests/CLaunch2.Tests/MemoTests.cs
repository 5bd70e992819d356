/*
 * Drives memo windows of the launcher form through their menu entries and private event handlers,
 * then restarts the form to check that what was saved on exit is loaded again. Each test begins
 * with Ui.CleanEnv, starts a form, runs every step on the UI thread through Ui.Run, and calls
 * Ui.Exit in a finally block, so the memo files are written before a second Ui.StartForm reads
 * them. Private fields and handlers are reached by reflection through Get and Call, and Exec runs
 * a memo menu entry through its ExecL.
 */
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
	public class MemoTests
	{
		/// <summary>
		/// Matches non-public instance members only, so a public or static name is not found,
		/// GetField returns null and Get throws.
		/// </summary>
		const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;

		/// <summary>
		/// A renamed field makes GetField return null, so the test fails here with a
		/// NullReferenceException.
		/// </summary>
		static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Priv).GetValue(o);
		/// <summary>
		/// Exceptions thrown inside the invoked handler reach the test wrapped in a
		/// TargetInvocationException.
		/// </summary>
		static void Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Priv).Invoke(o, args);

		// The memo menu entry acting on memo cm (null: the bar's memo menu).
		static bool Exec(CLaunchForm f, CLaunchMemo cm, int type, object tag = null)
		{
			// With no memo, a fresh entry with a null memo is built. With a memo, the entries from
			// both GetRMenuItemList(true) and GetRMenuItemList(false) are searched for the first
			// one of that type, so the menu's own Tag is kept. A new entry bound to cm is built
			// only when neither list has one.
			var mi = cm == null ? new MemoItem(f, null, type, "") : (MemoItem)cm.GetRMenuItemList(true).Concat(cm.GetRMenuItemList(false)).FirstOrDefault(i => i.Type == type) ?? new MemoItem(f, cm, type, "");
			// The Tag is replaced only when one is passed, for example the design index 1 for 208
			// or a MemoParts for 212.
			if (tag != null) mi.Tag = tag;
			return mi.ExecL(Point.Empty);
		}

		/// <summary>
		/// The list is copied on the UI thread, so later enumeration never touches the live list
		/// from the test thread.
		/// </summary>
		static CLaunchMemo[] Memos(CLaunchForm f) => Ui.Run(() => f.MemoBtn.MemoList.ToArray());

		// New memo (201), typed text and a second tab; written on exit and read back at the next start.
		[Fact]
		public void NewMemoWithTabsIsSavedAndReadBackAtNextStart()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				// Exec with a null memo stands for the bar's memo menu. Single then requires that
				// exactly one memo exists.
				Ui.Run(() => Exec(f, null, 201));
				var cm = Memos(f).Single();
				Ui.Run(() => {
					Assert.True(cm.EditMode);
					Get<TextBox>(cm, "TbxMemo").Text = "first page";
					// After CreatePage, the same TbxMemo text box holds the new page, so the next
					// assignment fills the second page.
					Call(cm, "CreatePage");
					Get<TextBox>(cm, "TbxMemo").Text = "second page";
					Exec(f, cm, 215);
					Exec(f, cm, 202);
				});
			} finally { Ui.Exit(f); }
			// Both pages are expected to be saved in one file under memo.
			Assert.Single(Directory.GetFiles(Path.Combine(Ui.EnvDir, "memo"), "*.xml"));

			var g = Ui.StartForm();
			try {
				var cm = Memos(g).Single();
				// The second page is expected at index 0 and is the current page after the
				// restart.
				Assert.Equal(new[] { "second page", "first page" }, Ui.Run(() => cm.MemoDt.Memos.Select(m => m.Text).ToArray()));
				Assert.Equal(0, Ui.Run(() => cm.MemoDt.CurPageId));
			} finally { Ui.Exit(g); }
		}

		// A tab dragged out of its memo becomes a new memo that is kept at the next start.
		[Fact]
		public void TabDraggedOutBecomesNewMemo()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var cm = Ui.Run(() => f.MemoAdd(new Point(100, 100), "one"));
				Ui.Run(() => {
					// RecalcParts rebuilds _PartsList, so a tab rectangle for the new page 1
					// exists before the hit point is taken from it.
					cm.MemoDt.Memos.Add(new CLaunchMemo.MemoText { Text = "two" });
					cm.MemoDt.CurPageId = 1;
					cm.RecalcParts();
					var tab = Get<System.Collections.Generic.List<CLaunchMemo.MemoParts>>(cm, "_PartsList").First(p => p.Type == (int)CLaunchMemo.MemoActType.タブ && p.PageId == 1);
					// Aims at the tab's centre. A rect at X=50, Y=0, W=40, H=20 gives (70, 10).
					var at = new Point(tab.Rect.X + tab.Rect.Width / 2, tab.Rect.Y + tab.Rect.Height / 2);
					// Moves the real cursor as well, so it agrees with the coordinates passed in
					// the event arguments.
					Cursor.Position = cm.PointToScreen(at);
					Call(cm, "CLaunchMemo_MouseDown", cm, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
					Cursor.Position = new Point(600, 500);
					var to = cm.PointToClient(Cursor.Position);
					Call(cm, "CLaunchMemo_MouseMove", cm, new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
					// The form must report a drag before the button is released.
					Assert.True(f.IsMemoDraging);
					Call(cm, "CLaunchMemo_MouseUp", cm, new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
				});
				// Each memo's pages are joined with "|". Getting "one" and "two" rather than
				// "one|two" shows the tab left its memo.
				Assert.Equal(new[] { "one", "two" }, Memos(f).Select(m => Ui.Run(() => string.Join("|", m.MemoDt.Memos.Select(t => t.Text)))).ToArray());
			} finally { Ui.Exit(f); }

			var g = Ui.StartForm();
			try {
				// Sorted because only the set of texts is checked after the restart, not the load
				// order.
				Assert.Equal(new[] { "one", "two" }, Memos(g).Select(m => Ui.Run(() => m.MemoDt.Text)).OrderBy(s => s).ToArray());
			} finally { Ui.Exit(g); }
		}

		// An image with a drawing on it: the drawing is burnt in and the PNG read back at the next start.
		[Fact]
		public void PaintedImageIsSavedAndReadBack()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					var bmp = new Bitmap(40, 30);
					using (var gr = Graphics.FromImage(bmp)) gr.Clear(Color.White);
					var cm = f.MemoAdd(new Point(100, 100), bmp);
					cm.ChgEditMode(true);
					// The stroke runs from x 0 to 39 along row 10, which spans the 40-pixel width,
					// so pixel (20, 10) lies on it.
					var id = new DrawItem.ImgDrawing(2, 0, 0, 5, Color.Red, 0) { DrawPts = new System.Collections.Generic.List<Point> { new Point(0, 10), new Point(39, 10) } };
					cm.MemoDt.Drawings = new System.Collections.Generic.List<DrawItem.ImgDrawing> { id };
					// Leaving edit mode with the drawing set is the step whose result the restart
					// checks.
					cm.ChgEditMode(false);
				});
			} finally { Ui.Exit(f); }

			var g = Ui.StartForm();
			try {
				var bmp = Ui.Run(() => Memos(g).Single().MemoDt.Bmp);
				Assert.Equal(new Size(40, 30), bmp.Size);
				// Compared through ToArgb, because Color equality also compares names.
				Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(20, 10).ToArgb());
			} finally { Ui.Exit(g); }
		}

		// Copy the text (212) and copy a link found in it.
		[Fact]
		public void MemoTextCopiedToClipboard()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var cm = Ui.Run(() => f.MemoAdd(new Point(100, 100), "see http://127.0.0.1/x"));
				Ui.Run(() => Exec(f, cm, 212));
				Assert.Equal("see http://127.0.0.1/x", Ui.Run(() => Clipboard.GetText()));
				// A MemoParts as the Tag narrows the copy to the link alone.
				Ui.Run(() => Exec(f, cm, 212, new CLaunchMemo.MemoParts(211, "http://127.0.0.1/x")));
				Assert.Equal("http://127.0.0.1/x", Ui.Run(() => Clipboard.GetText()));
				// Ctrl+A leaves the selection's end open; Shift+Right and Shift+Left then move it
				// from the last character, and Ctrl+C copies the selection.
				Ui.Pump(100);
				Ui.Run(() => {
					foreach (var k in new[] { Keys.Control | Keys.A, Keys.Shift | Keys.Right, Keys.Shift | Keys.Left, Keys.Control | Keys.C })
						Call(cm, "CLaunchMemo_PreviewKeyDown", cm, new PreviewKeyDownEventArgs(k));
				});
				// The text has 22 characters. Moving the selection end right and back left leaves
				// the last one out, so the first 21 are copied.
				Assert.Equal("see http://127.0.0.1/", Ui.Run(() => Clipboard.GetText()));
			} finally { Ui.Exit(f); }
		}

		// Design (208), kept at the next start; then window mode (224) alone, kept at the start after.
		[Fact]
		public void DesignAndWindowModeKept()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var cm = Ui.Run(() => f.MemoAdd(new Point(100, 100), "x"));
				// The Tag 1 selects SystemDesigns[1].
				Ui.Run(() => Exec(f, cm, 208, 1));
				Assert.Equal(CLaunchMemo.SystemDesigns[1].ColorBack, Ui.Run(() => cm.MemoDt.ColorBack));
			} finally { Ui.Exit(f); }
			var g = Ui.StartForm();
			try {
				var cm = Memos(g).Single();
				// After reloading, the colour is compared by ARGB value only.
				Assert.Equal(CLaunchMemo.SystemDesigns[1].ColorBack.ToArgb(), Ui.Run(() => cm.MemoDt.ColorBack.ToArgb()));
				Ui.Run(() => Exec(g, cm, 224));
			} finally { Ui.Exit(g); }
			var h = Ui.StartForm();
			try {
				Assert.Equal(2, Ui.Run(() => Memos(h).Single().MemoDt.WndMode));
			} finally { Ui.Exit(h); }
		}

		// Delete (204) from the memo's open menu to the recycle folder, restore it in the memo
		// settings; kept at the next start.
		[Fact]
		public void DeletedMemoRestoredFromRecycle()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var cm = Ui.Run(() => f.MemoAdd(new Point(100, 100), "keep me"));
				// The handler is registered before the confirmation shows, because a modal box
				// would block the Ui.Run that raised it.
				ClipTests.WhenShown<MsgBox>(d => d.DialogResult = DialogResult.Yes);
				// The menu is opened first, so Exec finds entry 204 in the memo's own menu.
				Ui.Run(() => { cm.OpenRMenu(new Point(120, 120)); Exec(f, cm, 204); });
				Assert.Empty(Memos(f));
				Assert.Single(Directory.GetFiles(Path.Combine(Ui.EnvDir, "memo", "recycle"), "*.xml"));

				// Registered before Exec 205 opens the settings dialog. It selects the last tab
				// and the first log row, confirms the restore, then closes with Cancel.
				ClipTests.WhenShown<DlgMemoEnv>(d => {
					var tab = Get<TabControl>(d, "TabEnv");
					tab.SelectedIndex = tab.TabCount - 1;
					var lv = Get<ListView>(d, "LvwLog");
					lv.Items[0].Selected = true;
					ClipTests.WhenShown<MsgBox>(x => x.DialogResult = DialogResult.Yes);
					Call(d, "BtnRecovery_Click", null, EventArgs.Empty);
					d.DialogResult = DialogResult.Cancel;
				});
				Ui.Run(() => Exec(f, null, 205));
				Assert.Equal(new[] { "keep me" }, Memos(f).Select(m => Ui.Run(() => m.MemoDt.Text)).ToArray());
				// A restored memo must leave the recycle folder empty.
				Assert.Empty(Directory.GetFiles(Path.Combine(Ui.EnvDir, "memo", "recycle"), "*.xml"));
			} finally { Ui.Exit(f); }

			var g = Ui.StartForm();
			try {
				Assert.Equal(new[] { "keep me" }, Memos(g).Select(m => Ui.Run(() => m.MemoDt.Text)).ToArray());
			} finally { Ui.Exit(g); }
		}

		// Duplicate (203): a second memo with the same text, kept at the next start.
		[Fact]
		public void DuplicatedMemoKept()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var cm = Ui.Run(() => f.MemoAdd(new Point(100, 100), "twin"));
				Ui.Run(() => Exec(f, cm, 203));
				Assert.Equal(2, Memos(f).Length);
			} finally { Ui.Exit(f); }
			var g = Ui.StartForm();
			try {
				Assert.Equal(new[] { "twin", "twin" }, Memos(g).Select(m => Ui.Run(() => m.MemoDt.Text)).ToArray());
			} finally { Ui.Exit(g); }
		}

		// Memo settings (205): font chosen in DlgSelFont and window mode, applied to the memo.
		[Fact]
		public void MemoSettingsDialogAppliesFontAndMode()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var cm = Ui.Run(() => f.MemoAdd(new Point(100, 100), "x"));
				ClipTests.WhenShown<DlgMemoEnv>(d => {
					ClipTests.WhenShown<DlgSelFont>(s => {
						var lb = Get<ListBox>(s, "LbxFont");
						lb.SelectedIndex = lb.Items.Count - 1;
						Call(s, "BtnOk_Click", null, EventArgs.Empty);
					});
					Call(d, "BtnMemoFont_Click", null, EventArgs.Empty);
					Get<ComboBox>(d, "CmbWndMode").SelectedIndex = 2;
					Call(d, "BtnOk_Click", null, EventArgs.Empty);
				});
				// A fresh DlgSelFont lists the same fonts, so its last entry names the font picked
				// inside the dialog.
				var want = Ui.Run(() => { var lb = new DlgSelFont(null); return ((ListBox)typeof(DlgSelFont).GetField("LbxFont", Priv).GetValue(lb)).Items.Cast<object>().Last().ToString(); });
				Ui.Run(() => Exec(f, cm, 205));
				Assert.Equal(want, Ui.Run(() => cm.MemoDt.MemoFontPrm.Name));
				Assert.Equal(2, Ui.Run(() => cm.MemoDt.WndMode));
			} finally { Ui.Exit(f); }
		}
	}
}
