using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Mars.Common;
using Mars.Common.Logging;

namespace Mars.quariVia.Core
{
	public enum UpdateStatus
	{
		UpdatePresents,
		LatestInstalled,
		LocalXmlFileNotFound,
		LocalXmlFileInvalid,
		Error
	}

	/// <summary>
	/// The check behind "Check for updates". The update description is a local XML file, named
	/// by the setting UpdateLocalXmlFile, of the form
	/// &lt;update&gt;&lt;version&gt;2.1.0.0&lt;/version&gt;&lt;download&gt;where to get it&lt;/download&gt;
	/// &lt;description&gt;what changed&lt;/description&gt;&lt;/update&gt;.
	/// </summary>
	public class UpdateChecker
	{
		/// <summary>
		/// Reads the description at location and compares its version with the installed one.
		/// </summary>
		public UpdateChecker(string location, string installedVersion)
		{
			try
			{
				if (!File.Exists(location))
				{
					SetResult(UpdateStatus.LocalXmlFileNotFound, Properties.Resources.UpdateLocalXmlFileNotFound, location);
					return;
				}

				XElement root = XDocument.Load(location).Root;
				Version latest;
				DownloadLocation = (string)root.Element("download");
				var description = (string)root.Element("description") ?? string.Empty;
				if (root.Name != "update" || !Version.TryParse((string)root.Element("version"), out latest) || string.IsNullOrEmpty(DownloadLocation))
				{
					SetResult(UpdateStatus.LocalXmlFileInvalid, Properties.Resources.UpdateLocalXmlFileInvalid, location);
					return;
				}

				if (latest > Version.Parse(installedVersion))
					SetResult(UpdateStatus.UpdatePresents, Properties.Resources.UpdatePresents, latest, description.Trim());
				else
					SetResult(UpdateStatus.LatestInstalled, Properties.Resources.UpdateLatestInstalled);
			}
			catch (XmlException)
			{
				SetResult(UpdateStatus.LocalXmlFileInvalid, Properties.Resources.UpdateLocalXmlFileInvalid, location);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is FormatException)
			{
				SetResult(UpdateStatus.Error, Properties.Resources.UpdateError, e.Message);
			}
		}

		public UpdateStatus Status { get; private set; }

		/// <summary>
		/// The answer to show the user.
		/// </summary>
		public string Message { get; private set; }

		private string DownloadLocation { get; set; }

		/// <summary>
		/// Checks the description that the setting names against the running version. At start-up
		/// it speaks only when an update is there; asked from the menu it always answers. An update
		/// found is offered, and taking it opens where to get it.
		/// </summary>
		public static void Check(IWin32Window owner, bool atStartup)
		{
			string location = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.UpdateLocalXmlFile);
			var check = new UpdateChecker(location, AppInfo.Version);
			Log.InfoFormat("Update check ({0}): {1}", location, check.Status);
			if (check.Status == UpdateStatus.UpdatePresents)
			{
				if (MessageBox.Show(owner, check.Message, Properties.Resources.Common_Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return;
				try
				{
					Process.Start(check.DownloadLocation);
				}
				catch (Exception e)
				{
					Log.Warn(e.ToString());
					MessageBox.Show(owner, FromMarkup(string.Format(Properties.Resources.UpdateError, e.Message)), Properties.Resources.Common_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else if (!atStartup)
			{
				bool latest = check.Status == UpdateStatus.LatestInstalled;
				MessageBox.Show(owner, check.Message, latest ? Properties.Resources.Common_Info : Properties.Resources.Common_Error,
					MessageBoxButtons.OK, latest ? MessageBoxIcon.Information : MessageBoxIcon.Error);
			}
		}

		private void SetResult(UpdateStatus status, string format, params object[] args)
		{
			Status = status;
			Message = FromMarkup(string.Format(format, args));
		}

		/// <summary>
		/// The texts break their lines with &lt;br /&gt;.
		/// </summary>
		private static string FromMarkup(string text)
		{
			return Regex.Replace(text, @"<br\s*/?>(\r?\n)?", Environment.NewLine);
		}
	}
}
