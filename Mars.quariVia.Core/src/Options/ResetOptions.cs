using System;
using System.Configuration;
using System.Linq;

namespace Mars.quariVia.Core.Options
{
	/// <summary>
	/// The command line switch that puts every setting of the program back to its default.
	/// </summary>
	public static class ResetOptions
	{
		public const string Switch = "/reset";

		/// <summary>The settings of every part.</summary>
		public static readonly ApplicationSettingsBase[] Parts =
		{
			Properties.Settings.Default,
			Mars.quariVia.Voice.Settings.Default,
			ImageProcessorModule.Properties.Settings.Default,
			BackgroundCorrection.Properties.Settings.Default
		};

		/// <summary>
		/// With the switch among the arguments, resets and saves the settings of every part, calls
		/// resetOwnOptions for the caller's own and returns true; otherwise changes nothing and
		/// returns false.
		/// </summary>
		public static bool Reset(string[] args, Action resetOwnOptions)
		{
			if(args == null || !args.Any(a => string.Equals(a, Switch, StringComparison.OrdinalIgnoreCase)))
				return false;

			ResetAll();
			if(resetOwnOptions != null)
				resetOwnOptions();
			return true;
		}

		/// <summary>Resets and saves the settings of every part.</summary>
		public static void ResetAll()
		{
			foreach(var settings in Parts)
			{
				settings.Reset();
				settings.Save();
			}
		}
	}
}
