using System.Drawing;

namespace Mars.quariVia.SLR
{
	/// <summary>What the camera tells of a live view frame.</summary>
	public class ImageInfo
	{
		public Size LiveViewSize { get; set; }
	}
}
