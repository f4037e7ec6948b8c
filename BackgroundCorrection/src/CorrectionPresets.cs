/*
 * Stores the Low, Middle and High gain pairs kept in user settings. A new instance starts from
 * defaults of -3, -5 and -10 for both gains.
 */
namespace BackgroundCorrection
{
	public class CorrectionPresets
	{
		public class PresetData
		{
			public double NormalizationGain
			{
				get;
				set;
			}

			public double WhitebalanceGain
			{
				get;
				set;
			}

			public PresetData()
			{
			}

			public PresetData(double normalizationGain, double whitebalanceGain)
			{
				NormalizationGain = normalizationGain;
				WhitebalanceGain = whitebalanceGain;
			}
		}

		public CorrectionPresets.PresetData Low
		{
			get;
			set;
		}

		public CorrectionPresets.PresetData Middle
		{
			get;
			set;
		}
		
		public CorrectionPresets.PresetData High
		{
			get;
			set;
		}

		public CorrectionPresets()
		{
			// Every new instance shares the same static default objects, so setting a gain on one
			// changes the defaults seen by every later instance.
			Low = low;
			Middle = middle;
			High = high;
		}

		static readonly PresetData low = new CorrectionPresets.PresetData(-3.0, -3.0);
		static readonly PresetData middle = new CorrectionPresets.PresetData(-5.0, -5.0);
		static readonly PresetData high = new CorrectionPresets.PresetData(-10.0, -10.0);
	}
}
