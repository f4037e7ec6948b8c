using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Mars.Common.Exeptions
{
	/// <summary>
	/// What a report to the maker's support holds: the product, its version, the system, the
	/// exception (none when the user sends one from the menu) and the files to attach.
	/// </summary>
	public class ErrorReport
	{
		private const string ReportEntryName = "report.txt";

		public ErrorReport(string productName, Exception exception, IEnumerable<string> files, string comment, bool fatal)
		{
			ProductName = productName;
			Version = AppInfo.Version;
			SystemInfo = string.Format("{0} ({1}-bit), CLR {2}{3}", Environment.OSVersion, Environment.Is64BitProcess ? 64 : 32,
				Environment.Version, Type.GetType("Mono.Runtime") != null ? " (Mono)" : string.Empty);
			Exception = exception;
			Files = (files ?? Enumerable.Empty<string>()).Where(f => !string.IsNullOrEmpty(f)).Select(Path.GetFullPath).Distinct().ToList();
			Comment = comment;
			Fatal = fatal;
			Time = DateTime.Now;
		}

		public string ProductName { get; private set; }

		public string Version { get; private set; }

		public string SystemInfo { get; private set; }

		public Exception Exception { get; private set; }

		public IList<string> Files { get; private set; }

		public string Comment { get; private set; }

		/// <summary>
		/// True when the exception ends the program.
		/// </summary>
		public bool Fatal { get; private set; }

		public DateTime Time { get; private set; }

		public string Text
		{
			get
			{
				var text = new StringBuilder();
				text.AppendLine("Product: " + ProductName);
				text.AppendLine("Version: " + Version);
				text.AppendLine("Time: " + Time.ToString("yyyy-MM-dd HH:mm:ss"));
				text.AppendLine("System: " + SystemInfo);
				if(!string.IsNullOrEmpty(Comment))
					text.AppendLine("Comment: " + Comment);
				if(Exception != null)
				{
					text.AppendLine("Fatal: " + (Fatal ? "yes" : "no"));
					text.AppendLine("Exception:");
					text.AppendLine(Exception.ToString());
				}
				text.AppendLine("Files:");
				foreach(var file in Files)
					text.AppendLine("  " + file + (File.Exists(file) ? string.Empty : " (missing)"));
				return text.ToString();
			}
		}

		/// <summary>
		/// Writes one ZIP archive: the report text as report.txt, and each file that exists.
		/// </summary>
		public void Save(string archiveFile)
		{
			using(var archive = new ZipArchive(File.Create(archiveFile), ZipArchiveMode.Create))
			{
				var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ReportEntryName };
				using(var writer = new StreamWriter(archive.CreateEntry(ReportEntryName).Open(), new UTF8Encoding(false)))
					writer.Write(Text);
				foreach(var file in Files.Where(File.Exists))
				{
					var name = Path.GetFileName(file);
					for(int i = 2; !names.Add(name); i++)
						name = Path.GetFileNameWithoutExtension(file) + "_" + i + Path.GetExtension(file);
					using(var source = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					using(var entry = archive.CreateEntry(name).Open())
						source.CopyTo(entry);
				}
			}
		}
	}
}
