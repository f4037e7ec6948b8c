/*
 * Exercises OptionsForm with the page set the main window asks for. Show opens the form modally
 * and lets the callback play the user, returning how the form closed. The tests check several
 * things: OK applies values at once (the next file name) and stores them (seen after Reload), and
 * Cancel drops edits. CheckInput refuses a bad folder, prefix or too-small size limit. Only pages
 * that have settings get a tab. The Security page's reset restores the defaults once its
 * confirmation is answered.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mars.quariVia.Core;
using Mars.quariVia.Core.Options;
using Mars.Tests.Core;
using Xunit;
using VoiceSettings = Mars.quariVia.Voice.Settings;
using static Mars.Tests.Dialogs.Modal;

namespace Mars.Tests.Dialogs
{
	public class OptionsFormTests : CoreSettingsTest
	{
		/// <summary>The pages FormMain asks for.</summary>
		private const OptionPage MainPages = OptionPage.Generic30 | OptionPage.Generic30_Wi | OptionPage.Generic |
			OptionPage.Voice | OptionPage.Connectivity | OptionPage.Security;

		private static DialogResult Show(Action<Form> user)
		{
			var result = DialogResult.None;
			using(var form = new OptionsForm(MainPages))
				Answer(() => result = form.ShowDialog(), user);
			return result;
		}

		[Fact]
		public void OkSavesWhatIsInForceAtOnceAndAfterARestartCancelDropsTheChanges()
		{
			var folder = Path.GetTempPath();
			Assert.Equal(DialogResult.OK, Show(form =>
			{
				Find<TextBox>(form, "txtImageFolder").Text = folder;
				Find<TextBox>(form, "txtImagePrefix").Text = "pass";
				Find<CheckBox>(form, "chkLimitImageSize").Checked = true;
				Find<NumericUpDown>(form, "numImageSizeLimit").Value = 200;
				Find<CheckBox>(form, "chkHideToTray").Checked = false;
				Click(form, "btnOk");
			}));
			// The next name joins the new prefix, a four-digit counter and the extension, here
			// pass + 0001 + .jpg, so the prefix took effect without a restart.
			Assert.Equal("pass0001.jpg", FileNameGenerator.GetCurrentName(ImageFormat.Jpeg));

			// Reload reads the stored values back as a restart would. The limit is entered in
			// kilobytes and stored in bytes, so 200 becomes 204800.
			Settings.Reload();
			Assert.Equal(folder, Settings.ImageFolder);
			Assert.True(Settings.LimitImageSize);
			Assert.Equal(200 * 1024, Settings.ImageSizeLimit);
			Assert.False(Settings.HideToTray);

			string shown = null;
			Assert.Equal(DialogResult.Cancel, Show(form =>
			{
				// Reads what the reopened form shows, to prove it loaded the saved prefix before
				// this edit is cancelled.
				shown = Find<TextBox>(form, "txtImagePrefix").Text;
				Find<TextBox>(form, "txtImagePrefix").Text = "other";
				Click(form, "btnCancel");
			}));
			Settings.Reload();
			Assert.Equal("pass", shown);
			Assert.Equal("pass", Settings.ImagePrefix);
		}

		/// <summary>
		/// Rows: letters and digits with a 10 KB limit pass, and an empty folder passes in the
		/// accepted rows. A missing folder and a prefix with a space are refused, as is a 5 KB
		/// limit when limiting is on. The same 5 KB passes with limiting off, so the limit is
		/// checked only when it is enabled.
		/// </summary>
		[Theory]
		[InlineData("", "Id7", true, 10, null)]
		[InlineData("/no/such/folder", "id", false, 0, "Options_WrongFolder")]
		[InlineData("", "id 1", false, 0, "Options_WrongPrefix")]
		[InlineData("", "id", true, 5, "ImageSizeLimitTooLow")]
		[InlineData("", "id", false, 5, null)]
		public void TheRulesRefuseABadFolderPrefixOrSizeLimit(string folder, string prefix, bool limit, int limitKb, string refusal)
		{
			using(var form = new OptionsForm(MainPages))
			{
				Find<TextBox>(form, "txtImageFolder").Text = folder;
				Find<TextBox>(form, "txtImagePrefix").Text = prefix;
				Find<CheckBox>(form, "chkLimitImageSize").Checked = limit;
				Find<NumericUpDown>(form, "numImageSizeLimit").Value = limitKb;
				var expected = refusal == null ? null : Mars.quariVia.Core.Properties.Resources.ResourceManager.GetString(refusal);
				Assert.Equal(expected, form.CheckInput());
			}
		}

		[Fact]
		public void APageAskedForGetsATabOnlyWhenItHasSettings()
		{
			using(var form = new OptionsForm(MainPages))
				Assert.Equal(new[] { "Files", "Image", "General", "Voice", "Security" }, Find<TabControl>(form, "tabs").TabPages.Cast<TabPage>().Select(p => p.Text));
			// Connectivity is in both page sets, yet it adds no tab in either.
			using(var form = new OptionsForm(OptionPage.Generic | OptionPage.Connectivity))
				Assert.Equal(new[] { "General" }, Find<TabControl>(form, "tabs").TabPages.Cast<TabPage>().Select(p => p.Text));
		}

		[Fact]
		public void SecurityResetsEverySettingOnceConfirmed()
		{
			Settings.ImagePrefix = "changed";
			Settings.Save();
			// The voice value is changed but not saved, and the reset is expected to turn it back
			// on too.
			VoiceSettings.Default.VoiceInformantEnabled = false;
			Assert.Equal(DialogResult.OK, Show(form =>
			{
				// Answer calls this callback for every modal window. Any window other than the
				// options form is taken as the reset's confirmation and answered OK. The options
				// form itself is expected to end with OK after the reset.
				if(!(form is OptionsForm))
				{
					form.DialogResult = DialogResult.OK;
					return;
				}
				Find<TabControl>(form, "tabs").SelectedTab = Find<TabPage>(form, "tabSecurity");
				Click(form, "btnReset");
			}));
			Assert.Equal(string.Empty, Settings.ImagePrefix);
			Assert.True(VoiceSettings.Default.VoiceInformantEnabled);
		}
	}
}
