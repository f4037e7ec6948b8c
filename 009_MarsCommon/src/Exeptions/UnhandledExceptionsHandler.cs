using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Mars.Common.Logging;

namespace Mars.Common.Exeptions
{
	/// <summary>
	/// Catches what nothing else caught, on the UI thread and on any other, and logs it with the
	/// files an error report attaches.
	/// </summary>
	public static class UnhandledExceptionsHandler
	{
		private static readonly List<string> reportFiles = new List<string>();

		public static IList<string> ReportFiles
		{
			get { return reportFiles.AsReadOnly(); }
		}

		public static void Start()
		{
			Application.ThreadException += OnThreadException;
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
		}

		public static void Stop()
		{
			Application.ThreadException -= OnThreadException;
			AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
		}

		public static void AddReportFile(string fileName)
		{
			if(!string.IsNullOrEmpty(fileName) && !reportFiles.Contains(fileName))
				reportFiles.Add(fileName);
		}

		private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Handle(e.Exception);
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Handle(e.ExceptionObject as Exception);
		}

		private static void Handle(Exception exception)
		{
			Log.Error(string.Format("Unhandled exception: {0}{1}Report files: {2}", exception, Environment.NewLine, string.Join(", ", reportFiles)));
		}
	}
}
