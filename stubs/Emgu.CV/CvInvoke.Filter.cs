// Stand-in for the Emgu CV image library: the 2-D filter called through image pointers.
using System.Drawing;

namespace Emgu.CV
{
	public static partial class CvInvoke
	{
		/// <summary>dst = src correlated with the kernel (a Matrix of float) placed at anchor, over the regions of interest.</summary>
		public static void cvFilter2D(System.IntPtr src, System.IntPtr dst, System.IntPtr kernel, Point anchor)
		{
			var matrix = UnmanagedObject.FromPtr<Matrix<float>>(kernel);
			UnmanagedObject.FromPtr<IFilterImage>(src).Filter2D(UnmanagedObject.FromPtr<IFilterImage>(dst), matrix.Data, anchor);
		}
	}
}
