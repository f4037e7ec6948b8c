namespace Mars.Common
{
	/// <summary>
	/// The admin password as the main window stores it (encrypted), under the program's own
	/// registry key, so that it outlives the settings file.
	/// </summary>
	public static class LockData
	{
		private const string PasswordValue = "Password";

		public static string Password
		{
			get
			{
				using(var key = AppInfo.OpenAppRootKey())
					return key.GetValue(PasswordValue) as string ?? string.Empty;
			}
			set
			{
				using(var key = AppInfo.OpenAppRootKey())
					key.SetValue(PasswordValue, value ?? string.Empty);
			}
		}
	}
}
