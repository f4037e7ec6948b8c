using System;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;

namespace Mars.Common.Tools
{
	/// <summary>
	/// Binds control properties to settings: each change of a bound property is written to its
	/// setting and the settings are saved.
	/// </summary>
	public class SettingsBinder
	{
		private readonly ApplicationSettingsBase settings;

		public SettingsBinder(ApplicationSettingsBase settings)
		{
			this.settings = settings;
		}

		/// <summary>
		/// The property's change event is found by the Windows Forms naming, property name plus
		/// "Changed" (Checked: CheckedChanged).
		/// </summary>
		public void AddBinging(Control control, string propertyName, string settingName)
		{
			PropertyInfo property = control.GetType().GetProperty(propertyName);
			EventInfo changed = control.GetType().GetEvent(propertyName + "Changed");
			changed.AddEventHandler(control, new EventHandler((sender, e) =>
			{
				settings[settingName] = property.GetValue(control, null);
				settings.Save();
			}));
		}
	}
}
