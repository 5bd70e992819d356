using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CLaunch2.Item;
using Xunit;

namespace CLaunch2.Tests
{
	// Launcher items and menus: the item tree is written by the program (CLaunchEnv.WriteXml_ItemList)
	// and read back by a new start, and menus are used through their own mouse and drag handlers.
	public class LauncherTests
	{
		#region helpers
		static readonly BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;

		// A folder of the test's own, emptied first.
		static string Dir(string name)
		{
			var d = Path.Combine(Ui.EnvDir, "lt", name);
			if (Directory.Exists(d)) Directory.Delete(d, true);
			Directory.CreateDirectory(d);
			return d;
		}

		static BaseItem Itm(int type, string name, string path = "", string prm = "") => new BaseItem(null, type, name, path, "", prm);

		static BaseItem Grp(int type, string name, params BaseItem[] kids)
		{
			var g = Itm(type, name);
			g.ItemList = kids.ToList();
			return g;
		}

		// Writes the items as the program does, then starts the form that reads them.
		static CLaunchForm Start(params BaseItem[] items)
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			Ui.Run(() => { f.CEnv.ItemList.AddRange(items); f.CEnv.WriteXml_ItemList(); });
			Ui.Exit(f);
			return Ui.StartForm();
		}

		static void Mouse(Control c, string evt, MouseButtons b, Point p) =>
			typeof(Control).GetMethod("On" + evt, NP).Invoke(c, new object[] { new MouseEventArgs(b, evt == "MouseMove" ? 0 : 1, p.X, p.Y, 0) });

		static Point Mid(Rectangle r) => new Point(r.X + r.Width / 2, r.Y + r.Height / 2);

		static void Click(Control c, Point p, MouseButtons b = MouseButtons.Left)
		{
			Cursor.Position = c.PointToScreen(p);
			Mouse(c, "MouseDown", b, p);
			Mouse(c, "MouseUp", b, p);
		}

		static Rectangle Rect(CLaunchMenu m, BaseItem i) { var r = i.MenuRect; r.Offset(m.OffsetX, m.OffsetY); return r; }

		static BaseItem Find(CLaunchMenu m, Func<BaseItem, bool> p) =>
			m.ItemList.Concat(m.ItemList.Where(i => i.PartList != null).SelectMany(i => i.PartList)).First(p);

		// Clicks the menu entry (or title part) that matches; returns the form's launcher menu.
		static void ClickItem(CLaunchMenu m, Func<BaseItem, bool> p, MouseButtons b = MouseButtons.Left) =>
			Ui.Run(() => Click(m, Mid(Rect(m, Find(m, p))), b));

		static CLaunchMenu OpenMain(CLaunchForm f)
		{
			Ui.Run(() => { f.CloseAllMenu(); Click(f, Mid(f.ClockBtn.BtnRect)); });
			return Ui.Run(() => f.LMenu);
		}

		static string[] Names(IEnumerable<BaseItem> l) => Ui.Run(() => l.Select(i => i.Name).ToArray());

