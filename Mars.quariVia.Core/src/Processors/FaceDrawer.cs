using System.Drawing;

namespace Mars.quariVia.Core.Processors
{
	public static class FaceDrawer
	{
		/// <summary>Draws the face and its crop frame on the image; nothing when there is no result.</summary>
		public static void DrawFace(Bitmap image, FaceDetectorResult result)
		{
			if(image == null || result == null)
				return;
			using(var graphics = Graphics.FromImage(image))
			{
				var width = System.Math.Max(1, image.Width / 320f);
				using(var facePen = new Pen(Color.Yellow, width))
				using(var cropPen = new Pen(Color.LimeGreen, width))
				{
					if(!result.Face.IsEmpty)
						graphics.DrawRectangle(facePen, result.Face);
					if(!result.Crop.IsEmpty)
						graphics.DrawRectangle(cropPen, result.Crop);
				}
			}
		}
	}
}
