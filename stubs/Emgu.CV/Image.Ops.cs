// Stand-in for the Emgu CV image library: copies, resizing, colour conversion, the 2-D filter and
// the bitmap that shares a Bgr image's pixels.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Emgu.CV.CvEnum;

namespace Emgu.CV
{
	public partial class Image<TColor, TDepth>
	{
		// A bitmap keeps the pinned pixels alive for as long as it lives itself.
		private static readonly ConditionalWeakTable<Bitmap, PinnedBuffer> bitmapPins = new ConditionalWeakTable<Bitmap, PinnedBuffer>();
		private PinnedBuffer pinned;

		private Bitmap SharedBitmap(Rectangle area)
		{
			if(pinned == null)
				pinned = new PinnedBuffer(data);
			var bitmap = new Bitmap(area.Width, area.Height, stride, PixelFormat.Format32bppRgb, pinned.Address + Offset(area.X, area.Y));
			bitmapPins.Add(bitmap, pinned);
			return bitmap;
		}

		/// <summary>A new image of the region of interest.</summary>
		public Image<TColor, TDepth> Copy()
		{
			var area = ROI;
			var result = new Image<TColor, TDepth>(area.Width, area.Height);
			for(int y = 0; y < area.Height; y++)
				Buffer.BlockCopy(data, Offset(area.X, area.Y + y), result.data, result.Offset(0, y), area.Width * pixelStep);
			return result;
		}

		/// <summary>A new image of the whole buffer, with the same region of interest.</summary>
		public Image<TColor, TDepth> Clone()
		{
			var result = new Image<TColor, TDepth>(width, height);
			Buffer.BlockCopy(data, 0, result.data, 0, data.Length);
			result.roi = roi;
			return result;
		}

		public Image<TColor, TDepth> Resize(double scale, INTER interpolationType)
		{
			return Resize((int)(Width * scale), (int)(Height * scale), interpolationType);
		}

		/// <summary>The region of interest scaled to the given size by bilinear interpolation.</summary>
		public Image<TColor, TDepth> Resize(int newWidth, int newHeight, INTER interpolationType)
		{
			var area = ROI;
			var result = new Image<TColor, TDepth>(Math.Max(1, newWidth), Math.Max(1, newHeight));
			Interpolation.Bilinear(data, stride, Offset(area.X, area.Y), area.Width, area.Height, result.data, result.stride, result.width, result.height, channels, pixelStep);
			return result;
		}

		/// <summary>The region of interest in another colour space.</summary>
		public Image<TOtherColor, TOtherDepth> Convert<TOtherColor, TOtherDepth>()
			where TOtherColor : struct, IColor
			where TOtherDepth : new()
		{
			var area = ROI;
			var result = new Image<TOtherColor, TOtherDepth>(area.Width, area.Height);
			byte b, g, r;
			for(int y = 0; y < area.Height; y++)
				for(int x = 0; x < area.Width; x++)
				{
					ColorSpace.ToBgr(typeof(TColor), data, Offset(area.X + x, area.Y + y), out b, out g, out r);
					ColorSpace.FromBgr(typeof(TOtherColor), b, g, r, result.data, result.Offset(x, y));
				}
			return result;
		}

		/// <summary>The first channel of the region of interest, row after row.</summary>
		internal byte[] CopyPlane()
		{
			var area = ROI;
			var result = new byte[area.Width * area.Height];
			for(int y = 0; y < area.Height; y++)
				for(int x = 0; x < area.Width; x++)
					result[y * area.Width + x] = data[Offset(area.X + x, area.Y + y)];
			return result;
		}

		/// <summary>
		/// Correlates the region of interest with the kernel placed at its anchor, edges repeated,
		/// and writes the rounded result into the region of interest of target.
		/// </summary>
		void IPixelImage.Filter2D(IPixelImage target, float[,] kernel, Point anchor)
		{
			var area = ROI;
			var source = Copy();
			var destination = (Image<TColor, TDepth>)target;
			var targetArea = destination.ROI;
			int rows = kernel.GetLength(0), cols = kernel.GetLength(1);
			for(int y = 0; y < area.Height; y++)
				for(int x = 0; x < area.Width; x++)
					for(int c = 0; c < channels; c++)
					{
						double sum = 0;
						for(int i = 0; i < rows; i++)
						{
							int sy = Math.Min(area.Height - 1, Math.Max(0, y + i - anchor.Y));
							for(int j = 0; j < cols; j++)
							{
								int sx = Math.Min(area.Width - 1, Math.Max(0, x + j - anchor.X));
								sum += kernel[i, j] * source.data[source.Offset(sx, sy) + c];
							}
						}
						destination.data[destination.Offset(targetArea.X + x, targetArea.Y + y) + c] = ColorSpace.Saturate(sum);
					}
		}
	}

	/// <summary>A pixel buffer pinned in place until nothing refers to it any more.</summary>
	internal sealed class PinnedBuffer
	{
		private GCHandle handle;

		public PinnedBuffer(byte[] buffer)
		{
			handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
		}

		public IntPtr Address
		{
			get { return handle.AddrOfPinnedObject(); }
		}

		~PinnedBuffer()
		{
			handle.Free();
		}
	}

	internal static class Interpolation
	{
		/// <summary>
		/// Scales a block of pixels (rows sourceStride bytes apart, pixels pixelStep bytes apart,
		/// the first at sourceOffset) bilinearly, pixel centres aligned and edges repeated.
		/// </summary>
		public static void Bilinear(byte[] source, int sourceStride, int sourceOffset, int sourceWidth, int sourceHeight,
			byte[] target, int targetStride, int targetWidth, int targetHeight, int channels, int pixelStep)
		{
			double scaleX = sourceWidth / (double)targetWidth, scaleY = sourceHeight / (double)targetHeight;
			var x0 = new int[targetWidth];
			var x1 = new int[targetWidth];
			var fx = new double[targetWidth];
			for(int x = 0; x < targetWidth; x++)
			{
				var sx = Math.Max(0, (x + 0.5) * scaleX - 0.5);
				x0[x] = Math.Min(sourceWidth - 1, (int)sx);
				x1[x] = Math.Min(sourceWidth - 1, x0[x] + 1);
				fx[x] = sx - (int)sx;
			}
			for(int y = 0; y < targetHeight; y++)
			{
				var sy = Math.Max(0, (y + 0.5) * scaleY - 0.5);
				int y0 = Math.Min(sourceHeight - 1, (int)sy), y1 = Math.Min(sourceHeight - 1, y0 + 1);
				var fy = sy - (int)sy;
				int row0 = sourceOffset + y0 * sourceStride, row1 = sourceOffset + y1 * sourceStride;
				for(int x = 0; x < targetWidth; x++)
					for(int c = 0; c < channels; c++)
					{
						int a = x0[x] * pixelStep + c, b = x1[x] * pixelStep + c;
						var top = source[row0 + a] + (source[row0 + b] - source[row0 + a]) * fx[x];
						var bottom = source[row1 + a] + (source[row1 + b] - source[row1 + a]) * fx[x];
						target[y * targetStride + x * pixelStep + c] = ColorSpace.Saturate(top + (bottom - top) * fy);
					}
			}
		}
	}
}
