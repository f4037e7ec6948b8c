/*
 * Runs the built program under Mono as a user would, and drives it from outside with xdotool: a
 * window search finds the licence message and a Return key press answers it. Start launches the
 * program and leaves it running, optionally with a store folder as its XDG data home, while Run
 * waits for a command and returns its standard output. The reset test gives the program a fresh
 * temporary store so that the user.config it edits belongs to the test alone. The last test calls
 * the settings classes in-process instead.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Mars.quariVia.Core.Options;
using Xunit;

namespace Mars.Tests.Gui
{
	/// <summary>The program started as a user starts it: it stops at the licence check here.</summary>
	public class StartTests
	{
		private static readonly string Program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "quariVia.exe");

		private static Process Start(string arguments, string store = null)
		{
			// The program path is quoted so that a base directory with spaces stays a single
			// argument to mono; UseShellExecute must be false for EnvironmentVariables to be used.
			var info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1}", Program, arguments)) { UseShellExecute = false };
			// Asks Mono to map file paths case-insensitively and with either slash.
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			// With a store, the program keeps its per-user data there, and the reset test finds
			// its user.config below it; without one, the user's usual location is used.
			if(store != null)
				info.EnvironmentVariables["XDG_DATA_HOME"] = store;
			return Process.Start(info);
		}

		private static string Run(string command, string arguments)
		{
			using(var process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
			{
				// All output is read before waiting, since a child that fills the pipe would never
				// exit while nobody reads it.
				var output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		/// <summary>The ids of the windows titled with the product name, as the licence message is.</summary>
		private static string[] LicenceMessages()
		{
			// The anchors match only windows titled exactly quariVia; xdotool prints one id per
			// line, and dropping empty entries makes no window give an empty array.
			return Run("xdotool", "search --name ^quariVia$").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}

		[Fact]
		public void TheStartEndsAtTheLicenceCheckWithItsMessageAndASecondStartExitsAtOnce()
		{
			using(var first = Start(""))
			{
				string[] windows = null;
				// Waits, with the limit of 60 that MainWindow.Until takes, until at least one
				// message window exists, keeping the ids for the key press below.
				MainWindow.Until(() => (windows = LicenceMessages()).Length > 0, 60);
				using(var second = Start(""))
					Assert.True(second.WaitForExit(10000));
				Assert.False(first.HasExited);

				// If several windows match, the last id listed gets the key; answering the message
				// is what lets the first process finish.
				Run("xdotool", "key --window " + windows.Last() + " Return");

				Assert.True(first.WaitForExit(20000));
				Assert.Equal(0, first.ExitCode);
			}
		}

		private static void Reset(string store)
		{
			// The reset run must exit by itself with code 0 within twenty seconds.
			using(var reset = Start(ResetOptions.Switch, store))
			{
				Assert.True(reset.WaitForExit(20000));
				Assert.Equal(0, reset.ExitCode);
			}
		}

		private static XElement CoreSetting(XDocument config, string name)
		{
			// Single throws when the named setting is missing or listed twice, so the test fails
			// rather than editing the wrong entry.
			return config.Descendants("Mars.quariVia.Core.Properties.Settings").Elements("setting").Single(s => (string)s.Attribute("name") == name).Element("value");
		}

		[Fact]
		public void TheResetSwitchPutsStoredSettingsBackAndExitsBeforeTheCheck()
		{
			// A store of the program's own, as on a new machine: the first reset writes it, then
			// the choices are changed in it.
			var store = Path.Combine(Path.GetTempPath(), "quariVia" + Guid.NewGuid().ToString("N"));
			// The first reset creates the store and writes user.config; Single fails if it wrote
			// none or more than one.
			Reset(store);
			var file = Directory.GetFiles(store, "user.config", SearchOption.AllDirectories).Single();
			var config = XDocument.Load(file);
			// Non-default values written straight into the file, so the second reset has something
			// to put back.
			CoreSetting(config, "OverlayCrossHairType").Value = "2";
			CoreSetting(config, "OverlayCrossHairColor").Value = "Red";
			CoreSetting(config, "Language").Value = "de";
			config.Save(file);

			Reset(store);

			config = XDocument.Load(file);
			Assert.Equal("0", CoreSetting(config, "OverlayCrossHairType").Value);
			Assert.Equal("Black", CoreSetting(config, "OverlayCrossHairColor").Value);
			Assert.Equal("en", CoreSetting(config, "Language").Value);
			// No licence window is open, which shows the reset exited before the check.
			Assert.Empty(LicenceMessages());
		}

		[Fact]
		public void SettingsLeftAtTheirDefaultsKeepThemAcrossASaveAfterTheStartStep()
		{
			// No stored settings, as on a new machine.
			File.Delete(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);
			var core = Mars.quariVia.Core.Properties.Settings.Default;
			// Drops any values the shared instance read before the file was deleted.
			core.Reload();

			Mars.quariVia.SLR.Gui.Program.LoadSettings();
			// A change to an unrelated setting so that Save writes the file.
			core.ImageCounter++;
			core.Save();

			// A new instance reads what Save stored rather than the values cached in Default.
			var stored = new Mars.quariVia.Core.Properties.Settings();
			Assert.Equal(Color.Black.ToArgb(), stored.OverlayCrossHairColor.ToArgb());
			Assert.Equal("en", stored.Language);
		}
	}
}
