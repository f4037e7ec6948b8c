/*
 * Stripes under- and over-exposed pixels in place; Process reads the settings on each call, uses
 * the face crop as the clip when enabled, and Mark edits the locked pixel rows.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Mars.quariVia.Core.Processors
{
	/// <summary>
	/// Marks under- and over-exposed areas with diagonal stripes in the colours of the settings,
	/// only inside the face frame when ZebraClipToFaceRect is on and a face is known.
	/// </summary>
	public class ExposureControlProcessor<TImageInfo> : BaseProcessor<TImageInfo>
	{
		/// <summary>
		/// Pixels whose (x + y) / 4 is even are marked and those whose quotient is odd are skipped,
		/// which gives diagonal bands 4 pixels wide.
		/// </summary>
		private const int StripeWidth = 4;

		public override void Process(ProcessorParam<TImageInfo> processorParam)
		{
			lock(SyncRoot)
			{
				var settings = Properties.Settings.Default;
				var clip = settings.ZebraClipToFaceRect && processorParam.Face != null ? processorParam.Face.Crop : Rectangle.Empty;
				ForEachImage(processorParam, image =>
				{
					var area = clip.IsEmpty ? new Rectangle(Point.Empty, image.Size) : Rectangle.Intersect(clip, new Rectangle(Point.Empty, image.Size));
					Mark(image, area, settings.ZebraMinLightness, settings.ZebraUnderExpositionColor, settings.ZebraMaxLightness, settings.ZebraOverExpositionColor);
					return image;
				});
			}
		}

		/// <summary>
		/// An empty area returns before LockBits. Each row is copied into a buffer in B, G, R
		/// order, and lightness is (max + min) / 2: r 250, g 240, b 230 gives 240, which takes
		/// overColor when it is above maxLightness. x and y count from the area's corner.
		/// </summary>
		private static void Mark(Bitmap image, Rectangle area, int minLightness, Color underColor, int maxLightness, Color overColor)
		{
			if(area.Width <= 0 || area.Height <= 0)
				return;
			var bits = image.LockBits(area, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			try
			{
				var row = new byte[area.Width * 3];
				for(int y = 0; y < area.Height; y++)
				{
					var line = bits.Scan0 + y * bits.Stride;
					Marshal.Copy(line, row, 0, row.Length);
					for(int x = 0; x < area.Width; x++)
					{
						if((x + y) / StripeWidth % 2 != 0)
							continue;
						int b = row[x * 3], g = row[x * 3 + 1], r = row[x * 3 + 2];
						var lightness = (Math.Max(r, Math.Max(g, b)) + Math.Min(r, Math.Min(g, b))) / 2;
						Color? mark = lightness < minLightness ? underColor : lightness > maxLightness ? overColor : (Color?)null;
						if(mark == null)
							continue;
						row[x * 3] = mark.Value.B;
						row[x * 3 + 1] = mark.Value.G;
						row[x * 3 + 2] = mark.Value.R;
					}
					Marshal.Copy(row, 0, line, row.Length);
				}
			}
			finally
			{
				image.UnlockBits(bits);
			}
		}
	}
}
