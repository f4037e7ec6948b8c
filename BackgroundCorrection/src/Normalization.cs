/*
 * Measures the lightness of a single-channel image for normalization. It reports the overall
 * maximum or mean, or the minimum or mean over four 5-pixel-wide strips along the edges or four
 * 5×5 corner squares. Each edge or corner method points the image's ROI at one region, measures,
 * and resets the ROI to Empty before returning, so callers get the whole image back. Averages are
 * the mean of the four region means, not weighted by pixel count.
 */
using System;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;

namespace BackgroundCorrection
{
	class Normalization
	{
		const int WindowSize = 5;

		public static double CalculateMaxLightness(Image<Gray, byte> source)
		{
			var stats = new ImageStatsMinMax();
			stats.Calculate(source);
			// Index 0 is the only channel of a Gray image.
			return stats.MaxValues[0];
		}

		public static double CalculateAvgLightness(Image<Gray, byte> source)
		{
			return source.GetAverage().Intensity;
		}

		public static double CalculateAvgLightnessByCorners(Image<Gray, byte> source)
		{
			var result = 0.0;
			// Size is taken before any ROI is set, since Width and Height then give the ROI's.
			var size = source.Size;

			source.ROI = new Rectangle(0, 0, WindowSize, WindowSize);
			result += source.GetAverage().Intensity;

			source.ROI = new Rectangle(size.Width - WindowSize, 0, WindowSize, WindowSize);
			result += source.GetAverage().Intensity;

			source.ROI = new Rectangle(0, size.Height - WindowSize, WindowSize, WindowSize);
			result += source.GetAverage().Intensity;

			source.ROI = new Rectangle(size.Width - WindowSize, size.Height - WindowSize, WindowSize, WindowSize);
			result += source.GetAverage().Intensity;

			source.ROI = Rectangle.Empty;
			return result / 4.0;
		}

		public static double CalculateMinLightnessByCorners(Image<Gray, byte> source)
		{
			// 256 is above any byte value, so the first region's minimum always replaces it.
			var result = 256.0;
			var stats = new ImageStatsMinMax();

			source.ROI = new Rectangle(0, 0, WindowSize, WindowSize);
			stats.Calculate(source);
			source.ROI = Rectangle.Empty;
			result = Math.Min(stats.MinValues[0], result);

			// Width and Height are read only after the ROI is reset to Empty, so they give the
			// full image size.
			source.ROI = new Rectangle(source.Width - WindowSize, 0, WindowSize, WindowSize);
			stats.Calculate(source);
			source.ROI = Rectangle.Empty;
			result = Math.Min(stats.MinValues[0], result);

			source.ROI = new Rectangle(0, source.Height - WindowSize, WindowSize, WindowSize);
			stats.Calculate(source);
			source.ROI = Rectangle.Empty;
			result = Math.Min(stats.MinValues[0], result);

			source.ROI = new Rectangle(source.Width - WindowSize, source.Height - WindowSize, WindowSize, WindowSize);
			stats.Calculate(source);
			source.ROI = Rectangle.Empty;
			result = Math.Min(stats.MinValues[0], result);		

			return result;
		}

		public static double CalculateMinLightnessBySides(Image<Gray, byte> source)
		{
			var result = 256.0;
			var stats = new ImageStatsMinMax();

			// The four strips are top, right, bottom and left, and each corner lies in two strips.
			source.ROI = new Rectangle(0, 0, source.Width, WindowSize);
			stats.Calculate(source);
			source.ROI = Rectangle.Empty;
			result = Math.Min(stats.MinValues[0], result);

			source.ROI = new Rectangle(source.Width - WindowSize, 0, WindowSize, source.Height);
			stats.Calculate(source);
			source.ROI = Rectangle.Empty;
			result = Math.Min(stats.MinValues[0], result);

			source.ROI = new Rectangle(0, source.Height - WindowSize, source.Width, WindowSize);
			stats.Calculate(source);
			source.ROI = Rectangle.Empty;
			result = Math.Min(stats.MinValues[0], result);

			source.ROI = new Rectangle(0, 0, WindowSize, source.Height);
			stats.Calculate(source);
			source.ROI = Rectangle.Empty;
			result = Math.Min(stats.MinValues[0], result);

			return result;
		}
		
		public static double CalculateAvgLightnessBySides(Image<Gray, byte> source)
		{
			var result = 0.0;
			var size = source.Size;

			source.ROI = new Rectangle(0, 0, size.Width, WindowSize);
			result += source.GetAverage().Intensity;

			source.ROI = new Rectangle(size.Width - WindowSize, 0, WindowSize, size.Height);
			result += source.GetAverage().Intensity;

			source.ROI = new Rectangle(0, size.Height - WindowSize, size.Width, WindowSize);
			result += source.GetAverage().Intensity;

			source.ROI = new Rectangle(0, 0, WindowSize, size.Height);
			result += source.GetAverage().Intensity;

			source.ROI = Rectangle.Empty;
			// Example: strip means 200, 210, 190 and 220 give 205. Each strip weighs the same, so
			// in a wide image the short left and right strips count as much as the long top and
			// bottom ones.
			return result / 4.0;
		}
	}
}
