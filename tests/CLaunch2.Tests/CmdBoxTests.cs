using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CLaunch2.Item;
using Microsoft.Win32;
using Xunit;
using static CLaunch2.Tests.BarTests;

namespace CLaunch2.Tests
{
	// Command box.
	public class CmdBoxTests
	{
		static TextBox Box(CLaunchForm f) => Get<TextBox>(f, "CmdBox");

		static void Key(CLaunchForm f, Keys k) => Call(f, "CmdBox_KeyDown", Box(f), new KeyEventArgs(k));

		static string[] ListShown(CLaunchForm f)
		{
			var cl = Get<CmdList>(f, "_CmdList");
			return cl != null && cl.Visible ? Get<ListBox>(cl, "LbxCmd").Items.Cast<CmdItem>().Select(c => c.Command).ToArray() : null;
		}

		// The box opens from a middle click on the clock and from message 0x401 with lParam 1;
		// Escape closes it.
		[Fact]
		public void OpenAndCloseCommandBox()
		{
			Ui.CleanEnv();
			var f = Ui.StartForm();
			try {
				Ui.Run(() => f.ClockBtn.BtnExec(MouseButtons.Middle, Point.Empty));
				Assert.True(Ui.Run(() => Box(f).Visible));
				Ui.Run(() => Key(f, Keys.Escape));
				Assert.False(Ui.Run(() => Box(f).Visible));
				Ui.Run(() => Send(f, 0x401, 1));
				Assert.True(Ui.Run(() => Box(f).Visible));
			} finally { Ui.Exit(f); }
		}

		// Typing shows the completion list of item commands and built-ins and completes the text;
		// a folder path ending in '\' lists that folder.
		[Fact]
		public void CompletionListsCommandsAndFolders()
		{
			Ui.CleanEnv();
			var dir = Path.Combine(Ui.EnvDir, "cmpl");
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			File.WriteAllText(Path.Combine(dir, "a.txt"), "");
			var f = Ui.StartForm();
			try {
				Ui.Run(() => {
					f.CEnv.ItemList.Add(new BaseItem(f, 1, "edit", "/bin/true") { Command = "myeditor" });
					f.CmdShowTbox();
					Box(f).Text = "myed";
				});
				Ui.Pump(100);
				Assert.Equal(new[] { "myeditor" }, Ui.Run(() => ListShown(f)));
				Assert.Equal("myeditor", Ui.Run(() => Box(f).Text));
				Ui.Run(() => Box(f).Text = ":se");
				Assert.Contains(":setup", Ui.Run(() => ListShown(f)));
				Ui.Run(() => Box(f).Text = dir.Replace('/', '\\') + "\\");
				Assert.Equal(new[] { "sub\\", "a.txt" }, Ui.Run(() => ListShown(f)));
			} finally { Ui.Exit(f); Directory.Delete(dir, true); }
		}

		// Enter runs an item's command with the stored and typed parameters, a ':' built-in, or an
		// existing path typed with '\'.
		[Fact]
		public void EnterRunsCommandBuiltinOrPath()
		{
			Ui.CleanEnv();
			var outFile = Path.Combine(Ui.EnvDir, "cmd.out");
			var f = Ui.StartForm();
			try {
				var itm = Ui.Run(() => ScriptItem(f, "cmdrun", outFile, "runit"));
				Ui.Run(() => {
					itm.Prm = "stored";
					f.CEnv.ItemList.Add(itm);
					f.CmdShowTbox();
					Box(f).Text = "runit typed";
					Key(f, Keys.Return);
				});
				Assert.Equal("stored typed", WaitFile(outFile));
				Assert.False(Ui.Run(() => Box(f).Visible));

				File.Delete(outFile);
				Ui.Run(() => { f.CmdShowTbox(); Box(f).Text = itm.Path.Replace('/', '\\'); Key(f, Keys.Return); });
				Assert.Equal("", WaitFile(outFile));

				Ui.Run(() => { f.CmdShowTbox(); Box(f).Text = ":lmenu"; Key(f, Keys.Return); });
				Ui.Pump(200);
				Assert.True(Ui.Run(() => f.LMenu != null && f.LMenu.Visible && f.LMenu.ItemList.Contains(itm)));
			} finally { Ui.Exit(f); }
		}

		// Text that is no command is searched: the default browser (from the registry) opens
		// CmdSearchUrl with the encoded text.
		[Fact]
		public void UnknownTextIsSearchedInDefaultBrowser()
		{
			Ui.CleanEnv();
			var outFile = Path.Combine(Ui.EnvDir, "search.out");
			const string choice = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice";
			var f = Ui.StartForm();
			try {
				var browser = Ui.Run(() => ScriptItem(f, "browser", outFile)).Path;
				using (var k = Registry.CurrentUser.CreateSubKey(choice)) k.SetValue("ProgId", "CL2TestURL");
				using (var k = Registry.ClassesRoot.CreateSubKey(@"CL2TestURL\shell\open\command")) k.SetValue("", "\"" + browser + "\" \"%1\"");
				Ui.Run(() => {
					f.CEnv.CmdSearchUrl = "http://127.0.0.1/?q=%s";
					f.CmdShowTbox();
					Box(f).Text = "two words";
					Call(f, "CmdHideList");
					Key(f, Keys.Return);
				});
				Assert.Equal("http://127.0.0.1/?q=two+words", WaitFile(outFile));
			} finally {
				Registry.CurrentUser.DeleteSubKeyTree(choice, false);
				Registry.ClassesRoot.DeleteSubKeyTree("CL2TestURL", false);
				Ui.Exit(f);
			}
		}
	}
}
