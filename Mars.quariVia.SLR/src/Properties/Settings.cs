namespace Mars.quariVia.SLR.Properties
{
	/// <summary>
	/// The camera layer's user settings: whether the live view autofocus is used (off lets the
	/// lens be driven by hand and the zoom area be moved), and the last colour temperature set.
	/// Setting one raises PropertyChanged with its name.
	/// </summary>
	public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool Autofocus
		{
			get { return ((bool)(this["Autofocus"])); }
			set { this["Autofocus"] = value; }
		}

		/// <summary>Colour temperature in kelvin.</summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("5200")]
		public int WhiteBalance
		{
			get { return ((int)(this["WhiteBalance"])); }
			set { this["WhiteBalance"] = value; }
		}
	}
}
