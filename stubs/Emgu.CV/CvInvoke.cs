// Stand-in for the Emgu CV image library: the calls made on images through their pointers.
using System;
using System.Drawing;

namespace Emgu.CV
{
	public static class CvInvoke
	{
		/// <summary>dst = lut(src) over the region of interest; the table holds 256 entries.</summary>
		public static void cvLUT(IntPtr src, IntPtr dst, IntPtr lut)
		{
			var table = UnmanagedObject.FromPtr<Matrix<byte>>(lut);
			if(table.Data.Length != 256)
				throw new ArgumentException("A lookup table needs 256 entries");
			var flat = new byte[256];
			Buffer.BlockCopy(table.Data, 0, flat, 0, 256);
			UnmanagedObject.FromPtr<IPixelImage>(src).ApplyLut(UnmanagedObject.FromPtr<IPixelImage>(dst), flat);
		}

		/// <summary>dst = src correlated with the kernel (a Matrix of float) placed at anchor, over the regions of interest.</summary>
		public static void cvFilter2D(IntPtr src, IntPtr dst, IntPtr kernel, Point anchor)
		{
			var matrix = UnmanagedObject.FromPtr<Matrix<float>>(kernel);
			UnmanagedObject.FromPtr<IPixelImage>(src).Filter2D(UnmanagedObject.FromPtr<IPixelImage>(dst), matrix.Data, anchor);
		}
	}
}
