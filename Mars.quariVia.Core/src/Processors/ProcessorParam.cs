using System.Drawing;

namespace Mars.quariVia.Core.Processors
{
	/// <summary>
	/// What the processors of a worker pass along: the full image, its preview and the camera's
	/// information on it. A captured shot has no preview.
	/// </summary>
	public class ProcessorParam<TImageInfo>
	{
		public Bitmap Source { get; set; }

		public Bitmap Preview { get; set; }

		public TImageInfo ImageInfo { get; set; }

		/// <summary>True for a captured shot, false for a live frame.</summary>
		public bool IsCaptured { get; set; }

		/// <summary>The face found on this frame, in the preview's coordinates; null when none.</summary>
		public FaceDetectorResult Face { get; set; }
	}
}
