/*
 * Checks that ResetOptions.Reset restores the defaults in the Core, voice, image-processing and
 * background-correction settings and runs the given action only when the arguments hold the reset
 * switch. Without the switch it should leave everything as it is. Change first sets a known
 * non-default value in each of the four stores, so each assertion can tell whether a reset reached
 * that store.
 */
using Mars.quariVia.Core.Options;
using Xunit;

namespace Mars.Tests.Core
{
	public class ResetOptionsTests : CoreSettingsTest
	{
		private static void Change()
		{
			Settings.ImagePrefix = "changed";
			Mars.quariVia.Voice.Settings.Default.ControlSwitch = 2;
			ImageProcessorModule.Properties.Settings.Default.ZoomV2 = 11;
			global::BackgroundCorrection.Properties.Settings.Default.Preset = "High";
		}

		[Fact]
		public void TheResetSwitchResetsEveryPartAndCallsTheAction()
		{
			Change();
			var called = false;

			// The switch is passed in upper case and after another argument, and the test expects
			// Reset to find it there and return true.
			Assert.True(ResetOptions.Reset(new[] { "/twain", "/RESET" }, () => called = true));

			Assert.True(called);
			Assert.Equal("", Settings.ImagePrefix);
			Assert.Equal(0, Mars.quariVia.Voice.Settings.Default.ControlSwitch);
			// Only checks that the zoom is no longer 11, since this test does not pin the zoom's
			// default.
			Assert.NotEqual(11, ImageProcessorModule.Properties.Settings.Default.ZoomV2);
			Assert.Equal("Low", global::BackgroundCorrection.Properties.Settings.Default.Preset);
		}

		[Fact]
		public void WithoutTheSwitchNothingChanges()
		{
			Change();
			var called = false;
			try
			{
				Assert.False(ResetOptions.Reset(new[] { "/twain" }, () => called = true));

				Assert.False(called);
				Assert.Equal("changed", Settings.ImagePrefix);
				Assert.Equal(2, Mars.quariVia.Voice.Settings.Default.ControlSwitch);
				Assert.Equal(11, ImageProcessorModule.Properties.Settings.Default.ZoomV2);
			}
			finally
			{
				// ResetAll puts the changed values back, because this case expects them to survive
				// Reset and later tests must not inherit them.
				ResetOptions.ResetAll();
			}
		}
	}
}
