/*
 * Checks that ZoomProcessor moves the camera's zoom area by arrow keys in the turned picture's
 * directions, and leaves keys alone when it cannot act.
 */
using System.Drawing;
using Mars.quariVia.Core.Processors;
using Mars.quariVia.SLR;
using Mars.quariVia.SLR.Processors;
using Xunit;

namespace Mars.Tests.Slr
{
	public class ZoomProcessorTests
	{
		// The live view is 960x720, so the zoom area is 192x144: a small step is 24x18.
		[Theory]
		[InlineData(Rotation.Rotate90, MoveDirection.Right, MoveDistance.Small, 0, -18)]
		[InlineData(Rotation.Rotate180, MoveDirection.Up, MoveDistance.Big, 0, 144)]
		[InlineData(Rotation.Rotate270, MoveDirection.Down, MoveDistance.Small, -24, 0)]
		public void ArrowKeysMoveTheZoomAreaAsTheTurnedPictureShowsIt(Rotation rotation, MoveDirection direction, MoveDistance distance, int dx, int dy)
		{
			using(var cable = new BodyOnCable())
			{
				// Traced cases: at Rotate90, Right moves the area up a small step (-18 in Y); at
				// Rotate180, Up moves it down a big step (+144, the whole area height); at
				// Rotate270, Down moves it left a small step (-24 in X).
				var zoom = new ZoomProcessor { Camera = cable.Camera, Rotation = rotation };
				var before = cable.Camera.ZoomArea.Location;

				Assert.True(zoom.ProcessKey(direction, distance));

				Assert.Equal(new Point(before.X + dx, before.Y + dy), cable.Camera.ZoomArea.Location);
			}
		}

		[Fact]
		public void KeysAreLeftToTheWindowWhileZoomIsOffOrWithoutCamera()
		{
			using(var cable = new BodyOnCable())
			{
				var before = cable.Camera.ZoomArea;
				// A disabled processor or one without a camera returns false so the key is left to
				// the window, and the zoom area stays where it was.
				Assert.False(new ZoomProcessor { Camera = cable.Camera, IsEnabled = false }.ProcessKey(MoveDirection.Left, MoveDistance.Big));
				Assert.False(new ZoomProcessor().ProcessKey(MoveDirection.Left, MoveDistance.Big));
				Assert.Equal(before, cable.Camera.ZoomArea);
			}
		}
	}
}
