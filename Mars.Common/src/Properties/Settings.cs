namespace Mars.Common.Properties
{
	public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// The loopback port on which the TWAIN listener waits for the TWAIN client.
		/// </summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("50275")]
		public int TwainPort
		{
			get { return ((int)(this["TwainPort"])); }
			set { this["TwainPort"] = value; }
		}
	}
}
