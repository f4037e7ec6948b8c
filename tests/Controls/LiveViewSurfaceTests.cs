/*
 * Checks how LiveViewSurface fits a frame, hands the overlay its drawing rectangle and passes
 * mouse releases to an interactive processor in frame pixels.
 */
using System.Drawing;
using System.Windows.Forms;
using Mars.Common.Controls;
using Mars.quariVia.SLR.Processors;
using Xunit;

namespace Mars.Tests.Controls
{
	public class LiveViewSurfaceTests
	{
		/// <summary>
		/// Gives the tests a way to raise a left-button release at a surface point.
		/// </summary>
		private class Surface : LiveViewSurface
		{
			public void Release(int x, int y)
			{
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			}
		}

		// An 800x400 frame in a 400x300 surface is shown as 400x200, 50 pixels from the top.
		[Fact]
		public void TheFrameIsFittedWithItsRatioAndTheOverlayDrawnOverIt()
		{
			using(var frame = new Bitmap(800, 400))
			using(var surface = new Surface { Size = new Size(400, 300), Image = frame })
			using(var shot = new Bitmap(400, 300))
			{
				using(var graphics = Graphics.FromImage(frame))
					graphics.Clear(Color.Red);
				var given = Rectangle.Empty;
				surface.SetOverlay((graphics, rectangle) => given = rectangle);

				surface.DrawToBitmap(shot, new Rectangle(0, 0, 400, 300));

				// (200,20) lies in the black band above the frame, and (200,150) lies inside the
				// red frame.
				Assert.Equal(new Rectangle(0, 50, 400, 200), given);
				Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(200, 20).ToArgb());
				Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(200, 150).ToArgb());
			}
		}

		[Fact]
		public void AClickReachesTheProcessorInTheFramesPixelsAndNotOffTheFrame()
		{
			using(var frame = new Bitmap(800, 400))
			using(var surface = new Surface { Size = new Size(400, 300), Image = frame })
			{
				var dropper = new DropperWorker();
				var clicks = new System.Collections.Generic.List<Point>();
				dropper.MouseUp += clicks.Add;
				dropper.Start();
				surface.SetInteractiveProcessor(dropper);

				// Surface (100,100) is frame (100 * 2, (100 - 50) * 2) = (200,100). Surface
				// (100,20) falls in the band above the frame, so it must produce no click.
				surface.Release(100, 100);
				surface.Release(100, 20);

				Assert.Equal(new[] { new Point(200, 100) }, clicks);
			}
		}
	}
}
