/*
 * Works a camera as the program does, through BodyOnCable: each test plugs a body of its own, uses
 * the Camera object and compares its events, properties and errors with the body's own state. Live
 * frames and captures arrive through events, so the tests wait on signals with a five-second limit
 * before checking.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using CameraBody;
using Mars.quariVia.SLR;
using Mars.quariVia.SLR.Exceptions;
using Xunit;

namespace Mars.Tests.Slr
{
	public class CameraTests
	{
		[Fact]
		public void ListsTheBodiesOnTheCable()
		{
			var controller = new CameraController();
			using(var cable = new BodyOnCable())
			{
				var names = controller.CameraList.Select(c => c.DisplayName).ToList();
				Assert.Contains("Stand-in SLR 1", names);
				Assert.Contains("Test body", names);
				cable.Body.Unplug();
				Assert.DoesNotContain(controller.CameraList, c => c.InternalName == cable.Body.BodyId);
			}
		}

		[Fact]
		public void GivesLiveFramesOfTheLiveViewSizeBetweenStartAndStop()
		{
			using(var cable = new BodyOnCable())
			using(var framed = new ManualResetEventSlim())
			{
				var camera = cable.Camera;
				// The 1280x960 picture reaches the handler as 960x720 frames, and the frame info
				// reports the same size. finished becomes true only when PlayingFinished carries
				// no error.
				Size frameSize = Size.Empty, told = Size.Empty;
				bool started = false, finished = false;
				camera.PlayingStarted += sender => started = true;
				camera.PlayingFinished += (sender, error) => finished = error == null;
				camera.NewFrame += (sender, frame, info) =>
				{
					frameSize = frame.Size;
					told = info.LiveViewSize;
					framed.Set();
				};

				camera.Start();
				Assert.True(started && camera.IsRunning);
				Assert.True(framed.Wait(5000));
				camera.Stop();

				Assert.Equal(new Size(960, 720), frameSize);
				Assert.Equal(frameSize, told);
				Assert.True(finished);
				Assert.False(camera.IsRunning);
			}
		}

		[Fact]
		public void TakesThePictureIntoAJpegFileAtFullSize()
		{
			using(var cable = new BodyOnCable())
			using(var done = new AutoResetEvent(false))
			{
				string file = null;
				Exception failure = null;
				bool fromBody = true;
				// The handler fires twice. BeginCapture reports a program-started shot
				// (capturedFromCamera false), while TakePicture on the body reports true. The
				// AutoResetEvent resets after each wait, so the second WaitOne needs a new signal.
				// EndCapture removes the first file.
				cable.Camera.CaptureCompleted += (fileName, error, capturedFromCamera) =>
				{
					file = fileName;
					failure = error;
					fromBody = capturedFromCamera;
					done.Set();
				};

				cable.Camera.BeginCapture();
				Assert.True(done.WaitOne(5000));
				Assert.Null(failure);
				Assert.False(fromBody);
				using(var image = Image.FromFile(file))
				{
					Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
					Assert.Equal(new Size(1280, 960), image.Size);
				}
				cable.Camera.EndCapture();
				Assert.False(File.Exists(file));

				cable.Body.TakePicture();
				Assert.True(done.WaitOne(5000));
				Assert.True(fromBody);
				cable.Camera.EndCapture();
			}
		}

		[Theory]
		[InlineData(false, StateEvent.DeviceRemovedEx)]
		[InlineData(true, StateEvent.CameraHasShutDown)]
		public void ABodyUnpluggedOrSwitchedOffTellsItsState(bool switchOff, StateEvent expected)
		{
			// Unplugging must give DeviceRemovedEx and switching off must give CameraHasShutDown,
			// each as the single state event. Afterwards the camera has stopped running, and
			// UpdateAeAf fails with DeviceNotFound.
			using(var cable = new BodyOnCable())
			{
				var told = new System.Collections.Generic.List<StateEvent>();
				cable.Camera.StateChanged += (stateEvent, parameter) => told.Add(stateEvent);
				cable.Camera.Start();

				if(switchOff)
					cable.Body.SwitchOff();
				else
					cable.Body.Unplug();

				Assert.Equal(expected, Assert.Single(told));
				Assert.False(cable.Camera.IsRunning);
				var error = Assert.Throws<MarsSlrException>(() => cable.Camera.UpdateAeAf());
				Assert.Equal(SlrError.DeviceNotFound, error.SlrError);
			}
		}

		[Fact]
		public void TheLensTurnedToManualFocusIsToldAndLocksTheAfMode()
		{
			using(var cable = new BodyOnCable())
			{
				// Turning the lens switch must notify in a fixed order: description, then
				// IsEnabled (now false), then the value. The allowed values shrink to Manual_Focus
				// alone, and the property stays valid.
				var afMode = cable.Camera[CameraPropertyName.AfMode];
				string told = string.Empty;
				afMode.Changed += (s, e) => told += "value " + cable.Camera.AfMode + ";";
				afMode.DescChanged += (s, e) => told += "desc;";
				afMode.IsEnabledChanged += (s, e) => told += "enabled " + afMode.IsEnabled + ";";

				cable.Body.Turn("AfMode", Body.ManualFocus);

				Assert.Equal("desc;enabled False;value Manual_Focus;", told);
				Assert.Equal(new object[] { AfMode.Manual_Focus }, afMode.AllowedValues);
				Assert.True(afMode.IsValid);
			}
		}

		[Fact]
		public void LiveViewIsToldOnlyForTheCreativeAeModes()
		{
			using(var cable = new BodyOnCable())
			{
				// The body's starting AE mode has live view, Auto has none, and Bulb has it again.
				Assert.True(cable.Camera.IsAeModeWithLiveView);
				cable.Body.Turn("AeMode", (int)AeMode.Auto);
				Assert.False(cable.Camera.IsAeModeWithLiveView);
				cable.Body.Turn("AeMode", (int)AeMode.Bulb);
				Assert.True(cable.Camera.IsAeModeWithLiveView);
			}
		}

		[Fact]
		public void PropertiesHoldNoValidValueUntilInitAndThenFollowTheBody()
		{
			// Before Init, Av has no property object at all, and WhiteBalance exists but is not
			// valid and prints as an empty string.
			using(var cable = new BodyOnCable(init: false))
			{
				var whiteBalance = cable.Camera[CameraPropertyName.WhiteBalance];
				Assert.Null(cable.Camera[CameraPropertyName.Av]);
				Assert.False(whiteBalance.IsValid);
				Assert.Equal(string.Empty, whiteBalance.ToString());

				cable.Camera.Init(cable.Info);
				Assert.True(whiteBalance.IsValid);
				Assert.Equal(WhiteBalance.Auto, whiteBalance.Value);
				Assert.Equal(11, whiteBalance.AllowedValues.Count);

				bool changed = false;
				whiteBalance.Changed += (s, e) => changed = true;
				// Setting the value raises Changed and reaches the body, which stores colour
				// temperature as 8. The property then shows its display text.
				whiteBalance.Value = WhiteBalance.Color_Temperature;
				Assert.True(changed);
				Assert.Equal(8, cable.Setting("WhiteBalance"));
				Assert.Equal("Colour temperature", whiteBalance.ToString());
			}
		}

		[Theory]
		[InlineData(CameraPropertyName.ColorTemperature, 5150, SlrError.InvalidParameter)]
		[InlineData(CameraPropertyName.ProductName, "Other", SlrError.NotSupported)]
		[InlineData(CameraPropertyName.AeMode, AeMode.Tv, SlrError.NotSupported)]
		public void TheBodyRefusesValuesItDoesNotAllowAndKeepsItsOwn(CameraPropertyName name, object value, SlrError expected)
		{
			// For each case the body refuses the value with the given SlrError, and the property
			// keeps the value it had before.
			using(var cable = new BodyOnCable())
			{
				var property = cable.Camera[name];
				var before = property.Value;
				var error = Assert.Throws<MarsSlrException>(() => property.Value = value);
				Assert.Equal(expected, error.SlrError);
				Assert.Equal(before, property.Value);
			}
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void OnlyABodyWithABuiltInFlashPopsItUp(bool builtInFlash)
		{
			// Pop-up only succeeds on a body built with a flash; otherwise it fails with
			// FailurePopUpFlash. FlashUp on the body must match builtInFlash in both cases.
			using(var cable = new BodyOnCable(builtInFlash))
			{
				if(builtInFlash)
					cable.Camera.PopUpBuiltInFlash();
				else
					Assert.Equal(SlrError.FailurePopUpFlash, Assert.Throws<MarsSlrException>(() => cable.Camera.PopUpBuiltInFlash()).SlrError);
				Assert.Equal(builtInFlash, cable.Body.FlashUp);
			}
		}

		[Fact]
		public void BatteryLevelIsThePercentageOrMaxValueOnMains()
		{
			using(var cable = new BodyOnCable())
			{
				int told = 0;
				cable.Camera.BatteryLevelChanged += (s, e) => told++;
				// On battery the level is the percentage (65). On mains it is uint.MaxValue. Both
				// changes are counted, giving 2.
				cable.Body.SetPower(65, false);
				Assert.Equal(65u, cable.Camera.BatteryLevel);
				cable.Body.SetPower(65, true);
				Assert.Equal(uint.MaxValue, cable.Camera.BatteryLevel);
				Assert.Equal(2, told);
			}
		}

		[Fact]
		public void AFailingFrameIsToldOnceThroughErrorMessage()
		{
			using(var cable = new BodyOnCable())
			using(var framesSeen = new CountdownEvent(3))
			{
				// The frame handler throws on every frame, yet ErrorMessage must be raised only
				// once. The countdown ensures at least three frames failed, and the sleep after
				// Stop gives late frames time to report before counting.
				int messages = 0;
				cable.Camera.ErrorMessage += message => Interlocked.Increment(ref messages);
				cable.Camera.NewFrame += (sender, frame, info) =>
				{
					if(!framesSeen.IsSet)
						framesSeen.Signal();
					throw new InvalidOperationException("broken frame");
				};

				cable.Camera.Start();
				Assert.True(framesSeen.Wait(5000));
				cable.Camera.Stop();
				Thread.Sleep(300);

				Assert.Equal(1, messages);
			}
		}
	}
}