		// Answers the next modal form of type T (shown while the UI thread is inside ShowDialog).
		static void Answer<T>(Action<T> act) where T : Form
		{
			Task.Run(() => {
				T dlg = null;
				for (int i = 0; i < 200 && dlg == null; i++) {
					Thread.Sleep(50);
					dlg = Ui.Run(() => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible));
				}
				if (dlg != null) Ui.Run(() => act(dlg));
			});
		}

		static T Fld<T>(object o, string n) => (T)o.GetType().GetField(n, NP).GetValue(o);

		static void Ok(DlgItem d) => Fld<Button>(d, "BtnOk").PerformClick();

		static void Drag(Control c, string evt, IDataObject data, Point client)
		{
			var sp = c.PointToScreen(client);
			Cursor.Position = sp;
			var ea = new DragEventArgs(data, 0, sp.X, sp.Y, DragDropEffects.Copy, DragDropEffects.Copy);
			typeof(Control).GetMethod("On" + evt, NP).Invoke(c, new object[] { ea });
		}

		static bool WaitFile(string path)
		{
			for (int i = 0; i < 100 && !File.Exists(path); i++) Thread.Sleep(50);
			return File.Exists(path);
		}

		static string ItemXml => File.ReadAllText(Path.Combine(Ui.EnvDir, "itemlist.xml"));
		#endregion

		// The clock opens the launcher menu of the item tree; a click on a program item starts it
		// and counts the use, which exit saves with the run history.
		[Fact]
		public void MenuRunsProgramAndRecordsUse()
		{
			var mark = Path.Combine(Dir("run"), "made");
			var f = Start(Itm(1, "touch", "/bin/touch", mark));
			try
			{
				var m = OpenMain(f);
				Assert.Equal(new[] { "タイトルバー", "touch" }, Names(m.ItemList));
				// Hovered, the item's tooltip shows its name over its path and parameters.
				Ui.Run(() => {
					var p = Mid(Rect(m, Find(m, i => i.Name == "touch")));
					Cursor.Position = m.PointToScreen(p);
					Mouse(m, "MouseMove", MouseButtons.None, p);
				});
				var tip = Ui.Run(() => Fld<ToolTip>(m, "TtpMsg"));
				Assert.Equal(new[] { "touch", "/bin/touch\r\n" + mark }, Ui.Run(() => new[] { tip.ToolTipTitle, tip.GetToolTip(m) }));
				ClickItem(m, i => i.Name == "touch");
				Assert.True(WaitFile(mark));
				Assert.Equal(1, Ui.Run(() => f.CEnv.ItemList[0].Cnt));
				Assert.Equal(new[] { "touch" }, Names(f.HistList));
			}
			finally { Ui.Exit(f); }
			Assert.Contains("cnt=\"1\"", ItemXml);
			Assert.Contains("name=\"touch\"", File.ReadAllText(Path.Combine(Ui.EnvDir, "histlist.xml")));
		}

		// A folder item opens a submenu of the real folder: title, "..", then folders and files
		// by name; hidden entries are left out and a shortcut shows without its extension.
		[Fact]
		public void FolderItemListsRealFolder()
		{
			var d = Dir("fld");
			Directory.CreateDirectory(Path.Combine(d, "sub"));
			foreach (var n in new[] { "b.txt", ".hid", "A.lnk" }) File.WriteAllText(Path.Combine(d, n), "");
			var f = Start(Itm(2, "fld", d));
			try
			{
				var m = OpenMain(f);
				ClickItem(m, i => i.Name == "fld");
				Assert.Equal(new[] { "fld", "..", "sub", "A", "b.txt" }, Names(Ui.Run(() => m.ChildMenu.ItemList)));
			}
			finally { Ui.Exit(f); }
		}

		// The sort button of a folder menu title re-sorts every entry below the title and "..".
		[Fact]
		public void SortMenuSortsEveryFolderEntry()
		{
			var d = Dir("sort");
			foreach (var n in new[] { "a", "b", "c", "d" }) File.WriteAllText(Path.Combine(d, n), "");
			var f = Start(Itm(2, "sort", d));
			try
			{
				var m = OpenMain(f);
				ClickItem(m, i => i.Name == "sort");
				var fm = Ui.Run(() => m.ChildMenu);
				ClickItem(fm, i => i.Type == 8);
				ClickItem(Ui.Run(() => fm.ChildMenu), i => i.Type == 62);
				Assert.Equal(new[] { "sort", "..", "d", "c", "b", "a" }, Names(Ui.Run(() => fm.ItemList)));
			}
			finally { Ui.Exit(f); }
		}

		// A group opens a submenu of its members; a run-all group runs every member.
		[Fact]
		public void GroupOpensSubmenuAndRunAllGroupRunsMembers()
		{
			var d = Dir("grp");
			var f = Start(
				Grp(50, "grp", Itm(1, "g1", "/bin/true")),
				Grp(51, "all", Itm(1, "a1", "/bin/touch", Path.Combine(d, "1")), Itm(1, "a2", "/bin/touch", Path.Combine(d, "2"))));
			try
			{
				var m = OpenMain(f);
				ClickItem(m, i => i.Name == "grp");
				Assert.Equal(new[] { "grp", "g1" }, Names(Ui.Run(() => m.ChildMenu.ItemList)));
				ClickItem(m, i => i.Name == "all");
				Assert.True(WaitFile(Path.Combine(d, "1")) && WaitFile(Path.Combine(d, "2")));
			}
			finally { Ui.Exit(f); }
		}

		// Files dropped onto a program button are passed to it, quoted, after its parameters.
		[Fact]
		public void DroppedFilesArePassedToProgram()
		{
			var d = Dir("drop");
			var outp = Path.Combine(d, "args");
			var sh = Path.Combine(d, "a.sh");
			File.WriteAllText(sh, "printf '%s\\n' \"$@\" > '" + outp + "'\n");
			var itm = Itm(1, "sh", "/bin/sh", "\"" + sh + "\" -x");
			itm.Btn = true;
			var f = Start(itm);
			try
			{
				Ui.Run(() => {
					var data = new DataObject(DataFormats.FileDrop, new[] { "/x y/a", "/b" });
					var p = Mid(f.BtnList.First(b => b.Name == "sh").BtnRect);
					Drag(f, "DragOver", data, p);
					Drag(f, "DragDrop", data, p);
				});
				Assert.True(WaitFile(outp));
				Thread.Sleep(200);
				Assert.Equal(new[] { "-x", "/x y/a", "/b" }, File.ReadAllLines(outp));
			}
			finally { Ui.Exit(f); }
		}

		// A file dropped onto the clock or a group button offers "register this file"; OK adds
		// the item to that list only, and the list is saved.
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void DropOnClockOrGroupRegistersItem(bool group)
		{
			var g = Grp(50, "grp", Itm(1, "g1", "/bin/true"));
			g.Btn = true;
			var f = Start(Itm(1, "one", "/bin/true"), g);
			try
			{
				Ui.Run(() => {
					var data = new DataObject(DataFormats.FileDrop, new[] { "/bin/ls" });
					var p = Mid((group ? f.BtnList.First(b => b.Name == "grp") : f.ClockBtn).BtnRect);
					Drag(f, "DragOver", data, p);
					Drag(f, "DragDrop", data, p);
				});
				Ui.Pump(100);
				Answer<DlgItem>(Ok);
				ClickItem(Ui.Run(() => f.LMenu), i => i.Type == 148);
				var main = new[] { "one", "grp" };
				var kids = new[] { "g1" };
				if (group) kids = kids.Append("ls").ToArray(); else main = main.Append("ls").ToArray();
				Assert.Equal(main, Names(Ui.Run(() => f.CEnv.ItemList)));
				Assert.Equal(kids, Names(Ui.Run(() => f.CEnv.ItemList[1].ItemList)));
				Assert.Contains("name=\"ls\"", ItemXml);
			}
			finally { Ui.Exit(f); }
		}

		// Right-click > これの設定を変える opens the item dialog: OK saves the edit, 削除 (after Yes)
		// deletes the item; each writes itemlist.xml.
		[Fact]
		public void ItemDialogEditsAndDeletes()
		{
			var f = Start(Itm(1, "one", "/bin/true"), Itm(1, "two", "/bin/true"));
			try
			{
				var m = OpenMain(f);
				ClickItem(m, i => i.Name == "two", MouseButtons.Right);
				Answer<DlgItem>(d => { Fld<TextBox>(d, "TbxName").Text = "TWO"; Ok(d); });
				ClickItem(Ui.Run(() => f.RMenu), i => i.Type == 146);
				Assert.Equal(new[] { "one", "TWO" }, Names(Ui.Run(() => f.CEnv.ItemList)));
				Assert.Contains("name=\"TWO\"", ItemXml);

				m = OpenMain(f);
				ClickItem(m, i => i.Name == "one", MouseButtons.Right);
				Answer<DlgItem>(d => { Answer<MsgBox>(b => Fld<Button>(b, "BtnYes").PerformClick()); Fld<Button>(d, "BtnDel").PerformClick(); });
				ClickItem(Ui.Run(() => f.RMenu), i => i.Type == 146);
				Assert.Equal(new[] { "TWO" }, Names(Ui.Run(() => f.CEnv.ItemList)));
				Assert.DoesNotContain("name=\"one\"", ItemXml);
			}
			finally { Ui.Exit(f); }
		}

		// A folder item used explorer-style (type 4) opens in the item dialog and keeps its type.
		[Fact]
		public void ExplorerStyleFolderItemInDialog()
		{
			var f = Start(Itm(4, "dir", "/tmp"));
			try
			{
				bool shown = false;
				ClickItem(OpenMain(f), i => i.Name == "dir", MouseButtons.Right);
				Answer<DlgItem>(d => { shown = true; Ok(d); });
				ClickItem(Ui.Run(() => f.RMenu), i => i.Type == 146);
				Assert.True(shown);
				Assert.Equal(4, Ui.Run(() => f.CEnv.ItemList[0].Type));
			}
			finally { Ui.Exit(f); }
		}

		// The command :new opens the item dialog for a new item; OK adds it and saves the list.
		[Fact]
		public void NewCommandRegistersItem()
		{
			var f = Start(Itm(1, "one", "/bin/true"));
			try
			{
				Answer<DlgItem>(d => { Fld<TextBox>(d, "TbxName").Text = "new"; Fld<TextBox>(d, "TbxPath").Text = "/bin/ls"; Ok(d); });
				Ui.Run(() => { f.CmdShowTbox(); Fld<TextBox>(f, "CmdBox").Text = ":new"; f.DoCmd(); });
				Assert.Equal(new[] { "one", "new" }, Names(Ui.Run(() => f.CEnv.ItemList)));
				Assert.Contains("path=\"/bin/ls\"", ItemXml);
			}
			finally { Ui.Exit(f); }
		}

		// A file dropped on the edge between two menu rows is registered there through the dialog.
		[Fact]
		public void DropBetweenMenuRowsInsertsItem()
		{
			var f = Start(Itm(1, "one", "/bin/true"), Itm(1, "two", "/bin/true"));
			try
			{
				var m = OpenMain(f);
				Answer<DlgItem>(Ok);
				Ui.Run(() => {
					var data = new DataObject(DataFormats.FileDrop, new[] { "/bin/ls" });
					var r = Rect(m, Find(m, i => i.Name == "two"));
					Drag(m, "DragOver", data, new Point(r.X + 5, r.Y + 2));
					Drag(m, "DragOver", data, new Point(r.X + 5, r.Y + 1));
					Drag(m, "DragDrop", data, new Point(r.X + 5, r.Y + 1));
				});
				Assert.Equal(new[] { "one", "ls", "two" }, Names(Ui.Run(() => f.CEnv.ItemList)));
				Assert.Contains("name=\"ls\"", ItemXml);
			}
			finally { Ui.Exit(f); }
		}

		// Dragging an item onto the top edge of another moves it there; exit saves the order.
		[Fact]
		public void DragInMenuReordersItems()
		{
			var f = Start(Itm(1, "one", "/bin/true"), Itm(1, "two", "/bin/true"), Itm(1, "three", "/bin/true"));
			try
			{
				var m = OpenMain(f);
				Ui.Run(() => {
					var a = Rect(m, Find(m, i => i.Name == "three"));
					var b = Rect(m, Find(m, i => i.Name == "two"));
					var pb = new Point(b.X + 5, b.Y + 2);
					Cursor.Position = m.PointToScreen(Mid(a));
					Mouse(m, "MouseDown", MouseButtons.Left, Mid(a));
					Cursor.Position = m.PointToScreen(pb);
					Mouse(m, "MouseMove", MouseButtons.Left, pb);
					Mouse(m, "MouseUp", MouseButtons.Left, pb);
				});
				Assert.Equal(new[] { "one", "three", "two" }, Names(Ui.Run(() => f.CEnv.ItemList)));
			}
			finally { Ui.Exit(f); }
			Assert.True(ItemXml.IndexOf("\"three\"") < ItemXml.IndexOf("\"two\""));
		}

		// Right-click > パスをコピー puts the item's full path on the clipboard.
		[Fact]
		public void CopyPathPutsPathOnClipboard()
		{
			var f = Start(Itm(1, "true", "/bin/true"));
			try
			{
				var m = OpenMain(f);
				ClickItem(m, i => i.Name == "true", MouseButtons.Right);
				ClickItem(Ui.Run(() => f.RMenu), i => i.Type == 9);
				Assert.Equal(new FileInfo("/bin/true").FullName, Ui.Run(() => Clipboard.GetText()));
			}
			finally { Ui.Exit(f); }
		}

		// Right-click > 管理者として実行 runs the item with its parameters.
		[Fact]
		public void RunAsFromItemMenuKeepsParameters()
		{
			var mark = Path.Combine(Dir("runas"), "made");
			var f = Start(Itm(1, "touch", "/bin/touch", mark));
			try
			{
				var m = OpenMain(f);
				ClickItem(m, i => i.Name == "touch", MouseButtons.Right);
				ClickItem(Ui.Run(() => f.RMenu), i => i.Type == 147);
				Assert.True(WaitFile(mark));
			}
			finally { Ui.Exit(f); }
		}

		// A pinned menu, set not-topmost, is saved in holdlist.xml at exit and reopened so at start.
		[Fact]
		public void PinnedMenuReopensAtStart()
		{
			var f = Start(Itm(1, "one", "/bin/true"));
			try
			{
				var m = OpenMain(f);
				ClickItem(m, i => i.Type == 144);
				ClickItem(m, i => i.Type == 145);
				Assert.True(Ui.Run(() => m.IsHold && !m.TopMost));
			}
			finally { Ui.Exit(f); }
			Assert.True(File.Exists(Path.Combine(Ui.EnvDir, "holdlist.xml")));
			var g = Ui.StartForm();
			try
			{
				var held = Ui.Run(() => CLaunchMenu.CMenuInstList.Where(x => x.CForm == g && x.Visible && x.IsHold).ToList());
				Assert.Single(held);
				Assert.False(Ui.Run(() => held[0].TopMost));
				Assert.Contains("one", Names(Ui.Run(() => held[0].ItemList)));
			}
			finally { Ui.Exit(g); }
		}

		// A title dragged straight down pins the menu. The window's move, which Windows makes while
		// the caption press that the drag sends is held, is made by the test between press and move.
		[Fact]
		public void TitleDraggedDownPinsMenu()
		{
			var f = Start(Itm(1, "one", "/bin/true"));
			try
			{
				var m = OpenMain(f);
				var moved = Ui.Run(() => {
					var r = Rect(m, Find(m, i => i.IsDragOkTtl));
					var p = new Point(r.X + 5, r.Y + r.Height / 2);
					Cursor.Position = m.PointToScreen(p);
					Mouse(m, "MouseDown", MouseButtons.Left, p);
					m.Location = new Point(m.Left, m.Top + 40);
					Cursor.Position = new Point(Cursor.Position.X, Cursor.Position.Y + 40);
					var l = m.Location;
					Mouse(m, "MouseMove", MouseButtons.Left, p);
					return l;
				});
				Assert.True(Ui.Run(() => m.IsHold && m.Location == moved));
			}
			finally { Ui.Exit(f); }
		}

		// The main menu title shows recent items (from histlist.xml) or, after 69, frequent ones;
		// a shortcut runs its item, and 66 clears the history.
		[Fact]
		public void TitleBarShowsRecentAndFrequentItems()
		{
			var mark = Path.Combine(Dir("title"), "made");
			var f = Start(Itm(1, "one", "/bin/true"), Itm(1, "two", "/bin/touch", mark));
			try
			{
				Ui.Run(() => { var l = f.CEnv.ItemList; l[0].ExecL(Point.Empty); l[0].ExecL(Point.Empty); l[1].ExecL(Point.Empty); });
			}
			finally { Ui.Exit(f); }
			File.Delete(mark);
			f = Ui.StartForm();
			try
			{
				Func<CLaunchMenu, string[]> shortcuts = mm => Names(Ui.Run(() => mm.ItemList[0].PartList.Where(p => p.Type == 65).ToList()));
				var m = OpenMain(f);
				Assert.Equal(new[] { "two", "one" }, shortcuts(m));
				ClickItem(m, i => i.Type == 65 && i.Name == "two");
				Assert.True(WaitFile(mark));

				m = OpenMain(f);
				ClickItem(m, i => i.Type == 43, MouseButtons.Right);
				ClickItem(Ui.Run(() => f.RRMenu), i => i.Type == 69);
				Assert.Equal(new[] { "one", "two" }, shortcuts(m));

				ClickItem(m, i => i.Type == 43, MouseButtons.Right);
				ClickItem(Ui.Run(() => f.RRMenu), i => i.Type == 68);
				ClickItem(m, i => i.Type == 43, MouseButtons.Right);
				ClickItem(Ui.Run(() => f.RRMenu), i => i.Type == 66);
				Assert.Empty(shortcuts(m));
			}
			finally { Ui.Exit(f); }
			Assert.False(File.Exists(Path.Combine(Ui.EnvDir, "histlist.xml")));
		}

		// The settings menu of the bar offers the exe folder as a folder submenu.
		[Fact]
		public void SettingsMenuOpensExeFolder()
		{
			var f = Start();
			try
			{
				Ui.Run(() => Click(f, Mid(f.ClockBtn.BtnRect), MouseButtons.Right));
				var r = Ui.Run(() => f.RMenu);
				Assert.Contains(135, Ui.Run(() => r.ItemList.Select(i => i.Type).ToList()));
				ClickItem(r, i => i.Type == 2);
				Assert.Contains("CLaunch2.exe", Names(Ui.Run(() => r.ChildMenu.ItemList)));
			}
			finally { Ui.Exit(f); }
		}

		// Windows-function items do their own action (Run dialog keys, screensaver message,
		// recycle bin, recent documents, clipboard web search) rather than starting a program.
		[Theory]
		[InlineData(11)]
		[InlineData(16)]
		[InlineData(24)]
		[InlineData(25)]
		[InlineData(28)]
		public void WindowsFunctionItemsRunTheirAction(int type)
		{
			var f = Start(Itm(type, "w"));
			try
			{
				Assert.True(Ui.Run(() => f.CEnv.ItemList[0].ExecL(Point.Empty)));
			}
			finally { Ui.Exit(f); }
		}
	}
}
