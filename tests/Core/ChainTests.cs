/*
 * Checks the order and scope of frame processors in a worker chain: a still preview replacing the
 * frame before rotation, demo text only on captured shots, and exposure zebra marks only while
 * enabled. FakeCamera.Show runs a frame through the worker's preview chain.
 */
using System.Drawing;
using System.IO;
using Mars.Common;
using Mars.quariVia;
using Mars.quariVia.Core;
using Mars.quariVia.Core.Processors;
using Xunit;

namespace Mars.Tests.Core
{
	public class ChainTests : CoreSettingsTest
	{
		[Fact]
		public void TheStillPreviewReplacesTheFrameAndThenIsTurned()
		{
			var still = Shot(Filled(40, 30, Color.Red));
			// The still is stored under the app root key only while the processors are added, and
			// it is deleted before Show runs. So the picture must be taken in when
			// StillPreviewProcessor is added.
			using(var key = AppInfo.OpenAppRootKey())
				key.SetValue("StillPreview", still);
			var worker = new Worker<object, object>();
			try
			{
				worker.AddProcessor(new StillPreviewProcessor<object>());
				worker.AddProcessor(new RotateProcessor<object> { RotateFlip = Rotation.Rotate90 });
			}
			finally
			{
				using(var key = AppInfo.OpenAppRootKey())
					key.DeleteValue("StillPreview");
			}

			var preview = new FakeCamera().Show(worker, Filled(20, 20, Color.Blue));

			// The 40x30 red still turned by 90 degrees gives 30x40, and red instead of blue shows
			// that the still replaced the frame before the turn.
			Assert.Equal(new Size(30, 40), preview.Size);
			Assert.Equal(Color.Red.ToArgb(), preview.GetPixel(5, 5).ToArgb());
		}

		[Fact]
		public void TheDemoTextGoesOnCapturedShotsOnly()
		{
			var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Settings.ImageFolder = folder;
			Settings.EnableImageProcessing = false;
			var worker = new Worker<object, object>();
			worker.AddProcessor(new DemoTextProcessor<object> { Mode = ProcessorMode.Full, Text = "DEMO DEMO DEMO" });

			// The preview stays black, while the saved capture must contain a pixel whose red
			// channel is above 100, drawn by the demo text.
			var preview = new FakeCamera().Show(worker, Filled(200, 100, Color.Black));
			var shot = Shot(Filled(200, 100, Color.Black));
			worker.ProcessCaptured(shot, ApplicationMode.File, new FakeForm());

			Assert.Equal(Color.Black.ToArgb(), preview.GetPixel(100, 50).ToArgb());
			using(var saved = new Bitmap(Directory.GetFiles(folder)[0]))
				Assert.True(Brightest(saved) > 100);
		}

		/// <summary>
		/// Largest red channel in the picture, enough to find light text on a black shot.
		/// </summary>
		private static int Brightest(Bitmap image)
		{
			var result = 0;
			for(int y = 0; y < image.Height; y++)
				for(int x = 0; x < image.Width; x++)
					result = System.Math.Max(result, image.GetPixel(x, y).R);
			return result;
		}

		[Fact]
		public void ZebraMarksUnderAndOverExposedAreasOnlyWhenOn()
		{
			// The frame is black on its left half and white on its right. While off, the zebra
			// leaves (0,0) black. Once on, (0,0) takes the under-exposure colour and (24,0) the
			// over-exposure colour, while (4,0) stays black, so the marks do not cover the whole
			// dark half.
			var zebra = new ExposureControlProcessor<object> { Mode = ProcessorMode.Preview, IsEnabled = false };
			var worker = new Worker<object, object>();
			worker.AddProcessor(zebra);
			var frame = Filled(40, 20, Color.Black);
			using(var graphics = Graphics.FromImage(frame))
				graphics.FillRectangle(Brushes.White, 20, 0, 20, 20);

			var off = new FakeCamera().Show(worker, frame);
			zebra.IsEnabled = true;
			var on = new FakeCamera().Show(worker, frame);

			Assert.Equal(Color.Black.ToArgb(), off.GetPixel(0, 0).ToArgb());
			Assert.Equal(Settings.ZebraUnderExpositionColor.ToArgb(), on.GetPixel(0, 0).ToArgb());
			Assert.Equal(Settings.ZebraOverExpositionColor.ToArgb(), on.GetPixel(24, 0).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), on.GetPixel(4, 0).ToArgb());
		}
	}
}
