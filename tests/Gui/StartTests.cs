using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Mars.Tests.Gui
{
	/// <summary>The program started as a user starts it: it stops at the licence check here.</summary>
	public class StartTests
	{
		private static readonly string Program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "quariVia.exe");

		private static Process Start(string arguments)
		{
			var info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1}", Program, arguments)) { UseShellExecute = false };
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			return Process.Start(info);
		}

		private static string Run(string command, string arguments)
		{
			using(var process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
			{
				var output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		/// <summary>The ids of the windows titled with the product name, as the licence message is.</summary>
		private static string[] LicenceMessages()
		{
			return Run("xdotool", "search --name ^quariVia$").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}

		[Fact]
		public void TheStartEndsAtTheLicenceCheckWithItsMessageAndASecondStartExitsAtOnce()
		{
			using(var first = Start(""))
			{
				string[] windows = null;
				MainWindow.Until(() => (windows = LicenceMessages()).Length > 0, 60);
				using(var second = Start(""))
					Assert.True(second.WaitForExit(10000));
				Assert.False(first.HasExited);

				Run("xdotool", "key --window " + windows.Last() + " Return");

				Assert.True(first.WaitForExit(20000));
				Assert.Equal(0, first.ExitCode);
			}
		}

		[Fact]
		public void TheResetSwitchResetsAndExitsBeforeTheCheck()
		{
			using(var reset = Start("/reset"))
			{
				Assert.True(reset.WaitForExit(20000));
				Assert.Equal(0, reset.ExitCode);
			}
			Assert.Empty(LicenceMessages());
		}
	}
}
