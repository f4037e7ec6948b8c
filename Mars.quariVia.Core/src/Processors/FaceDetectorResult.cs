using System.Drawing;

namespace Mars.quariVia.Core.Processors
{
	/// <summary>A face found on a frame and the crop frame built around it.</summary>
	public class FaceDetectorResult
	{
		public Rectangle Face { get; set; }

		public Rectangle Crop { get; set; }

		public FaceDetectorResult Clone()
		{
			return new FaceDetectorResult { Face = Face, Crop = Crop };
		}
	}
}
