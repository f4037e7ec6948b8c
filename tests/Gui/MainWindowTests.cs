/*
 * Runs UI tests against one MainWindow that xUnit creates once and shares across this class. Tests
 * that hide, disconnect, lock or restyle the window put it back before they end. Each test acts
 * through the fixture's helpers: Click posts a click on the window's thread without waiting, On
 * runs reads and writes there, and Opened and MessageBoxText wait for windows. Until and
 * Eventually poll, because frames, camera events and dialogs arrive after the call that causes
 * them. Private fields of FormMain are reached by name through reflection, so renaming one breaks
 * these tests only when they run.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mars.Common.Controls;
using Mars.quariVia.Core;
using Mars.quariVia.Core.Processors;
using Mars.quariVia.SLR;
using Mars.quariVia.SLR.Controls;
using Mars.quariVia.SLR.Gui;
using Xunit;

namespace Mars.Tests.Gui
{
	public class MainWindowTests : IClassFixture<MainWindow>
	{
		private readonly MainWindow window;

		public MainWindowTests(MainWindow window)
		{
			this.window = window;
		}

		/// <summary>
		/// Fetched through reflection from FormMain's private field each time it is used.
		/// </summary>
		private LiveViewSurface Surface
		{
			get { return window.Field<LiveViewSurface>("liveViewSurface"); }
		}

		[Fact]
		public void TheWindowOpensWithTheLiveViewAndTheFaceFrame()
		{
			var detector = window.Field<FaceDetector<ImageInfo>>("faceDetector");
			// The detector works on live frames, so the test waits for its first result before
			// reading the face rectangle.
			MainWindow.Until(() => detector.Result != null);

			var face = detector.Result.Face;
			// Allows a band of 180 to 270 pixels for the face's horizontal centre.
			Assert.InRange(face.X + face.Width / 2, 180, 270);
			// The frame found first may be shown after the one before it.
			Assert.Equal(Color.Yellow.ToArgb(), MainWindow.Eventually(() =>
			{
				// Each read takes a fresh copy of the shown frame and disposes it; the pixel at
				// the centre of the face rectangle's top edge is expected to be yellow.
				using(var frame = Frame())
					return frame.GetPixel(face.X + face.Width / 2, face.Y).ToArgb();
			}, Color.Yellow.ToArgb()));
			// The status bar names the connected body.
			Assert.Contains("Stand-in SLR", window.On(() => window.Field<ToolStripStatusLabel>("txtStatusbar").Text));
			// The stand-in body's battery is full.
			Assert.Equal("Battery: 80-100%", window.On(() => window.Field<ToolStripStatusLabel>("lblBattery").Text));
		}

		[Fact]
		public void CaptureToFileSavesAProcessedPhotoAndTheStatusBarShowsTheSizes()
		{
			// Counts the files already there, since earlier tests may have saved into the shared
			// folder.
			var before = Directory.Exists(MainWindow.ImageFolder) ? Directory.GetFiles(MainWindow.ImageFolder).Length : 0;

			window.Click("btnCaptureFile");

			// Click does not wait for the capture, so the test polls for a new file and allows up
			// to 60 seconds.
			MainWindow.Until(() => Directory.Exists(MainWindow.ImageFolder) && Directory.GetFiles(MainWindow.ImageFolder).Length > before, 60);
			// The newest file by write time is the one just saved, and the status bar is expected
			// to show its path.
			var saved = Directory.GetFiles(MainWindow.ImageFolder).OrderBy(File.GetLastWriteTime).Last();
			MainWindow.Until(() => window.On(() => window.Field<ToolStripStatusLabel>("txtStatusbar").Text) == saved);
			using(var photo = new Bitmap(saved))
				Assert.InRange(photo.Width / (double)photo.Height, 0.72, 0.78);
			Assert.Equal("300 x 400", window.On(() => window.Field<ToolStripStatusLabel>("shotSizeStatusLabel").Text));
			Assert.Equal("512 x 512", window.On(() => window.Field<ToolStripStatusLabel>("previewSizeStatusLabel").Text));
		}

		[Fact]
		public void RotationTurnsLeftRightAndResets()
		{
			var rotation = window.Field<RotateProcessor<ImageInfo>>("rotateProcessor");

			window.Click("btnRotateLeft");
			// From no rotation, left gives Rotate270. Two turns right then give Rotate90 (270 + 90
			// + 90 = 450, which is 90), and the reset item returns None so later frames are
			// upright.
			MainWindow.Until(() => rotation.RotateFlip == Rotation.Rotate270);
			window.Click("btnRotateRight");
			window.Click("btnRotateRight");
			MainWindow.Until(() => rotation.RotateFlip == Rotation.Rotate90);
			window.Click("mnuRotationReset");
			MainWindow.Until(() => rotation.RotateFlip == Rotation.None);
		}

		[Fact]
		public void ThePreviewScaleMenuSizesTheLiveView()
		{
			// Picks the View entry whose Tag is the string 150. The surface is expected to become
			// 768 x 768, which is 1.5 times the 512 x 512 preview the capture test reads.
			var item = window.On(() => window.Field<ToolStripMenuItem>("mnuView").DropDownItems.OfType<ToolStripMenuItem>().First(i => "150".Equals(i.Tag)));

			window.On(() => item.PerformClick());

			Assert.Equal(new Size(768, 768), window.On(() => Surface.Size));
		}
	
		[Fact]
		public void TheCameraWindowsShowAndChangeTheBodysProperties()
		{
			window.Click("mnuCameraSettings");
			var settings = window.Opened<CameraSettingsFormId>();
			window.Click("mnuCameraInfo");
			var info = window.Opened<CameraInfoForm>();
			var camera = window.Field<Camera>("camera");
			// Both windows stay open together; the metering combo box is fetched on the window's
			// thread.
			var metering = window.On(() => (SlrComboBox)settings.Controls.Find("cbMeteringMode", true).Single());

			window.On(() =>
			{
				// Steps to the next metering mode and wraps to the first after the last. Setting
				// SelectedIndex in code does not raise SelectionChangeCommitted, so its protected
				// raiser is invoked by reflection to act as a user's choice.
				metering.SelectedIndex = (metering.SelectedIndex + 1) % metering.Items.Count;
				typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(metering, new object[] { EventArgs.Empty });
			});

			// The camera's MeteringMode property must now hold the item chosen in the combo box.
			Assert.Equal(window.On(() => metering.SelectedItem), camera[CameraPropertyName.MeteringMode].Value);
			Assert.Equal("Stand-in SLR 1", window.On(() => info.Controls.Find("tbProductName", true).Single().Text));
			// Clicking the two menu items again is expected to close both windows.
			window.Click("mnuCameraSettings");
			window.Click("mnuCameraInfo");
			MainWindow.Until(() => window.On(() => settings.IsDisposed && info.IsDisposed));
		}

		[Fact]
		public void ExposureControlMarksTheLiveViewWhenOn()
		{
			var zebra = window.Field<ExposureControlProcessor<ImageInfo>>("exposureControlProcessor");

			window.Click("exposureControlToolStripMenuItem");
			// The same menu item turns the processor on and then off, and the test leaves it off.
			MainWindow.Until(() => zebra.IsEnabled);
			window.Click("exposureControlToolStripMenuItem");
			MainWindow.Until(() => !zebra.IsEnabled);
		}

		[Fact]
		public void GridAndCrossHairOverlaysAreChosenFromTheirMenus()
		{
			// The menus are read by position: entry 0 of each is the none overlay, grid entry 1 is
			// the 3 x 3 grid and cross-hair entry 2 the full centre cross-hair. The settings store
			// these positions, hence 1 and 2 below.
			var grid = window.On(() => ((ToolStripMenuItem)window.Form.GridMenuItem).DropDownItems.OfType<ToolStripMenuItem>().ToArray());
			var crossHair = window.On(() => ((ToolStripMenuItem)window.Form.CrossHairMenuItem).DropDownItems.OfType<ToolStripMenuItem>().ToArray());
			Assert.Equal(Mars.quariVia.Core.Properties.Resources.NoneOverlay, grid[0].Text);
			Assert.Equal(Mars.quariVia.Core.Properties.Resources.OverlayItem_Grid_3_x_3, grid[1].Text);
			Assert.Equal(Mars.quariVia.Core.Properties.Resources.FullCentreCrossHair, crossHair[2].Text);

			window.On(() => grid[1].PerformClick());
			window.On(() => crossHair[2].PerformClick());

			var settings = Mars.quariVia.Core.Properties.Settings.Default;
			Assert.Equal(1, settings.OverlayGridType);
			Assert.Equal(2, settings.OverlayCrossHairType);
			Assert.True(grid[1].Checked && !grid[0].Checked);
			// The full cross-hair crosses the middle of the picture as fitted into the live view, in
			// its colour, once painted.
			Assert.Equal(settings.OverlayCrossHairColor.ToArgb(), MainWindow.Eventually(() => window.On(() =>
			{
				// No picture between a reconnect and its first frame.
				var image = Surface.Image;
				if(image == null)
					return 0;
				// Calls the surface's private ImageRectangle to find where the fitted picture
				// lies. It then samples 5 pixels below its top edge at the horizontal middle,
				// where the full cross-hair's vertical line runs.
				var picture = (Rectangle)typeof(LiveViewSurface).GetMethod("ImageRectangle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Surface, new object[] { image.Size });
				using(var shot = new Bitmap(Surface.Width, Surface.Height))
				{
					Surface.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
					return shot.GetPixel(picture.Left + picture.Width / 2, picture.Top + 5).ToArgb();
				}
			}), settings.OverlayCrossHairColor.ToArgb()));
			// Returns both overlays to none, so pixel checks in other tests see no overlay.
			window.On(() => grid[0].PerformClick());
			window.On(() => crossHair[0].PerformClick());
		}

		[Fact]
		public void TheSecondaryViewShowsTheLiveViewAndIsRemembered()
		{
			window.Click("miSecondaryView");
			var view = window.Opened<SecondaryViewForm>();
			// The view's first control is taken as its picture box, and it must receive a live
			// frame.
			MainWindow.Until(() => window.On(() => ((PictureBox)view.Controls[0]).Image != null));
			// Opening and closing the view are both stored in SecondaryViewVisible and shown by
			// the menu's check mark.
			Assert.True(Mars.quariVia.Core.Properties.Settings.Default.SecondaryViewVisible);
			Assert.True(window.On(() => window.Field<ToolStripMenuItem>("miSecondaryView").Checked));

			window.Click("miSecondaryView");
			MainWindow.Until(() => window.On(() => view.IsDisposed));
			Assert.False(Mars.quariVia.Core.Properties.Settings.Default.SecondaryViewVisible);
		}

		[Fact]
		public void SelectCameraAndReconnect()
		{
			window.Click("mnuSelectCamera");
			var select = window.Opened<CameraSelectForm>();
			window.On(() =>
			{
				var list = select.Controls.OfType<ListBox>().Single();
				list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "Stand-in SLR 2");
				select.AcceptButton.PerformClick();
			});
			MainWindow.Until(() => window.On(() => window.Field<ToolStripStatusLabel>("txtStatusbar").Text).Contains("Stand-in SLR 2"));

			window.Click("mnuReconnect");
			// Reconnecting must keep the camera just chosen.
			MainWindow.Until(() => window.On(() => window.Form.IsCameraConnected && window.Field<ToolStripStatusLabel>("txtStatusbar").Text.Contains("Stand-in SLR 2")));
			window.Click("mnuSelectCamera");
			select = window.Opened<CameraSelectForm>();
			window.On(() =>
			{
				var list = select.Controls.OfType<ListBox>().Single();
				list.SelectedIndex = 0;
				select.AcceptButton.PerformClick();
			});
			MainWindow.Until(() => window.On(() => window.Field<ToolStripStatusLabel>("txtStatusbar").Text).Contains("Stand-in SLR 1"));
		}

		[Fact]
		public void CloseHidesToTheTrayAndTheTrayRestores()
		{
			// Closing the main window is expected to hide it and show the tray icon, leaving its
			// thread running. The tray's restore item must bring it back connected.
			window.On(() => window.Form.Close());
			MainWindow.Until(() => window.On(() => !window.Form.Visible));
			Assert.True(window.On(() => window.Field<NotifyIcon>("trayIcon").Visible));

			window.Click("restoreToolStripMenuItem");
			MainWindow.Until(() => window.On(() => window.Form.Visible && window.Form.IsCameraConnected));
		}
	
		[Fact]
		public void AVoiceCommandCaptures()
		{
			var before = Directory.Exists(MainWindow.ImageFolder) ? Directory.GetFiles(MainWindow.ImageFolder).Length : 0;
			Mars.Tests.Voice.Spoken.Listener();

			// Says the first phrase of the first capture-to-file choice group. A new file in the
			// image folder shows that the command reached the capture.
			Mars.Tests.Voice.Spoken.Say(Mars.quariVia.Voice.CommandInfo.CaptureToFileChoices[0].Choices[0]);

			MainWindow.Until(() => Directory.Exists(MainWindow.ImageFolder) && Directory.GetFiles(MainWindow.ImageFolder).Length > before, 60);
		}

		[Fact]
		public void ABodyTurnedToManualFocusOrAnotherAeModeIsDropped()
		{
			// Finds the body by name and keeps its autofocus value so it can be turned back
			// afterwards.
			var body = CameraBody.Body.Connected.Single(b => b.ProductName == "Stand-in SLR 1");
			var autofocus = body.GetSetting("AfMode").Value;

			// Manual focus must bring up the wrong-focus message and drop the connection.
			// MessageBoxText also closes the box.
			body.Turn("AfMode", CameraBody.Body.ManualFocus);
			Assert.Equal(Mars.quariVia.SLR.Gui.Properties.Resources.Main_IDWrongFocusMode, window.MessageBoxText());
			Assert.False(window.On(() => window.Form.IsCameraConnected));

			body.Turn("AfMode", autofocus);
			Reconnect();
			// Any allowed AE mode other than Program should give the wrong-AE-mode message.
			// Program is then restored and the camera reconnected, so later tests find a live
			// camera.
			body.Turn("AeMode", body.GetSetting("AeMode").Allowed.First(v => !Equals(v, (int)AeMode.Program)));
			Assert.Equal(Mars.quariVia.SLR.Gui.Properties.Resources.Main_IDWrongAeMode, window.MessageBoxText());
			Assert.False(window.On(() => window.Form.IsCameraConnected));

			body.Turn("AeMode", (int)AeMode.Program);
			Reconnect();
		}

		private void Reconnect()
		{
			window.Click("mnuReconnect");
			// Waits for both the connection and a first frame on the surface.
			MainWindow.Until(() => window.On(() => window.Form.IsCameraConnected && Surface.Image != null));
		}

		[Fact]
		public void TheTwainClientGetsTheShotAndTheWindowClosesAsCloseOnCaptureSays()
		{
			// A new folder for the client's output, so exactly one file there means the shot
			// arrived.
			var received = Path.Combine(Path.GetTempPath(), "twain" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(received);
			var client = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TwainClient.exe");
			// Starts TwainClient.exe under mono, passing the TWAIN port the fixture picked and the
			// folder to write into.
			using(var process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --out \"{2}\"", client, Mars.Common.Properties.Settings.Default.TwainPort, received)) { UseShellExecute = false, RedirectStandardOutput = true }))
			{
				// Started with /twain, as Program.Main starts the window for a TWAIN client.
				window.On(() => window.Form.SetTWAINStartedMode());
				// The TWAIN capture button is expected to become enabled only in this mode, so the
				// test polls for it.
				MainWindow.Until(() => window.On(() => window.Field<Button>("btnCaptureTWAIN").Enabled));

				window.Click("btnCaptureTWAIN");

				MainWindow.Until(() => Directory.GetFiles(received).Length == 1, 60);
				// After the shot the window hides, and the client process must end within 20
				// seconds.
				MainWindow.Until(() => !window.On(() => window.Form.Visible));
				Assert.True(process.WaitForExit(20000));
				// The client gets the shot cropped around the face, as a capture to file is.
				using(var shot = new Bitmap(Directory.GetFiles(received).Single()))
					Assert.InRange(shot.Width / (double)shot.Height, 0.72, 0.78);
				// The client closed the source: the window is back in standard mode.
				MainWindow.Until(() => !window.On(() => window.Field<Button>("btnCaptureTWAIN").Enabled));
			}
			// Shows the hidden window again and waits for the camera, so later tests start from a
			// visible, connected window.
			window.Click("restoreToolStripMenuItem");
			MainWindow.Until(() => window.On(() => window.Form.Visible && window.Form.IsCameraConnected));
		}

		/// <summary>
		/// Waits for a form of type T, clicks the button the selector picks, then waits until the
		/// form is hidden or disposed. This covers dialogs that only hide as well as ones that are
		/// disposed.
		/// </summary>
		private void CloseWith<T>(Func<T, IButtonControl> button) where T : Form
		{
			var form = window.Opened<T>();
			window.On(() => button(form).PerformClick());
			MainWindow.Until(() => window.On(() => !form.Visible || form.IsDisposed));
		}

		[Fact]
		public void TheDialogsOpenFromTheMenus()
		{
			window.Click("mnuOptions");
			CloseWith<Mars.quariVia.Core.Options.OptionsForm>(f => f.CancelButton);
			window.Click("mnuProcessingSettings");
			CloseWith<ImageProcessorModule.ImageProcessorForm>(f => f.CancelButton);
			window.Click("mnuAbout");
			CloseWith<AboutForm>(f => f.AcceptButton);
			window.Click("mnuHelpContent");
			// In this setup the help item is expected to open an error report dialog, closed with
			// its cancel button.
			CloseWith<Mars.Common.Exeptions.ErrorReportDialog>(f => f.CancelButton);

			window.Click("miCheckForUpdates");
			// Formats the resource with @ for the file and keeps the text before it, because the
			// file path in the message is not fixed here.
			var missing = string.Format(Mars.quariVia.Core.Properties.Resources.UpdateLocalXmlFileNotFound, "@").Split('@')[0];
			Assert.StartsWith(missing, window.MessageBoxText());
		}

		/// <summary>
		/// Types the same text into every text box of the dialog, so any entry and repeat fields
		/// agree, then accepts and waits for the dialog to close.
		/// </summary>
		private void Password(string password)
		{
			var dialog = window.Opened<FormPassword>();
			window.On(() =>
			{
				foreach(var box in dialog.Controls.OfType<TextBox>())
					box.Text = password;
				dialog.AcceptButton.PerformClick();
			});
			MainWindow.Until(() => window.On(() => dialog.IsDisposed || !dialog.Visible));
		}

		[Fact]
		public void TheSettingsLockWithAPasswordRefuseAWrongOneAndUnlock()
		{
			// Starts from an encrypted empty password; locking with secret should hide the lock
			// item.
			Mars.Common.LockData.Password = Mars.Common.Tools.CryptServices.Encrypt("");
			window.Click("mnuLockSettings");
			Password("secret");
			MainWindow.Until(() => window.On(() => !window.Field<ToolStripMenuItem>("mnuLockSettings").Visible));

			window.Click("mnuAdmin");
			Password("wrong");
			// A wrong admin password gives the wrong-password message, and the settings stay
			// locked.
			Assert.Equal(Mars.quariVia.SLR.Gui.Properties.Resources.Main_WrongPassword, window.MessageBoxText());
			Assert.False(window.On(() => window.Field<ToolStripMenuItem>("mnuLockSettings").Visible));

			window.Click("mnuAdmin");
			Password("secret");
			MainWindow.Until(() => window.On(() => window.Field<ToolStripMenuItem>("mnuLockSettings").Visible));
			// Closes the admin menu's drop-down that the click left open.
			window.On(() => window.Field<ToolStripMenuItem>("mnuAdmin").HideDropDown());
			// Sets the stored password back to an encrypted empty one, as at the start.
			Mars.Common.LockData.Password = Mars.Common.Tools.CryptServices.Encrypt("");
		}

		/// <summary>A copy of the frame the live view shows, once it shows one.</summary>
		private Bitmap Frame()
		{
			Bitmap frame = null;
			// Copies the image on the window's thread, so the test reads pixels from its own
			// bitmap, not from the one the surface keeps.
			MainWindow.Until(() => (frame = window.On(() => Surface.Image == null ? null : new Bitmap(Surface.Image))) != null);
			return frame;
		}

		private float CornerBrightness()
		{
			// Brightness of the pixel at (2, 2), near the top-left corner, on the 0 to 1 scale
			// GetBrightness uses.
			using(var frame = Frame())
				return frame.GetPixel(2, 2).GetBrightness();
		}

		/// <summary>Opens File > Background Correction..., sets its dialog and closes it with a button.</summary>
		private void BackgroundCorrection(bool enabled, string preset, Func<Form, IButtonControl> button)
		{
			window.Click("mnuBackgroundCorrection");
			var dialog = window.Opened<BackgroundCorrectionForm>();
			window.On(() =>
			{
				((CheckBox)dialog.Controls["chkEnabled"]).Checked = ((CheckBox)dialog.Controls["chkProcessPreview"]).Checked = enabled;
				var presets = (ComboBox)dialog.Controls["cmbPreset"];
				// Selects the preset by name among the CorrectionPreset items; Single throws if
				// the name is absent or listed twice.
				presets.SelectedItem = presets.Items.Cast<global::BackgroundCorrection.CorrectionPreset>().Single(p => p.Name == preset);
				button(dialog).PerformClick();
			});
			MainWindow.Until(() => window.On(() => dialog.IsDisposed || !dialog.Visible));
		}

		[Fact]
		public void TheBackgroundCorrectionSettingsReachTheLiveView()
		{
			var settings = global::BackgroundCorrection.Properties.Settings.Default;
			var before = CornerBrightness();
			try
			{
				BackgroundCorrection(true, "High", f => f.AcceptButton);
				// With the High preset on for the preview, the corner must brighten by more than
				// 0.2.
				MainWindow.Until(() => CornerBrightness() > before + 0.2);

				// Cancel after a change leaves the stored settings as they were.
				BackgroundCorrection(false, "Low", f => f.CancelButton);
				Assert.True(settings.Enabled && settings.ProcessPreview);
				Assert.Equal("High", settings.Preset);
			}
			finally
			{
				// Resets and saves the background-correction defaults, then has the window apply
				// them, so later tests see the live view with the default correction.
				settings.Reset();
				settings.Save();
				window.On(() => window.Form.ApplyBackgroundProcessingSettings());
			}
		}
	}
}
