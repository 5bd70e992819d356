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

namespace CLaunch2.Tests
{
	public class ClipEditTests
	{
		static T Get<T>(object o, string name) =>
			(T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);

		static object Call(object o, string name, params object[] a) =>
			o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(o, a);

		static ClipItem RItem(CLaunchForm f, ClipItem clip, int type) => (ClipItem)f.GetRMenuItemList(clip).First(i => i.Type == type);

		static IEnumerable<Control> AllControls(Control c) =>
			c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));

		static string[] Rows(ListView lv) => lv.Items.Cast<ListViewItem>().Select(x => x.SubItems[1].Text).ToArray();

		// 932 on an entry opens the history dialog on that entry: the search narrows the rows, an
		// edit changes the entry's text, and check-delete removes the checked entries but never a
		// locked one.
		[Fact]
		public void EditHistoryInDialog()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				ClipItem a = null, b = null, c = null;
				string shown = null; string[] found = null, after = null;
				Ui.Run(() => {
					a = new ClipItem(f, "alpha"); b = new ClipItem(f, "beta"); c = new ClipItem(f, "gamma") { Lock = true };
					f.ClipList.AddRange(new[] { a, b, c });
				});
				ClipTests.WhenShown<DlgClipHis>(d => {
					try {
						var lv = Get<ListViewEx>(d, "LvwClip");
						shown = Get<TextBox>(d, "TbxClipText").Text;
						Get<TextBox>(d, "TbxSearch").Text = "ALP";
						found = Rows(lv);
						Get<Button>(d, "BtnSearchCls").PerformClick();
						lv.SelectItem(1);
						Get<TextBox>(d, "TbxClipText").Text = "beta2";
						Get<Button>(d, "BtnUpdtClip").PerformClick();
						lv.Items[0].Checked = true; lv.Items[2].Checked = true;
						ClipTests.WhenShown<MsgBox>(m => m.DialogResult = DialogResult.Yes);
						Get<Button>(d, "BtnChkDel").PerformClick();
						after = Rows(lv);
					} finally { d.Close(); }
				});
				Ui.Run(() => RItem(f, b, 932).ExecL(Point.Empty));
				Assert.Equal("beta", shown);
				Assert.Equal(new[] { "alpha" }, found);
				Assert.Equal(new[] { "beta2", "gamma" }, after);
				Assert.Equal(new[] { "beta2", "gamma" }, Ui.Run(() => f.ClipList.Select(x => x.ClipTxt).ToArray()));
			} finally { Ui.Exit(f); }
		}

		// Settings › クリップボード: the tree shows the fixed phrases; a new phrase with a date token
		// and a group are added; OK writes clip\clipfix.dat and the next start reads them back.
		[Fact]
		public void EditFixedPhrases()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => f.CEnv.ClipfixList.Add(new ClipItem(f, 913, "old", "old text")));
				Assert.True(Ui.Run(() => new ClipItem(f, 96, "", '-').ExecL(Point.Empty)));
				Ui.Pump(200);
				var d = Ui.Run(() => Get<DlgEnv>(f, "_DlgEnv"));
				Assert.Equal(DlgEnv.EPNAME_CLIP, Ui.Run(() => d.EnvPageName));
				var pg = Ui.Run(() => Get<Panel>(d, "PnlEnvPage").Controls.OfType<EnvPage.EnvPageClip>().Single(x => x.Visible));
				var tv = Ui.Run(() => Get<TreeView>(pg, "TvwClipfix"));
				Assert.Equal(new[] { "old" }, Ui.Run(() => tv.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
				Ui.Run(() => {
					Call(pg, "BtnClipAdd_Click", null, EventArgs.Empty);
					Get<TextBox>(pg, "TbxClipTitle").Text = "date";
					Get<TextBox>(pg, "TbxClipText").Text = "on ";
					Get<TextBox>(pg, "TbxClipText").Select(3, 0);
					Get<ComboBox>(pg, "CmbClipPasteSp").SelectedIndex = 1;
					Get<Button>(pg, "BtnClipSpStr1").PerformClick();
					Call(pg, "BtnClipGrp_Click", null, EventArgs.Empty);
					Get<TextBox>(pg, "TbxClipTitle").Text = "grp";
					Get<Button>(d, "BtnOk").PerformClick();
				});
				Ui.Pump(200);
			} finally { Ui.Exit(f); }
			Assert.True(File.Exists(Path.Combine(Ui.EnvDir, "clip", "clipfix.dat")));

			var g = Ui.StartForm();
			try {
				var list = Ui.Run(() => g.CEnv.ClipfixList.ToList());
				Assert.Equal(new[] { "old", "date", "grp" }, list.Select(x => x.Name).ToArray());
				Assert.Equal(new[] { 913, 914, 921 }, list.Select(x => x.Type).ToArray());
				Assert.Equal("on @yyyy", list[1].ClipTxt);
			} finally { Ui.Exit(g); }
		}

		// A group whose phrases were all taken out of the tree is saved empty.
		[Fact]
		public void EmptiedGroupLosesItsPhrases()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => f.CEnv.ClipfixList.Add(new ClipItem(f, 921, "grp", "") { ClipList = new List<ClipItem> { new ClipItem(f, 913, "kid", "kid") } }));
				Assert.True(Ui.Run(() => new ClipItem(f, 96, "", '-').ExecL(Point.Empty)));
				Ui.Pump(200);
				var d = Ui.Run(() => Get<DlgEnv>(f, "_DlgEnv"));
				var pg = Ui.Run(() => Get<Panel>(d, "PnlEnvPage").Controls.OfType<EnvPage.EnvPageClip>().Single(x => x.Visible));
				Ui.Run(() => {
					Get<TreeView>(pg, "TvwClipfix").Nodes[0].Nodes[0].Nodes[0].Remove();
					Get<Button>(d, "BtnOk").PerformClick();
				});
				Ui.Pump(200);
				Assert.Empty(Ui.Run(() => f.CEnv.ClipfixList.Single().ClipList ?? new List<ClipItem>()));
			} finally { Ui.Exit(f); }
		}

		// 938 on an image entry (as the clipboard check records one) saves it in the format of the
		// name the save dialog is given.
		[Fact]
		public void SaveClipImage()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			var file = Path.Combine(Ui.EnvDir, "saved.bmp");
			File.Delete(file);
			try {
				ClipItem img = null;
				Ui.Run(() => {
					using (var bmp = new Bitmap(3, 2)) img = new ClipItem(f, bmp);
					Call(f, "AddClipList", img);
				});
				// Mono's file dialog is a form of a type that is not public: found by its name.
				new Thread(() => {
					for (int i = 0; i < 200; i++) {
						Thread.Sleep(50);
						if (Ui.Run(() => {
							var m = Application.OpenForms.OfType<Form>().FirstOrDefault(x => x.Visible && x.GetType().Name == "DialogForm");
							if (m == null) return false;
							AllControls(m).OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
							((Button)m.AcceptButton).PerformClick();
							return true;
						})) return;
					}
				}) { IsBackground = true }.Start();
				Assert.True(Ui.Run(() => RItem(f, img, 938).ExecL(Point.Empty)));
				using (var saved = Image.FromFile(file)) {
					Assert.Equal(new Size(3, 2), saved.Size);
					Assert.Equal(System.Drawing.Imaging.ImageFormat.Bmp.Guid, saved.RawFormat.Guid);
				}
			} finally { Ui.Exit(f); File.Delete(file); }
		}

		// 940 locks an entry: it moves to the top and the reopened history menu paints it with the
		// lock icon; 940 again unlocks it.
		[Fact]
		public void LockedEntryIsPaintedInClipMenu()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				ClipItem a = null;
				Ui.Run(() => {
					new FuncItem(f, 91, "", "", "", "").ExecL(Point.Empty);	// clipboard history on
					f.ClipList.Add(new ClipItem(f, "first"));
					f.ClipList.Add(a = new ClipItem(f, "second"));
					new FuncItem(f, 110, "", "", "", "").ExecL(new Point(100, 100));
					a.PMenu = f.CMenu;
					RItem(f, a, 940).ExecL(Point.Empty);
				});
				Assert.True(Ui.Run(() => a.Lock));
				Assert.Equal("second", Ui.Run(() => f.ClipList[0].ClipTxt));
				Ui.Run(() => {
					var m = f.CMenu;
					Assert.Contains(a, m.ItemList);
					using (var bmp = new Bitmap(m.ClientSize.Width, m.ClientSize.Height))
					using (var g = Graphics.FromImage(bmp))
						m.Draw(g, m.ClientRectangle, m.ItemList);
				});
				Ui.Run(() => { a.PMenu = f.CMenu; RItem(f, a, 940).ExecL(Point.Empty); });
				Assert.False(Ui.Run(() => a.Lock));
			} finally { Ui.Exit(f); }
		}
	}
}
