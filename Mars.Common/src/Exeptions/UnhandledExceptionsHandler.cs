using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Mars.Common.Logging;

namespace Mars.Common.Exeptions
{
	/// <summary>
	/// Catches what nothing else caught, on the UI thread and on any other, logs it and shows the
	/// error report with the files added by AddReportFile.
	/// </summary>
	public static class UnhandledExceptionsHandler
	{
		private static readonly List<string> reportFiles = new List<string>();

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
			Handle(e.Exception, false);
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Handle(e.ExceptionObject as Exception, e.IsTerminating);
		}

		private static void Handle(Exception exception, bool fatal)
		{
			Log.Error(string.Format("Unhandled exception: {0}{1}Report files: {2}", exception, Environment.NewLine, string.Join(", ", reportFiles)));
			using(var dialog = new ErrorReportDialog(new ErrorReport(AppInfo.ProductName, exception, reportFiles, null, fatal)))
				dialog.ShowDialog();
		}
	}
}
