using System;
using System.IO;
using System.Reflection;

namespace Mars.Common.Logging
{
	/// <summary>
	/// Writes a plain text log to the user's application data folder, a file per program.
	/// </summary>
	public static class Log
	{
		private static readonly object syncRoot = new object();
		private static string logFile;

		public static void Init()
		{
			var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
			var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mars");
			Directory.CreateDirectory(folder);
			logFile = Path.Combine(folder, assembly.GetName().Name + ".log");
			Info("Log started");
		}

		public static void Debug(string message)
		{
			Write("DEBUG", message);
		}

		public static void DebugFormat(string format, params object[] args)
		{
			Write("DEBUG", string.Format(format, args));
		}

		public static void Info(string message)
		{
			Write("INFO", message);
		}

		public static void InfoFormat(string format, params object[] args)
		{
			Write("INFO", string.Format(format, args));
		}

		public static void Warn(string message)
		{
			Write("WARN", message);
		}

		public static void Error(string message)
		{
			Write("ERROR", message);
		}

		private static void Write(string level, string message)
		{
			var line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}", DateTime.Now, level, message);
			System.Diagnostics.Trace.WriteLine(line);
			if(logFile == null)
				return;
			lock(syncRoot)
				File.AppendAllText(logFile, line + Environment.NewLine);
		}
	}
}
