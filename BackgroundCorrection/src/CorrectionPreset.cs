/*
 * Exposes three named presets, Low, Middle and High, whose gains come from the CorrectionPresets
 * in user settings and whose titles come from resources. The static constructor builds Empty, then
 * Initialize saves default presets when settings hold none and reloads the list. FindByName
 * matches names ignoring case and falls back to Empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BackgroundCorrection
{
	public class CorrectionPreset
	{
		public static readonly CorrectionPreset Empty;

		private static readonly List<CorrectionPreset> presets;

		public static IEnumerable<CorrectionPreset> Presets
		{
			get
			{
				return presets;
			}
		}

		public string Name
		{
			get;
			private set;
		}

		public string Title
		{
			get;
			private set;
		}

		public double NormalizationGain
		{
			get;
			private set;
		}

		public double WhitebalanceGain
		{
			get;
			private set;
		}

		static CorrectionPreset()
		{
			// PresetData's parameterless constructor leaves both gains at 0.
			Empty = new CorrectionPreset(new CorrectionPresets.PresetData(), "Empty", "Empty");
			presets = new List<CorrectionPreset>();
			Initialize();
		}

		public static void Initialize()
		{
			if(BackgroundCorrection.Properties.Settings.Default.Presets == null)
				SaveDefaultPresets();
			LoadPresets();
		}

		private static void LoadPresets()
		{
			// Clearing first lets Initialize run again without duplicate entries.
			presets.Clear();
			presets.Add(new CorrectionPreset(BackgroundCorrection.Properties.Settings.Default.Presets.Low, "Low", BackgroundCorrection.Properties.Resources.Presets_Low));
			presets.Add(new CorrectionPreset(BackgroundCorrection.Properties.Settings.Default.Presets.Middle, "Middle", BackgroundCorrection.Properties.Resources.Presets_Middle));
			presets.Add(new CorrectionPreset(BackgroundCorrection.Properties.Settings.Default.Presets.High, "High", BackgroundCorrection.Properties.Resources.Presets_High));
		}

		private static void SaveDefaultPresets()
		{
			BackgroundCorrection.Properties.Settings.Default.Presets = new CorrectionPresets();
			BackgroundCorrection.Properties.Settings.Default.Save();
		}

		public static CorrectionPreset FindByName(string profileName)
		{
			// An unknown or null name yields Empty rather than null.
			return Presets.SingleOrDefault(r => r.Name.Equals(profileName, StringComparison.InvariantCultureIgnoreCase)) ?? Empty;
		}

		private CorrectionPreset(CorrectionPresets.PresetData data, string name, string title)
		{
			NormalizationGain = data.NormalizationGain;
			WhitebalanceGain = data.WhitebalanceGain;
			Name = name;
			Title = title;
		}

		public override string ToString()
		{
			return Title;
		}
	}
}
