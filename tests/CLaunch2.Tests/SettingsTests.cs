using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CLaunch2.Tests
{
	public class SettingsTests
	{
		static T Get<T>(object o, string name) =>
			(T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);

		// Gives every setting a value other than its default, recursing into the settings objects
		// and adding one entry to each settings list.
		static int _N = 3;
		static void Fill(object o, bool top = true)
		{
			foreach (var fi in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (fi.IsInitOnly) continue;
				var t = fi.FieldType; var v = fi.GetValue(o); int k = _N++;
				if (t == typeof(bool)) fi.SetValue(o, !(bool)v);
				else if (t == typeof(int)) fi.SetValue(o, k);
				else if (t == typeof(double)) fi.SetValue(o, k + 0.25);
				else if (t == typeof(float)) fi.SetValue(o, k + 0.5f);
				else if (t == typeof(string)) fi.SetValue(o, "s" + k);
				else if (t == typeof(Color)) fi.SetValue(o, Color.FromArgb(k % 256, (k * 7) % 256, (k * 13) % 256));
				else if (t == typeof(DateTime)) fi.SetValue(o, new DateTime(2021, 3, 4, 5, 6, 7).AddMinutes(k));
				else if (t == typeof(Rectangle)) fi.SetValue(o, new Rectangle(k, k + 1, 900 + k, 700 + k));
				else if (t == typeof(bool[])) ((bool[])v)[k % 7] = true;
				else if (t == typeof(List<Color>)) ((List<Color>)v).Add(Color.FromArgb(k % 256, 1, 2));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && t.GetGenericArguments()[0].Namespace.StartsWith("CLaunch2")) {
					if (!top) continue;
					var et = t.GetGenericArguments()[0];
					var c = et.GetConstructors().FirstOrDefault(x => x.GetParameters().All(a => a.IsOptional));
					if (c == null) continue;
					var e = c.Invoke(c.GetParameters().Select(a => a.DefaultValue).ToArray()); Fill(e, false); ((IList)v).Add(e);
				}
				else if (v != null && t.Namespace == "CLaunch2" && t.IsClass && !typeof(System.ComponentModel.Component).IsAssignableFrom(t) && t != typeof(CLaunchForm) && !t.IsArray) Fill(v, false);
			}
		}

		// Flattens the same settings into path=value pairs.
		static void Flat(object o, string p, Dictionary<string, string> d)
		{
			foreach (var fi in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				var t = fi.FieldType; var v = fi.GetValue(o); var n = p + fi.Name;
				if (t.IsPrimitive || t == typeof(string) || t == typeof(DateTime) || t == typeof(Rectangle)) d[n] = "" + v;
				else if (t == typeof(Color)) d[n] = ((Color)v).ToArgb().ToString("X");
				else if (t == typeof(bool[])) d[n] = string.Join(",", (bool[])v);
				else if (t == typeof(List<Color>)) d[n] = string.Join(",", ((List<Color>)v).Select(c => c.ToArgb()));
				else if (v is IList l && t.IsGenericType && t.GetGenericArguments()[0].Namespace.StartsWith("CLaunch2")) {
					d[n + ".Count"] = "" + l.Count;
					for (int i = 0; i < l.Count; i++) Flat(l[i], n + "[" + i + "].", d);
				}
				else if (v != null && t.Namespace == "CLaunch2" && t.IsClass && !typeof(System.ComponentModel.Component).IsAssignableFrom(t) && t != typeof(CLaunchForm) && !t.IsArray) Flat(v, n + ".", d);
			}
		}

		// A settings file written by one run is read back the same by the next: every setting that
		// CLaunchEnv.Clone carries survives WriteXml and ReadXml_CLaunchEnv.
		[Fact]
		public void SettingsFileRoundTrip()
		{
			Ui.CleanEnv();
			Ui.Run(() => {
				var src = new CLaunchEnv(null);
				Fill(src);
				// A fixed phrase holds a text (only phrase types are saved; a text keeps no path).
				src.ClipfixList[0].Type = 913; src.ClipfixList[0].Path = "";
				var set = new Dictionary<string, string>(); Flat(src, "", set);
				var cl = new Dictionary<string, string>(); Flat(src.Clone(null), "", cl);
				var def = new Dictionary<string, string>(); Flat(new CLaunchEnv(null), "", def);
				src.WriteXml(true, true, false);
				var back = new CLaunchEnv(null);
				back.ReadXml();
				var got = new Dictionary<string, string>(); Flat(back, "", got);
				// Kept only while running: a received-mail count, the close-menu flag of an action and
				// the places an item is drawn at.
				var runtime = new[] { ".RcvCnt", ".ClsPopm", ".BtnRect", ".MenuRect" };
				var bad = set.Keys.Where(k => !runtime.Any(k.EndsWith)).Where(k => cl.TryGetValue(k, out var c) && c == set[k] && (!def.ContainsKey(k) || def[k] != set[k]))
					.Where(k => !got.TryGetValue(k, out var g) || g != set[k])
					.Select(k => k + ": " + set[k] + " -> " + (got.TryGetValue(k, out var g2) ? g2 : "(none)")).ToList();
				Assert.True(bad.Count == 0, string.Join("\n", bad));
			});
		}

		// Opens the settings dialog through the settings menu's item (環境設定, type 17).
		static DlgEnv OpenDlg(CLaunchForm f)
		{
			Assert.True(Ui.Run(() => f.GetRMenuItemList().Single(i => i.Type == 17).ExecL(Point.Empty)));
			Ui.Pump(200);
			return Ui.Run(() => Get<DlgEnv>(f, "_DlgEnv"));
		}

		static T Page<T>(DlgEnv d) where T : Control =>
			Ui.Run(() => Get<Panel>(d, "PnlEnvPage").Controls.OfType<T>().Single(c => c.Visible));

		static string[] LogErrors() {
			var p = Path.Combine(Ui.EnvDir, "log", "claunch2.log");
			return File.Exists(p) ? File.ReadAllLines(p).Where(l => l.Contains("\tError\t")).ToArray() : new string[0];
		}

		// The settings dialog opens from the bar; every page of its tree opens and loads the current
		// settings without an error; OK writes claunch.xml and itemlist.xml (and the automatic
		// backup) and the bar takes the new settings; Cancel keeps the old ones.
		[Fact]
		public void SettingsDialogPagesOkAndCancel()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var d = OpenDlg(f);
				Assert.False(Ui.Run(() => f.DlgCEnv()));	// only one dialog
				var names = Ui.Run(() => Get<TreeView>(d, "TvwEnv").Nodes.Cast<TreeNode>()
					.SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).Select(n => n.Text).ToArray());
				Assert.Equal(17, names.Length);
				foreach (var n in names) {
					Ui.Run(() => { d.EnvPageName = n; });
					Assert.Equal(n, Ui.Run(() => d.EnvPageName));
					Page<EnvPage.EnvPageBase>(d);
				}
				// Not counted: the update check that runs 3 s after a start (no outside network here).
				Assert.Empty(LogErrors().Where(l => !l.Contains("Util.ChkNewVer")));

				Ui.Run(() => { d.EnvPageName = DlgEnv.EPNAME_CMD; });
				Ui.Run(() => Get<TextBox>(Page<EnvPage.EnvPageCmd>(d), "TbxCmdSearchUrl").Text = "http://127.0.0.1/c?q=%s");
				Ui.Run(() => Get<Button>(d, "BtnOk").PerformClick());
				Ui.Pump(200);
				Assert.Equal("http://127.0.0.1/c?q=%s", Ui.Run(() => f.CEnv.CmdSearchUrl));
				Assert.Same(f, Ui.Run(() => f.CEnv.CForm));
				Assert.Contains("127.0.0.1/c?q=", File.ReadAllText(Path.Combine(Ui.EnvDir, "claunch.xml")));
				Assert.True(File.Exists(Path.Combine(Ui.EnvDir, "itemlist.xml")));
				Assert.Equal(2, Directory.GetFiles(Path.Combine(Ui.EnvDir, "backup")).Length);

				d = OpenDlg(f);
				Assert.Equal(DlgEnv.EPNAME_CMD, Ui.Run(() => d.EnvPageName));	// the page last shown
				Ui.Run(() => Get<TextBox>(Page<EnvPage.EnvPageCmd>(d), "TbxCmdSearchUrl").Text = "x");
				Ui.Run(() => Get<Button>(d, "BtnClose").PerformClick());
				Ui.Pump(100);
				Assert.Equal("http://127.0.0.1/c?q=%s", Ui.Run(() => f.CEnv.CmdSearchUrl));
				Assert.Null(Ui.Run(() => Get<DlgEnv>(f, "_DlgEnv")));
			} finally { Ui.Exit(f); }
		}

		static object Call(object o, string name, params object[] a) =>
			o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(o, a);

		// Acts on the next modal form of type T once it shows (modal dialogs run their own loop),
		// or on every one until the returned timer is stopped.
		static Timer OnModal<T>(Action<T> act, string typeName = null, bool every = false) where T : Form
		{
			var tm = new Timer { Interval = 100 };
			tm.Tick += (s, e) => {
				var m = Application.OpenForms.OfType<T>().LastOrDefault(x => x.Visible && (typeName == null || x.GetType().Name == typeName));
				if (m == null) return;
				if (!every) tm.Stop();
				act(m);
			};
			tm.Start();
			return tm;
		}

		static IEnumerable<Control> AllControls(Control c) =>
			c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));

		static string[] Rows(ListView lv) => lv.Items.Cast<ListViewItem>().Select(x => ((Item.BaseItem)x.Tag).Name).ToArray();

		// The item page edits the launcher items: add a program, a group, a separator, a break and a
		// folder, copy, rename, move up and down, drag an item into a group, drop a file, delete;
		// OK hands the tree to the bar.
		[Fact]
		public void ItemPageEditsTheItemTree()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var d = OpenDlg(f);
				Ui.Run(() => { d.EnvPageName = DlgEnv.EPNAME_CLITEM; });
				var pg = Page<EnvPage.EnvPageItem>(d);
				var lv = Ui.Run(() => Get<ListView>(pg, "LvwItm"));
				var tv = Ui.Run(() => Get<TreeView>(pg, "TvwGrp"));
				Ui.Run(() => {
					OnModal<DlgItem>(m => { Get<TextBox>(m, "TbxName").Text = "prog"; Get<TextBox>(m, "TbxPath").Text = "/bin/true"; m.DialogResult = DialogResult.OK; });
					Call(pg, "BtnAddPg_Click", null, EventArgs.Empty);
				});
				Ui.Run(() => {
					OnModal<DlgItem>(m => { Get<TextBox>(m, "TbxName").Text = "grp"; m.DialogResult = DialogResult.OK; });
					Call(pg, "BtnAddGrp_Click", null, EventArgs.Empty);
					Call(pg, "BtnAddSep_Click", null, EventArgs.Empty);
					Call(pg, "BtnAddBrk_Click", null, EventArgs.Empty);
				});
				// The folder dialog: picks its first folder.
				Ui.Run(() => {
					OnModal<Form>(m => {
						AllControls(m).OfType<TreeView>().First().SelectedNode = AllControls(m).OfType<TreeView>().First().Nodes[0];
						AllControls(m).OfType<Button>().First(b => b.DialogResult == DialogResult.OK || b.Text == "OK").PerformClick();
					}, "DialogForm");
					Call(pg, "BtnAddFld_Click", null, EventArgs.Empty);
				});
				var fld = Ui.Run(() => (Item.BaseItem)lv.Items[4].Tag);
				Assert.Equal(2, fld.Type);
				Assert.True(Path.IsPathRooted(fld.Path));
				Ui.Run(() => lv.Items.RemoveAt(4));
				Assert.Equal(new[] { "prog", "grp", "───（区切り）───", "┼┼┼（折り返し）┼┼┼" }, Ui.Run(() => Rows(lv)));
				Assert.Equal(new[] { "grp" }, Ui.Run(() => tv.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
				Ui.Run(() => {
					lv.Items[0].Selected = true;
					OnModal<DlgItem>(m => { Get<TextBox>(m, "TbxName").Text = "prog2"; m.DialogResult = DialogResult.OK; });
					Call(pg, "BtnCopyItm_Click", null, EventArgs.Empty);	// inserted below prog
					Call(pg, "LvwItm_AfterLabelEdit", lv, new LabelEditEventArgs(1, "copy"));
					Call(pg, "BtnDownItm_Click", null, EventArgs.Empty);
				});
				Assert.Equal(new[] { "prog", "grp", "copy" }, Ui.Run(() => Rows(lv).Take(3).ToArray()));
				Ui.Run(() => Call(pg, "BtnUpItm_Click", null, EventArgs.Empty));
				Assert.Equal(new[] { "prog", "copy", "grp" }, Ui.Run(() => Rows(lv).Take(3).ToArray()));
				// Drags the selected row ("copy") onto the group's node in the tree.
				Ui.Run(() => {
					pg.GetType().GetField("_TvwGrp_DropTargetNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pg, tv.Nodes[0].Nodes[0]);
					var data = new DataObject(new[] { lv.SelectedItems[0] });
					Call(pg, "TvwGrp_DragDrop", tv, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
					lv.SelectedItems.Cast<ListViewItem>().ToList().ForEach(x => x.Selected = false);
					lv.Items[3].Selected = true;	// the break
					Call(pg, "BtnDelItm_Click", null, EventArgs.Empty);
				});
				// A file dropped on the list from outside becomes an item at the end.
				Ui.Run(() => {
					var data = new DataObject(DataFormats.FileDrop, new[] { "/bin/ls" });
					Call(pg, "LvwItm_DragDrop", lv, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
				});
				Assert.Equal(new[] { "prog", "grp", "───（区切り）───", "ls" }, Ui.Run(() => Rows(lv)));
				Ui.Run(() => Get<Button>(d, "BtnOk").PerformClick());
				Ui.Pump(200);
				var items = Ui.Run(() => f.CEnv.ItemList.ToList());
				Assert.Equal(new[] { "prog", "grp", "───（区切り）───", "ls" }, items.Select(x => x.Name).ToArray());
				Assert.Equal(new[] { 1, 50, 10, 1 }, items.Select(x => x.Type).ToArray());
				Assert.Equal("copy", items[1].ItemList.Single().Name);
				Assert.Equal("/bin/true", items[1].ItemList[0].Path);
				Assert.Contains("copy", File.ReadAllText(Path.Combine(Ui.EnvDir, "itemlist.xml")));

				// Deleting a group asks first.
				d = OpenDlg(f);
				pg = Page<EnvPage.EnvPageItem>(d);
				lv = Ui.Run(() => Get<ListView>(pg, "LvwItm"));
				Ui.Run(() => {
					lv.Items[1].Selected = true;
					OnModal<MsgBox>(m => m.DialogResult = DialogResult.Yes);
					Call(pg, "BtnDelItm_Click", null, EventArgs.Empty);
				});
				Assert.Equal(new[] { "prog", "───（区切り）───", "ls" }, Ui.Run(() => Rows(lv)));
				Assert.Empty(Ui.Run(() => Get<TreeView>(pg, "TvwGrp").Nodes[0].Nodes.Cast<TreeNode>().ToArray()));
				Ui.Run(() => Get<Button>(d, "BtnClose").PerformClick());
			} finally { Ui.Exit(f); }
		}

		// The function catalogue (DlgFunc) adds the ticked built-in items, a group with its tree node.
		[Fact]
		public void FunctionDialogAddsBuiltInItems()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var d = OpenDlg(f);
				Ui.Run(() => { d.EnvPageName = DlgEnv.EPNAME_CLITEM; });
				var pg = Page<EnvPage.EnvPageItem>(d);
				Ui.Run(() => {
					OnModal<DlgFunc>(m => {
						var items = Get<ListView>(m, "LvwItm").Items.Cast<ListViewItem>();
						items.First(x => x.Text == "環境設定").Checked = true;
						items.First(x => x.Text == "Windows終了メニュー").Checked = true;
						m.DialogResult = DialogResult.OK;
					});
					Call(pg, "BtnAddFunc_Click", null, EventArgs.Empty);
				});
				Assert.Equal(new[] { "環境設定", "Windows終了メニュー" }, Ui.Run(() => Rows(Get<ListView>(pg, "LvwItm"))));
				Assert.Equal("Windows終了メニュー", Ui.Run(() => Get<TreeView>(pg, "TvwGrp").Nodes[0].Nodes[0].Text));
				Ui.Run(() => Get<Button>(d, "BtnOk").PerformClick());
				Ui.Pump(200);
				Assert.Equal(new[] { 17, 50 }, Ui.Run(() => f.CEnv.ItemList.Select(x => x.Type).ToArray()));
				Assert.Equal(6, Ui.Run(() => f.CEnv.ItemList[1].ItemList.Count));
			} finally { Ui.Exit(f); }
		}

		// Importing an old itemlist.ini (in the old versions' code page, CP932) appends its items,
		// a group with the items of its own section, and logs the steps to log/migration.log.
		[Fact]
		public void ImportLegacyItemlistIni()
		{
			Ui.CleanEnv();
			var ini = Path.Combine(Ui.EnvDir, "old", "itemlist.ini");
			Directory.CreateDirectory(Path.GetDirectoryName(ini));
			File.WriteAllText(ini, "[ItemList]\r\ntype001=1,1,0,0\r\nname001=メモ帳\r\npath001=C:\\Windows\\notepad.exe|-x\r\n" +
				"type002=50,0,0,0\r\nname002=ツール\r\n[ツール]\r\ntype001=1,0,0,0\r\nname001=calc\r\npath001=calc.exe\r\n",
				System.Text.Encoding.GetEncoding(932));
			var f = Ui.StartForm();
			try {
				var d = OpenDlg(f);
				Ui.Run(() => { d.EnvPageName = DlgEnv.EPNAME_CLITEM; });
				var pg = Page<EnvPage.EnvPageItem>(d);
				Ui.Run(() => {
					OnModal<Form>(m => {
						AllControls(m).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = ini;
						AllControls(m).OfType<Button>().First(b => b.Text == "Open" || b.Text == "開く(&O)" || b.Text == "&Open").PerformClick();
					}, "DialogForm");
					Get<Button>(pg, "BtIitemlist_ini").PerformClick();
				});
				var items = Ui.Run(() => { Call(pg, "GetLvwItms"); return Get<CLaunchEnv>(pg, "_CEnv").ItemList.ToList(); });
				Assert.Equal(new[] { "メモ帳", "ツール" }, items.Select(x => x.Name).ToArray());
				Assert.Equal(@"C:\Windows\notepad.exe", items[0].Path);
				Assert.Equal("-x", items[0].Prm);
				Assert.True(items[0].Btn);
				Assert.Equal("calc", items[1].ItemList.Single().Name);
				Assert.Equal("ツール", Ui.Run(() => Get<TreeView>(pg, "TvwGrp").Nodes[0].Nodes[0].Text));
				Assert.Contains("[ツール]1:calc", File.ReadAllText(Path.Combine(Ui.EnvDir, "log", "migration.log")));
				Ui.Run(() => Get<Button>(d, "BtnClose").PerformClick());
			} finally { Ui.Exit(f); }
		}

		// The design page: a clock font from DlgSelFont, a custom colour from the colour dialog,
		// the icon size, the seconds of the clock and the menu shadow; after OK (declining the
		// restart the shadow asks for) the bar is drawn with them.
		[Fact]
		public void DesignPageChangesTheBar()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var w0 = Ui.Run(() => f.Width);
				var d = OpenDlg(f);
				Ui.Run(() => { d.EnvPageName = DlgEnv.EPNAME_DESIGN_BODY; });
				var pg = Page<EnvPage.EnvPageDesign>(d);
				string font = null;
				Ui.Run(() => {
					OnModal<DlgSelFont>(m => {
						var lb = Get<ListBox>(m, "LbxFont");
						lb.SelectedIndex = lb.Items.Count - 1;
						font = lb.SelectedItem.ToString();
						Get<ComboBox>(m, "CmbSize").Text = "20";
						Get<Button>(m, "BtnOk").PerformClick();
					});
					Call(pg, "BtnClockFont_Click", null, EventArgs.Empty);
					Get<ComboBox>(pg, "CmbThemaColor").SelectedIndex = 5;	// custom colours
					OnModal<Form>(m => {
						((ColorDialog)m.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m)).Color = Color.FromArgb(10, 20, 30);
						AllControls(m).OfType<Button>().First(b => b.Text == "OK").PerformClick();
					}, "DialogForm");
					Call(pg, "LblColorBack_Click", null, EventArgs.Empty);
					Get<NumericUpDown>(pg, "NudBtnIconSize").Value = 32;
					Get<ComboBox>(pg, "CmbClockDispSec").SelectedIndex = 1;
					Get<ComboBox>(pg, "CmbMenuShadow").SelectedIndex = 1;
				});
				Assert.Equal(font, Ui.Run(() => Get<TextBox>(pg, "TbxClockFont").Text));
				Ui.Run(() => {
					OnModal<MsgBox>(m => m.DialogResult = DialogResult.No);	// restart later
					Get<Button>(d, "BtnOk").PerformClick();
				});
				Ui.Pump(200);
				Assert.Equal(font, Ui.Run(() => f.CEnv.ClockFontPrm.Name));
				Assert.Equal(20f, Ui.Run(() => f.CEnv.ClockFont.SizeInPoints));
				Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), Ui.Run(() => f.CEnv.ColorBack.ToArgb()));
				Assert.Equal(1, Ui.Run(() => f.CEnv.MenuShadow));
				Assert.Equal(1, Ui.Run(() => f.CEnv.ClockDispSec));
				Assert.True(Ui.Run(() => f.Width) > w0);
				Assert.Contains("mshadow=\"1\"", File.ReadAllText(Path.Combine(Ui.EnvDir, "claunch.xml")));
			} finally { Ui.Exit(f); }
		}

		// The other page: with automatic backup off, OK backs nothing up and the manual backup copies
		// both files into backup/; choosing the per-user folder writes globalsetting.xml, the next
		// start keeps its settings there, and choosing the exe folder again deletes the marker.
		[Fact]
		public void BackupAndSettingsLocation()
		{
			Ui.CleanEnv();
			var marker = Path.Combine(Ui.EnvDir, "globalsetting.xml");
			var xdg = Path.Combine(Ui.EnvDir, "xdg");
			var oldXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			var f = Ui.StartForm();
			try {
				var d = OpenDlg(f);
				Ui.Run(() => { d.EnvPageName = DlgEnv.EPNAME_ETC; });
				var pg = Page<EnvPage.EnvPageEtc>(d);
				Ui.Run(() => {
					Get<CheckBox>(pg, "ChkAutoBkup").Checked = false;
					Get<RadioButton>(pg, "RbtEnvPathUser").Checked = true;
					Get<Button>(d, "BtnOk").PerformClick();
				});
				Ui.Pump(100);
				Assert.True(File.Exists(marker));
				Assert.False(Directory.Exists(Path.Combine(Ui.EnvDir, "backup")));
				Assert.Equal(Ui.EnvDir, CLaunchEnv.EnvPath);	// still here until the next start

				d = OpenDlg(f);
				pg = Page<EnvPage.EnvPageEtc>(d);
				Ui.Run(() => {
					Assert.True(Get<Button>(pg, "BtnManBkup").Enabled);
					Get<Button>(pg, "BtnManBkup").PerformClick();
					Get<Button>(d, "BtnClose").PerformClick();
				});
				Assert.Equal(new[] { "claunch_", "itemlist_" }, Directory.GetFiles(Path.Combine(Ui.EnvDir, "backup"))
					.Select(x => Path.GetFileName(x).Substring(0, Path.GetFileName(x).IndexOf('_') + 1)).OrderBy(x => x).ToArray());
				Ui.Exit(f);

				Environment.SetEnvironmentVariable("XDG_DATA_HOME", xdg);
				f = Ui.StartForm();
				Assert.Equal(Path.Combine(xdg, "CLaunch2"), CLaunchEnv.EnvPath);
				Assert.True(Ui.Run(() => f.CEnv.AutoBackup));	// nothing saved there yet
				d = OpenDlg(f);
				Ui.Run(() => { d.EnvPageName = DlgEnv.EPNAME_ETC; });
				pg = Page<EnvPage.EnvPageEtc>(d);
				Ui.Run(() => {
					Assert.True(Get<RadioButton>(pg, "RbtEnvPathUser").Checked);
					Assert.Equal(Path.Combine(xdg, "CLaunch2"), Get<TextBox>(pg, "TbxEnvPath").Text);
					Get<RadioButton>(pg, "RbtEnvPathExe").Checked = true;
					Get<Button>(d, "BtnOk").PerformClick();
				});
				Assert.False(File.Exists(marker));
				Assert.True(File.Exists(Path.Combine(xdg, "CLaunch2", "claunch.xml")));
			} finally {
				Ui.Exit(f);
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldXdg);
				if (Directory.Exists(xdg)) Directory.Delete(xdg, true);
			}
		}

		// Startup and Send To shortcuts (the shell link COM class) and the Windows 11 menu buttons
		// (reg.exe, then an Explorer restart) reach hosts this machine lacks: each logs its failure,
		// and the menu buttons ask nothing more once reg.exe has failed.
		[Fact]
		public void ShellHostPathsFailAndLog()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				var d = OpenDlg(f);
				Ui.Run(() => { d.EnvPageName = DlgEnv.EPNAME_ETC; });
				var pg = Page<EnvPage.EnvPageEtc>(d);
				Ui.Run(() => Get<CheckBox>(pg, "ChkRegStartup").Checked = true);
				Ui.Run(() => Get<CheckBox>(pg, "ChkRegSendto").Checked = true);
				Assert.Equal(2, LogErrors().Count(l => l.Contains("Util.RemakeShortcut")));
				Ui.Run(() => { d.EnvPageName = DlgEnv.EPNAME_OMK; });
				var om = Page<EnvPage.EnvPageOmk>(d);
				int asked = 0;
				var tm = Ui.Run(() => OnModal<MsgBox>(m => { asked++; m.DialogResult = DialogResult.Yes; m.Hide(); }, null, true));
				Ui.Run(() => Get<Button>(om, "BtnSysW10Menu").PerformClick());
				Ui.Run(() => Get<Button>(om, "BtnSysW11Menu").PerformClick());
				Ui.Run(() => tm.Stop());
				Assert.Equal(2, asked);
				Assert.Equal(2, LogErrors().Count(l => l.Contains("Util.ProcessStart") && l.Contains("reg.exe")));
				Ui.Run(() => Get<Button>(d, "BtnClose").PerformClick());
			} finally { Ui.Exit(f); }
		}
	}
}
