using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CLaunch2.Item;
using Xunit;

namespace CLaunch2.Tests
{
	public class ClipTests
	{
		// WM_CLIPBOARDUPDATE never arrives here: the form's own WndProc handler is given it.
		static void ClipboardUpdated(CLaunchForm f)
		{
			Ui.Run(() => {
				var m = Message.Create(f.Handle, 0x031D, IntPtr.Zero, IntPtr.Zero);
				typeof(CLaunchForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { m });
			});
		}

		// Starts a form with clipboard history switched on through its menu toggle (91), past the
		// 1 s in which the form ignores clipboard changes after it starts.
		static CLaunchForm StartWithClipChk()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			Ui.Run(() => { f.CEnv.ClipHisSave = true; new FuncItem(f, 91, "", "", "", "").ExecL(Point.Empty); });
			Ui.Pump(1000);
			return f;
		}

		static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

		// Answers the next modal dialog of type T once it shows (its own loop runs our code).
		internal static void WhenShown<T>(Action<T> act) where T : Form
		{
			new Thread(() => {
				for (int i = 0; i < 200; i++) {
					Thread.Sleep(50);
					if (Ui.Run(() => { var d = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible); if (d == null) return false; act(d); return true; }))
						return;
				}
			}) { IsBackground = true }.Start();
		}

		static ClipItem RItem(CLaunchForm f, ClipItem clip, int type) => (ClipItem)f.GetRMenuItemList(clip).First(i => i.Type == type);

		// Copy, record, save on exit, read back at the next start.
		[Fact]
		public void ClipboardChangeIsRecordedAndHistoryIsReadBackAtNextStart()
		{
			var f = StartWithClipChk();
			try {
				Ui.Run(() => Clipboard.SetText("first copy"));
				ClipboardUpdated(f);
				Assert.Equal("first copy", Ui.Run(() => f.ClipList[0].ClipTxt));
			} finally { Ui.Exit(f); }
			Assert.True(File.Exists(Path.Combine(Ui.EnvDir, "clip", "cliphist.dat")));

			var g = Ui.StartForm();
			try {
				Assert.Equal(new[] { "first copy" }, Ui.Run(() => g.ClipList.Select(c => c.ClipTxt).ToArray()));
			} finally { Ui.Exit(g); }
		}

		// The kinds of clipboard content and what each adds to the history.
		[Theory]
		[InlineData("text", 911, "abc")]
		[InlineData("long", 0, null)]
		[InlineData("files", 911, "/a.txt\r\n/b.txt")]
		public void ClipboardKindsRecorded(string kind, int type, string txt)
		{
			var f = StartWithClipChk();
			try {
				Ui.Run(() => {
					f.CEnv.ClipImg = true; f.CEnv.ClipPath = true; f.CEnv.ClipMaxLen = 10;
					if (kind == "text") Clipboard.SetText("abc");
					if (kind == "long") Clipboard.SetText("0123456789");
					if (kind == "files") Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, new[] { "/a.txt", "/b.txt" }));
				});
				ClipboardUpdated(f);
				var list = Ui.Run(() => f.ClipList.ToArray());
				if (type == 0) { Assert.Empty(list); return; }
				Assert.Equal(type, list[0].Type);
				Assert.Equal(txt, list[0].ClipTxt);
			} finally { Ui.Exit(f); }
		}

		// History menu: pages, search word, image filter and the two tabs.
		[Fact]
		public void ClipMenuPagesSearchFilterAndTabs()
		{
			var f = StartWithClipChk();
			try {
				Ui.Run(() => {
					for (int i = 0; i < 60; i++) f.ClipList.Add(new ClipItem(f, "item " + i));
					f.ClipList.Add(new ClipItem(f, new Bitmap(2, 2)));
					new FuncItem(f, 110, "", "", "", "").ExecL(new Point(100, 100));
				});
				Ui.Pump(100);
				var m = Ui.Run(() => f.CMenu);
				Assert.Equal(CLaunchMenu.MenuType.Clip, Ui.Run(() => m.IsMenuType));
				Assert.True(Ui.Run(() => m.PageMax) >= 2);
				Ui.Run(() => m.GetItem(957).ExecL(Point.Empty));
				Assert.Equal(2, Ui.Run(() => f.CMenu.PageNum));

				// search word: only matching text entries
				Ui.Run(() => Get<TextBox>(f.CMenu, "TbxSearch").Text = "item 42");
				Assert.Equal(new[] { "item 42" }, Ui.Run(() => f.CMenu.ItemList.OfType<ClipItem>().Where(c => c.Type == 911).Select(c => c.ClipTxt).ToArray()));
				Ui.Run(() => f.CMenu.ClsSearchTbx());

				// image filter: only the image
				Ui.Run(() => f.CMenu.GetItem(959).ExecL(Point.Empty));
				Assert.Equal(new[] { 912 }, Ui.Run(() => f.CMenu.ItemList.OfType<ClipItem>().Where(c => c.Type >= 911 && c.Type <= 916).Select(c => c.Type).ToArray()));

				// fixed-phrase tab, then back to the history tab
				Ui.Run(() => f.CMenu.GetItem(954).ExecL(Point.Empty));
				Assert.Equal(CLaunchMenu.MenuType.ClipFix, Ui.Run(() => f.CMenu.IsMenuType));
				Ui.Run(() => f.CMenu.GetItem(953).ExecL(Point.Empty));
				Assert.Equal(CLaunchMenu.MenuType.Clip, Ui.Run(() => f.CMenu.IsMenuType));
			} finally { Ui.Exit(f); }
		}

		// Pasting puts the (converted) text on the clipboard; Ctrl+V goes to the stand-in.
		[Theory]
		[InlineData(911, 0, "a\nb", "a\nb")]
		[InlineData(911, 933, "a\nb", "> a\n> b")]
		[InlineData(911, 941, "abC", "ABC")]
		[InlineData(911, 942, "abC", "abc")]
		[InlineData(911, 943, "ab1", "ａｂ１")]
		[InlineData(911, 944, "ａｂ１", "ab1")]
		[InlineData(911, 945, "カナ", "かな")]
		[InlineData(911, 946, "かな", "カナ")]
		[InlineData(914, 0, "@yyyy-@mm-@dd @d", "DATE")]
		[InlineData(916, 0, "a<tab>b<enter>", "b")]
		public void PasteVariantsPutTextOnClipboard(int type, int variant, string txt, string expect)
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					typeof(CLaunchForm).GetField("_FocusWnd", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, new IntPtr(1));
					var clip = new ClipItem(f, type, "", txt);
					f.ClipList.Add(clip);
					Assert.True(variant == 0 ? clip.ExecL(Point.Empty) : RItem(f, clip, variant).ExecL(Point.Empty));
				});
				Ui.Pump(400);
				if (expect == "DATE") expect = DateTime.Now.ToString("yyyy-MM-dd ") + DateTime.Now.Day;
				Assert.Equal(expect, Ui.Run(() => Clipboard.GetText()));
			} finally { Ui.Exit(f); }
		}

		// %s wrap (915): the target window's cut text (here put on the clipboard as it would) is
		// wrapped by the fixed phrase and pasted back.
		[Fact]
		public void PasteWrapTakesCutTextIntoPhrase()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					var clip = new ClipItem(f, 915, "", "<b>%s</b>");
					Clipboard.SetText("sel");
					var tm = new System.Windows.Forms.Timer { Tag = clip };
					typeof(CLaunchForm).GetMethod("TmClipSp2_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { tm, EventArgs.Empty });
				});
				Assert.Equal("<b>sel</b>", Ui.Run(() => Clipboard.GetText()));
			} finally { Ui.Exit(f); }
		}

		// Right-menu actions on a history entry: copy, to memo, lock, delete, fix as phrase
		// (clipfix.dat read back at the next start), clear.
		[Fact]
		public void ClipEntryActions()
		{
			var f = StartWithClipChk();
			try {
				ClipItem a = null, b = null;
				Ui.Run(() => {
					a = new ClipItem(f, "alpha"); b = new ClipItem(f, "beta");
					f.ClipList.Add(a); f.ClipList.Add(b);
					RItem(f, b, 934).ExecL(Point.Empty);
				});
				Assert.Equal("beta", Ui.Run(() => Clipboard.GetText()));
				Assert.Equal("beta", Ui.Run(() => f.ClipList[0].ClipTxt));

				// the program's own copy is not recorded again
				ClipboardUpdated(f);
				Assert.Equal(2, Ui.Run(() => f.ClipList.Count));

				Ui.Run(() => RItem(f, a, 939).ExecL(Point.Empty));
				Assert.Equal("alpha", Ui.Run(() => f.MemoBtn.MemoList.Last().MemoDt.Text));

				Ui.Run(() => new FuncItem(f, 110, "", "", "", "").ExecL(new Point(100, 100)));
				WhenShown<MsgBox>(d => d.DialogResult = DialogResult.Yes);
				Ui.Run(() => { var r = RItem(f, b, 936); r.PMenu = f.CMenu; r.ExecL(Point.Empty); });
				Assert.Equal(new[] { "alpha" }, Ui.Run(() => f.ClipList.Select(c => c.ClipTxt).ToArray()));

				Ui.Run(() => { var r = RItem(f, a, 935); r.PMenu = f.CMenu; r.ExecL(Point.Empty); });
				Assert.Equal(CLaunchMenu.MenuType.ClipFix, Ui.Run(() => f.CMenu.IsMenuType));

				// back on the history tab, which is reopened with the locked entry and its lock icon
				Ui.Run(() => { f.ClipList.Insert(0, new ClipItem(f, "gamma")); f.CMenu.GetItem(953).ExecL(Point.Empty); a.PMenu = f.CMenu; RItem(f, a, 940).ExecL(Point.Empty); });
				Assert.True(Ui.Run(() => a.Lock));
				Assert.Equal("alpha", Ui.Run(() => f.ClipList[0].ClipTxt));

				WhenShown<MsgBox>(d => d.DialogResult = DialogResult.Yes);
				Ui.Run(() => { var c = new ClipItem(f, 931, "", '-'); c.PMenu = f.CMenu; c.ExecL(Point.Empty); });
				Assert.Equal(new[] { "alpha" }, Ui.Run(() => f.ClipList.Select(c => c.ClipTxt).ToArray()));
			} finally { Ui.Exit(f); }

			var g = Ui.StartForm();
			try {
				Assert.Equal(new[] { 913 }, Ui.Run(() => g.CEnv.ClipfixList.Select(c => c.Type).ToArray()));
				Assert.Equal("alpha", Ui.Run(() => g.CEnv.ClipfixList[0].ClipTxt));
			} finally { Ui.Exit(g); }
		}
	}
}
