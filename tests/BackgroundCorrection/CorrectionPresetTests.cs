/*
 * Checks the named correction presets and their first-use storage in the user settings. FindByName
 * matches names without regard to case and returns the shared Empty preset for an unknown name or
 * null.
 */
using BackgroundCorrection;
using Xunit;
using Settings = BackgroundCorrection.Properties.Settings;

namespace Mars.Tests.BackgroundCorrection
{
	public class CorrectionPresetTests
	{
		[Fact]
		public void FindByNameIgnoresCaseAndFallsBackToEmpty()
		{
			var middle = CorrectionPreset.FindByName("middle");
			Assert.Equal("Middle", middle.Name);
			Assert.Equal(-5.0, middle.NormalizationGain);

			Assert.Same(CorrectionPreset.Empty, CorrectionPreset.FindByName("unknown"));
			Assert.Same(CorrectionPreset.Empty, CorrectionPreset.FindByName(null));
		}

		[Fact]
		public void FirstUseStoresTheDefaultPresetsInTheUserSettings()
		{
			// What the first use of CorrectionPreset runs, on a store without presets.
			Settings.Default.Presets = null;
			// Saving the cleared store and then calling Initialize makes sure the presets come
			// from Initialize. Reload afterwards reads back what was actually persisted.
			Settings.Default.Save();

			CorrectionPreset.Initialize();

			Settings.Default.Reload();
			Assert.NotNull(Settings.Default.Presets);
			Assert.Equal(-10.0, Settings.Default.Presets.High.WhitebalanceGain);
		}
	}
}
