/*
 * Corrects a photo's background using two Emgu CV copies of one bitmap, a Bgr image and an Hls
 * image, which the Bitmap setter rebuilds on every assignment. Lightness operations go through
 * FilterLightness. It applies 256-entry lookup tables to the Hls lightness channel in place,
 * writes the channel back and republishes the bitmap, so each result becomes the input of the next
 * call. White balance runs ChartWhitebalance on the Bgr copy instead. Bitmap must be set before
 * any other call, and WhitebalanceRender needs an earlier WhitebalanceCalcLUT.
 */
using System;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;

namespace BackgroundCorrection
{
	public class BackgroundCorrector
	{
		public Bitmap Bitmap
		{
			get
			{
				return bitmap;
			}
			set
			{
				bitmap = value;
				// Rebuilding both copies here keeps the Bgr and Hls images in step after any
				// filter.
				BitmapUpdated();
			}
		}
		public const double NormalizationShift = -4;
		public const double GammaCorrection = 1.38;
		private Image<Bgr, byte> imageBgr;
		private Image<Hls, byte> imageHls;
		private Bitmap bitmap;
		private ChartWhitebalance balance;

		private void BitmapUpdated()
		{
			imageBgr = new Image<Bgr, byte>(bitmap);
			imageHls = new Image<Hls, byte>(bitmap);
		}

		public void Whitebalance()
		{
			Whitebalance(0);
		}

		public void Whitebalance(double shift)
		{
			balance = new ChartWhitebalance();
			balance.Calculate(imageBgr, shift);
			balance.Render(imageBgr, imageBgr);
			balance = null;
			Bitmap = imageBgr.Bitmap;
		}

		public void WhitebalanceCalcLUT(decimal shift)
		{
			balance = new ChartWhitebalance();
			balance.Calculate(imageBgr, (double)shift);
		}

		/// <summary>
		/// Uses the table from the last WhitebalanceCalcLUT. Whitebalance sets balance to null, so
		/// WhitebalanceCalcLUT must run again before this after a Whitebalance call.
		/// </summary>
		public void WhitebalanceRender()
		{
			balance.Render(imageBgr, imageBgr);
			Bitmap = imageBgr.Bitmap;
		}

		/// <summary>
		/// Normalizes the image
		/// </summary>
		/// <param name="shift">The shift, from 0 to -10</param>
		public void NormalizeBySides(double shift)
		{
			FilterLightness(lightness =>
			{
				var minLightness = Normalization.CalculateMinLightnessBySides(lightness);
				NormalizeLightness(lightness, minLightness, shift);
			});
		}

		public void NormalizeBySidesAvg(double shift)
		{
			FilterLightness(lightness =>
			{
				var avgLightness = Normalization.CalculateAvgLightnessBySides(lightness);
				NormalizeLightness(lightness, avgLightness, shift);
			});
		}

		private static void NormalizeLightness(Image<Gray, byte> image, double targetLightness, double shift)
		{
			// Example: target 200, shift -4 gives gain 255 / 196 ≈ 1.30, so input 196 maps to 255
			// and anything brighter clips at 255. A target plus shift under 1 counts as 1, so the
			// gain stays finite and positive (at most 255) on dark edges.
			var gain = 255 / Math.Max(targetLightness + shift, 1);
			var lut = new byte[256, 1];
			for(int i = 0; i < 256; i++)
				lut[i, 0] = (byte)Math.Min(i * gain, 255);
			ApplyLUT(image, lut);
		}

		private static void ApplyLUT(Image<Gray, byte> image, byte[,] lut)
		{
			using(var lutMatrix = new Matrix<byte>(lut))
				CvInvoke.cvLUT(image, image, lutMatrix.Ptr);
		}

		public void CorrectGamma(decimal gamma)
		{
			FilterLightness(lightness =>
			{
				CorrectGamma(lightness, (double)gamma);
			});
		}
		
		private static void CorrectGamma(Image<Gray, byte> image, double gamma)
		{
			var lut = new byte[256, 1];
			for(int i = 0; i < 256; i++)
				lut[i, 0] = (byte)(Math.Pow(i / 255.0, gamma) * 255);
			ApplyLUT(image, lut);
		}

		private void FilterLightness(Action<Image<Gray, byte>> filter)
		{
			var lightness = imageHls[1];
			filter(lightness);
			// The channel indexer hands out a separate image, so the filtered channel is assigned
			// back before the bitmap is rebuilt from imageHls.
			imageHls[1] = lightness;
			Bitmap = imageHls.Bitmap;
		}

		public void AutoNormalize(double shift, double gamma)
		{
			AutoNormalize(shift, gamma, true);
		}

		public void AutoNormalize(double shift, double gamma, bool correctGamma)
		{
			AutoNormalize(shift, gamma, correctGamma, true);
		}

		public void AutoNormalize(double shift, double gamma, bool correctGamma, bool correctSaturation)
		{
			// Capping shift at -1 keeps the gain above 255 / current, so each pass brightens the
			// sides.
			shift = Math.Min(shift, -1);
			FilterLightness(lightness =>
			{
				var before = 0.0;
				var current = Normalization.CalculateAvgLightnessBySides(lightness);
				if(current >= 255.0)
					return;
				// Repeats while the side average still rises by more than 0.1, and clipping at 255
				// ends the rise. An all-black border gives current 0, so the loop never runs.
				while(current - before > 0.1)
				{
					NormalizeLightness(lightness, current, shift);
					before = current;
					current = Normalization.CalculateAvgLightnessBySides(lightness);
				}
				if(correctSaturation)
					CorrectSaturation(gamma);
				if(correctGamma)
					CorrectGamma(lightness, gamma);
			});
		}

		private void CorrectSaturation(double gamma)
		{
			var saturation = imageHls[2];
			// Saturation takes the reciprocal gamma, so 1.38 becomes about 0.72 and mid saturation
			// rises; for example, 128 becomes about 154.
			CorrectGamma(saturation, 1.0 / gamma);
			imageHls[2] = saturation;
		}

		public void CorrectColors(double gamma)
		{
			CorrectSaturation(gamma);
			Bitmap = imageHls.Bitmap;
		}
	}
}
