/*
 * Checks that a first start from an empty settings folder shows the fixed buttons, and that values
 * set on the running form are saved on exit and read back by the next form.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace CLaunch2.Tests
{
	public class StartTests
	{
		// A first start shows the fixed buttons; exit writes claunch.xml, and the next start reads
		// the settings back.
		[Fact]
		public void FirstStartShowsFixedButtonsAndSettingsRoundTrip()
		{
			// Deleting earlier settings files makes this a first start, so no saved claunch.xml
			// can decide the buttons.
			Ui.CleanEnv();
			var f = Ui.StartForm();
			var types = Ui.Run(() => f.BtnList.Select(b => b.Type).ToArray());
			Assert.Equal(new[] { 101, 135, 102, 103 }, types);
			Assert.True(Ui.Run(() => f.Visible));

			// The location set here comes back in the next form as Xpos 123 and Ypos 45.
			Ui.Run(() => { f.Location = new System.Drawing.Point(123, 45); f.CEnv.Vertical = true; f.CEnv.CmdSearchUrl = "http://127.0.0.1/?q="; });
			Ui.Exit(f);
			Assert.True(File.Exists(Path.Combine(Ui.EnvDir, "claunch.xml")));

			var g = Ui.StartForm();
			Assert.Equal(123, Ui.Run(() => g.CEnv.Xpos));
			Assert.Equal(45, Ui.Run(() => g.CEnv.Ypos));
			Assert.True(Ui.Run(() => g.CEnv.Vertical));
			Assert.Equal("http://127.0.0.1/?q=", Ui.Run(() => g.CEnv.CmdSearchUrl));
			Ui.Exit(g);
		}
	}
}
