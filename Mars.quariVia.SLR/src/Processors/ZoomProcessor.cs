using System.Drawing;
using System.Windows.Forms;
using Mars.Common.Controls;
using Mars.quariVia.Core.Processors;

namespace Mars.quariVia.SLR.Processors
{
	/// <summary>
	/// The camera's zoom area on the live view, for focusing by hand: while enabled and the camera
	/// is not zoomed, the preview shows the area as a frame; the arrow keys move it (a small step is
	/// an eighth of the area, a big one the whole area) and a click centres it on the point. Keys
	/// and points are taken on the picture as shown, turned by Rotation, and turned back for the
	/// camera.
	/// </summary>
	public class ZoomProcessor : BaseProcessor<ImageInfo>, IInteractiveProcessor
	{
		// Directions in clockwise order, so that a quarter turn is one place.
		private static readonly MoveDirection[] clockwise = { MoveDirection.Up, MoveDirection.Right, MoveDirection.Down, MoveDirection.Left };
		private Size liveViewSize;
		private Size previewSize;

		public ZoomProcessor()
		{
			Mode = ProcessorMode.Preview;
		}

		public Camera Camera { get; set; }

		public Rotation Rotation { get; set; }

		public Cursor Cursor
		{
			get { return IsEnabled ? Cursors.Cross : null; }
		}

		public override void Process(ProcessorParam<ImageInfo> processorParam)
		{
			lock(SyncRoot)
			{
				var camera = Camera;
				var preview = processorParam.Preview;
				if(camera == null || preview == null || processorParam.ImageInfo == null || camera.Zoom != Zoom.Off)
					return;
				liveViewSize = processorParam.ImageInfo.LiveViewSize;
				previewSize = preview.Size;
				var area = ToPreview(camera.ZoomArea);
				using(var graphics = Graphics.FromImage(preview))
				using(var pen = new Pen(Color.White, 2))
					graphics.DrawRectangle(pen, area);
			}
		}

		/// <summary>Moves the zoom area as the arrow key asks; false when zoom is off or there is no camera.</summary>
		public bool ProcessKey(MoveDirection direction, MoveDistance distance)
		{
			lock(SyncRoot)
			{
				var camera = Camera;
				if(!IsEnabled || camera == null || direction == MoveDirection.None || distance == MoveDistance.None)
					return false;
				int turns = (int)Rotation;
				var onCamera = clockwise[(System.Array.IndexOf(clockwise, direction) - turns + 4) % 4];
				var area = camera.ZoomArea;
				int dx = distance == MoveDistance.Big ? area.Width : area.Width / 8;
				int dy = distance == MoveDistance.Big ? area.Height : area.Height / 8;
				var location = area.Location;
				if(onCamera == MoveDirection.Left)
					location.X -= dx;
				else if(onCamera == MoveDirection.Right)
					location.X += dx;
				else if(onCamera == MoveDirection.Up)
					location.Y -= dy;
				else
					location.Y += dy;
				camera.MoveZoomArea(location);
				return true;
			}
		}

		public void OnMouseUp(Point point)
		{
			lock(SyncRoot)
			{
				var camera = Camera;
				if(!IsEnabled || camera == null || liveViewSize.IsEmpty)
					return;
				var onCamera = ToCamera(point);
				var area = camera.ZoomArea;
				camera.MoveZoomArea(new Point(onCamera.X - area.Width / 2, onCamera.Y - area.Height / 2));
			}
		}

		/// <summary>The live view size turned by Rotation.</summary>
		private Size Turned
		{
			get { return Rotation == Rotation.Rotate90 || Rotation == Rotation.Rotate270 ? new Size(liveViewSize.Height, liveViewSize.Width) : liveViewSize; }
		}

		private Rectangle ToPreview(Rectangle area)
		{
			int w = liveViewSize.Width, h = liveViewSize.Height;
			Rectangle turned;
			if(Rotation == Rotation.Rotate90)
				turned = new Rectangle(h - area.Bottom, area.X, area.Height, area.Width);
			else if(Rotation == Rotation.Rotate180)
				turned = new Rectangle(w - area.Right, h - area.Bottom, area.Width, area.Height);
			else if(Rotation == Rotation.Rotate270)
				turned = new Rectangle(area.Y, w - area.Right, area.Height, area.Width);
			else
				turned = area;
			var size = Turned;
			float sx = (float)previewSize.Width / size.Width, sy = (float)previewSize.Height / size.Height;
			return Rectangle.Round(new RectangleF(turned.X * sx, turned.Y * sy, turned.Width * sx, turned.Height * sy));
		}

		private Point ToCamera(Point point)
		{
			var size = Turned;
			int u = point.X * size.Width / previewSize.Width;
			int v = point.Y * size.Height / previewSize.Height;
			int w = liveViewSize.Width, h = liveViewSize.Height;
			if(Rotation == Rotation.Rotate90)
				return new Point(v, h - 1 - u);
			if(Rotation == Rotation.Rotate180)
				return new Point(w - 1 - u, h - 1 - v);
			if(Rotation == Rotation.Rotate270)
				return new Point(w - 1 - v, u);
			return new Point(u, v);
		}
	}
}
