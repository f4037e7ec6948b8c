using System;
using Microsoft.Win32;
using Mars.Common.Tools;

namespace Mars.Common
{
	/// <summary>
	/// The kind of camera a version of the program drives.
	/// </summary>
	public enum DeviceType
	{
		SLR
	}

	/// <summary>
	/// How the program is delivered.
	/// </summary>
	public enum ProductType
	{
		Application
	}

	/// <summary>
	/// What the running program is: its name, version and the files its error reports attach.
	/// Program.Main fills it before anything else reads it.
	/// </summary>
	public static class AppInfo
	{
		private const string ProductNameValue = "ProductName";
		private static string appName;
		private static string[] configFiles = new string[0];

		public static string ProductName { get; private set; }

		public static string Version { get; private set; }

		/// <summary>
		/// The files attached to an error report (the application config, the user config, ...).
		/// </summary>
		public static string[] ConfigFiles
		{
			get { return (string[])configFiles.Clone(); }
		}

		public static void Init(string name, string version, DeviceType deviceType, ProductType productType, string[] reportFiles)
		{
			appName = name;
			ProductName = name;
			Version = version;
			configFiles = reportFiles == null ? new string[0] : (string[])reportFiles.Clone();
		}

		/// <summary>
		/// A personalized build names its product under the program's registry key (value
		/// "ProductName"); without it the name given to Init stays.
		/// </summary>
		public static void LoadPersonalizeStrings()
		{
			using(RegistryKey key = OpenAppRootKey())
			{
				var productName = key.GetValue(ProductNameValue) as string;
				if(!productName.IsNullOrEmpty())
					ProductName = productName;
			}
		}

		/// <summary>
		/// The program's own key under the current user's registry (HKCU\Software\Mars\name; Mono
		/// keeps a registry of its own), created when missing. The caller disposes it.
		/// </summary>
		public static RegistryKey OpenAppRootKey()
		{
			return Registry.CurrentUser.CreateSubKey(@"Software\Mars\" + (appName ?? "quariVia"));
		}
	}
}
