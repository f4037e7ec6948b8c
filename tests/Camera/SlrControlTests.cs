/*
 * Checks the SLR controls of the settings and info windows against a test body. Bound wires each
 * control to one camera property, and the tests read what the control shows or call Save to write
 * it back to the body.
 */
using System.Linq;
using CameraBody;
using Mars.quariVia.SLR;
using Mars.quariVia.SLR.Controls;
using Xunit;

namespace Mars.Tests.Slr
{
	/// <summary>The SLR controls set up as the camera settings and info windows set theirs.</summary>
	public class SlrControlTests
	{
		private const string NoInfo = "n/a";

		/// <summary>
		/// CameraPropertyName is set by reflection on T, so each control type used here needs a
		/// public settable property of that name. NoInfoText is set first, then SetCamera binds the
		/// control to the camera.
		/// </summary>
		private static T Bound<T>(T control, CameraPropertyName name, Mars.quariVia.SLR.Camera camera) where T : ISlrControl
		{
			typeof(T).GetProperty("CameraPropertyName").SetValue(control, name);
			control.NoInfoText = NoInfo;
			control.SetCamera(camera);
			return control;
		}

		[Fact]
		public void EachControlShowsItsPropertyOrNoInfoTextWhereTheBodyLacksIt()
		{
			using(var cable = new BodyOnCable())
			using(var whiteBalance = Bound(new SlrComboBox(), CameraPropertyName.WhiteBalance, cable.Camera))
			using(var aperture = Bound(new SlrComboBox(), CameraPropertyName.Av, cable.Camera))
			using(var product = Bound(new SlrTextBox { ReadOnly = true }, CameraPropertyName.ProductName, cable.Camera))
			using(var shutter = Bound(new SlrTextBox(), CameraPropertyName.TV, cable.Camera))
			using(var temperature = Bound(new SlrTrackBar { Minimum = 2800, Maximum = 10000 }, CameraPropertyName.ColorTemperature, cable.Camera))
			{
				// The combo box lists the body's 11 white balance values with Auto selected, the
				// read-only box shows the body's name, and the track bar shows the body's 5200.
				Assert.Equal(11, whiteBalance.Items.Count);
				Assert.Equal(WhiteBalance.Auto, whiteBalance.SelectedItem);
				Assert.True(whiteBalance.Enabled);
				Assert.Equal("Test body", product.Text);
				Assert.Equal(5200, temperature.Value);

				// Av and TV are missing on the body: the combo box stays empty and disabled, and
				// both controls show the no-info text.
				Assert.Null(aperture.SelectedItem);
				Assert.Empty(aperture.Items);
				Assert.Equal(NoInfo, aperture.Text);
				Assert.False(aperture.Enabled);
				Assert.Equal(NoInfo, shutter.Text);

				// Unbinding clears the selection and brings back the no-info text.
				whiteBalance.SetCamera(null);
				product.SetCamera(null);
				Assert.Equal(NoInfo, whiteBalance.Text);
				Assert.Null(whiteBalance.SelectedItem);
				Assert.Equal(NoInfo, product.Text);
			}
		}

		[Fact]
		public void SaveWritesTheShownValueBackToTheBody()
		{
			using(var cable = new BodyOnCable())
			using(var iso = Bound(new SlrComboBox(), CameraPropertyName.Iso, cable.Camera))
			using(var owner = Bound(new SlrTextBox(), CameraPropertyName.Owner, cable.Camera))
			using(var product = Bound(new SlrTextBox { ReadOnly = true }, CameraPropertyName.ProductName, cable.Camera))
			using(var temperature = Bound(new SlrTrackBar { Minimum = 2800, Maximum = 10000 }, CameraPropertyName.ColorTemperature, cable.Camera))
			using(var shift = Bound(new SlrTextBox { ReadOnly = true }, CameraPropertyName.WbAdjust, cable.Camera))
			{
				// Save writes ISO 400, the owner and 6100 to the body. The read-only product box's
				// Save leaves the body's name unchanged. WbAdjust is set through the camera
				// property, and the read-only box shows AB -2, GM 1 as "B2, G1".
				iso.SelectedItem = IsoSpeed.Iso400;
				iso.Save();
				Assert.Equal("400", iso.Text);
				owner.Text = "Studio 3";
				owner.Save();
				product.Text = "Renamed";
				product.Save();
				temperature.Value = 6100;
				temperature.Save();
				cable.Camera[CameraPropertyName.WbAdjust].Value = new WhiteBalanceShift { AB = -2, GM = 1 };

				Assert.Equal(400, cable.Setting("Iso"));
				Assert.Equal("Studio 3", cable.Setting("Owner"));
				Assert.Equal("Test body", cable.Setting("ProductName"));
				Assert.Equal(6100, cable.Setting("ColorTemperature"));
				Assert.Equal(new[] { -2, 1 }, (int[])cable.Setting("WbAdjust"));
				Assert.Equal("B2, G1", shift.Text);
			}
		}

		[Fact]
		public void TheAfModeListFollowsTheLensSwitch()
		{
			using(var cable = new BodyOnCable())
			using(var afMode = Bound(new SlrComboBox(), CameraPropertyName.AfMode, cable.Camera))
			{
				// The list starts with three AF modes. The manual-focus switch narrows it to
				// Manual_Focus and disables the box. Turning the switch to LiveFace selects that
				// mode and enables the box again.
				Assert.Equal(3, afMode.Items.Count);

				cable.Body.Turn("AfMode", Body.ManualFocus);
				Assert.Equal(new object[] { AfMode.Manual_Focus }, afMode.Items.Cast<object>());
				Assert.False(afMode.Enabled);

				cable.Body.Turn("AfMode", (int)AfMode.LiveFace);
				Assert.Equal(AfMode.LiveFace, afMode.SelectedItem);
				Assert.True(afMode.Enabled);
			}
		}
	}
}
