/*
 * Tests the unhandled-exception report and the update check against files in a fresh temporary
 * folder. The report test registers an existing and a missing file, starts the handler and raises
 * a thread exception. It reads the report text from the dialog that opens, then saves an
 * ErrorReport and checks that the zip holds the existing file plus report.txt with the same text.
 * The update tests write a description XML, or none. They check UpdateChecker's status and
 * message, and whether Check opens a window when called at start-up or from the menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Exeptions;
using Mars.quariVia.Core;
using Mars.Tests.Core;
using Xunit;
using static Mars.Tests.Dialogs.Modal;
using Resources = Mars.quariVia.Core.Properties.Resources;

namespace Mars.Tests.Dialogs
{
	public class ReportAndUpdateTests : CoreSettingsTest
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own empty folder.
		/// </summary>
		private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

		public ReportAndUpdateTests()
		{
			// The report text is expected to show this product name and version, and the static
			// update check compares against this version.
			AppInfo.Init("quariVia", "1.0.0.0", DeviceType.SLR, ProductType.Application, null);
		}

		[Fact]
		public void AnUnhandledExceptionShowsTheReportWhichSavesOneArchiveWithTheFiles()
		{
			var config = Path.Combine(folder, "quariVia.exe.config");
			File.WriteAllText(config, "<configuration />");
			UnhandledExceptionsHandler.AddReportFile(config);
			UnhandledExceptionsHandler.AddReportFile(Path.Combine(folder, "missing.config"));
			string shown = null;
			// Start has to come before the exception is raised so the report dialog opens. Stop in
			// finally unhooks the handler even if Answer throws.
			UnhandledExceptionsHandler.Start();
			try
			{
				Answer(() => Application.OnThreadException(new InvalidOperationException("Broke on purpose")), form =>
				{
					shown = Find<TextBox>(form, "txtReport").Text;
					form.Close();
				});
			}
			finally
			{
				UnhandledExceptionsHandler.Stop();
			}
			Assert.Contains("Product: quariVia", shown);
			Assert.Contains("Version: 1.0.0.0", shown);
			Assert.Contains("System: ", shown);
			Assert.Contains("InvalidOperationException: Broke on purpose", shown);
			Assert.Contains(config, shown);
			// A registered file that does not exist is still listed, with a (missing) note.
			Assert.Contains("missing.config (missing)", shown);

			var report = new ErrorReport(AppInfo.ProductName, null, new List<string> { config, Path.Combine(folder, "missing.config") }, null, false);
			var archive = Path.Combine(folder, "report.zip");
			report.Save(archive);
			using(var zip = ZipFile.OpenRead(archive))
			{
				// The missing file gives no zip entry. Entry names are sorted because their order
				// is not part of the check.
				Assert.Equal(new[] { "quariVia.exe.config", "report.txt" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
				using(var reader = new StreamReader(zip.GetEntry("report.txt").Open()))
					Assert.Equal(report.Text, reader.ReadToEnd());
			}
		}

		/// <summary>
		/// Writes content to a file of that name in the test folder and returns the path. Null
		/// content leaves no file, for the not-found case.
		/// </summary>
		private string Description(string name, string content)
		{
			var file = Path.Combine(folder, name);
			if(content != null)
				File.WriteAllText(file, content);
			return file;
		}

		[Theory]
		[InlineData("1.2.0.0", UpdateStatus.UpdatePresents)]
		[InlineData("1.0.0.0", UpdateStatus.LatestInstalled)]
		[InlineData(null, UpdateStatus.LocalXmlFileNotFound)]
		[InlineData("<update><version>1.2", UpdateStatus.LocalXmlFileInvalid)]
		[InlineData("<update><download>x</download></update>", UpdateStatus.LocalXmlFileInvalid)]
		public void TheUpdateCheckAnswersFromTheDescription(string version, UpdateStatus status)
		{
			var content = version == null || version.StartsWith("<") ? version :
				"<update><version>" + version + "</version><download>file:///tmp/x.zip</download><description>Faster.</description></update>";
			var file = Description("update.xml", content);
			var check = new UpdateChecker(file, "1.0.0.0");
			Assert.Equal(status, check.Status);
			var expected = new Dictionary<UpdateStatus, string>
			{
				{ UpdateStatus.UpdatePresents, string.Format(Resources.UpdatePresents, "1.2.0.0", "Faster.") },
				{ UpdateStatus.LatestInstalled, Resources.UpdateLatestInstalled },
				{ UpdateStatus.LocalXmlFileNotFound, string.Format(Resources.UpdateLocalXmlFileNotFound, file) },
				{ UpdateStatus.LocalXmlFileInvalid, string.Format(Resources.UpdateLocalXmlFileInvalid, file) }
			}[status];
			// The expected text loses its <br /> markers and newlines, and the message loses its
			// line breaks, so only the words are compared.
			Assert.Equal(expected.Replace("<br />", string.Empty).Replace("\n", string.Empty),
				check.Message.Replace(Environment.NewLine, string.Empty).Replace("\n", string.Empty));
		}

		[Fact]
		public void AtStartUpTheCheckSpeaksOnlyOfAnUpdateAndFromTheMenuAlways()
		{
			Settings.UpdateLocalXmlFile = Description("same.xml", "<update><version>1.0.0.0</version><download>x</download></update>");
			// The true argument is the start-up call. With the same version it opens no window,
			// while the menu call (false) shows exactly one.
			Assert.Equal(0, Answer(() => UpdateChecker.Check(null, true), form => form.Close()));
			Assert.Equal(1, Answer(() => UpdateChecker.Check(null, false), form => form.Close()));

			Settings.UpdateLocalXmlFile = Path.Combine(folder, "missing.xml");
			// A missing description also stays silent at start-up.
			Assert.Equal(0, Answer(() => UpdateChecker.Check(null, true), form => form.Close()));

			Settings.UpdateLocalXmlFile = Description("newer.xml", "<update><version>1.0.1</version><download>x</download></update>");
			Assert.Equal(1, Answer(() => UpdateChecker.Check(null, true), form => form.Close()));
		}
	}
}
