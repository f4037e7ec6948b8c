// Stand-in for the Emgu CV image library: the calls made on images through their pointers.
using System;

namespace Emgu.CV
{
	public static partial class CvInvoke
	{
		/// <summary>
		/// dst = lut(src) over the region of interest. The table holds 256 entries, or 256 rows of
		/// one entry a channel.
		/// </summary>
		public static void cvLUT(IntPtr src, IntPtr dst, IntPtr lut)
		{
			var table = UnmanagedObject.FromPtr<Matrix<byte>>(lut);
			var total = table.Data.Length;
			if(total % 256 != 0)
				throw new ArgumentException("A lookup table needs 256 entries");
			var flat = new byte[total];
			Buffer.BlockCopy(table.Data, 0, flat, 0, total);
			var source = UnmanagedObject.FromPtr<IPixelImage>(src);
			source.ApplyLut(UnmanagedObject.FromPtr<IPixelImage>(dst), flat, total / 256);
		}
	}
}
