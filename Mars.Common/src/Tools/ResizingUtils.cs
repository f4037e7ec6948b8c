using System.Drawing;

namespace Mars.Common.Tools
{
	public static class ResizingUtils
	{
		/// <summary>
		/// True when size fits inside target in both directions, so bringing it to target would
		/// enlarge it.
		/// </summary>
		public static bool FillsIn(Size size, Size target)
		{
			return size.Width <= target.Width && size.Height <= target.Height;
		}
	}
}
