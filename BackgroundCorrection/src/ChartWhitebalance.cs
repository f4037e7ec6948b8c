/*
 * Builds per-channel 256-entry lookup tables that move a detected black point to 0 and a white
 * point to full scale in linear light, then applies them to a Bgr image. Calculate scans 5×5
 * windows every 3 pixels and keeps the brightest and darkest window averages. It linearizes both
 * with the inverse Rec. 709 curve and fills lut from per-channel gains. Render copies out one
 * column per channel and runs cvLUT on each, but only after a Calculate that found white above
 * black in every channel.
 */
using System;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;

namespace BackgroundCorrection
{
	class ChartWhitebalance
	{
		public enum Chart
		{
			AbsoluteBlackandWhite,
			MacBethColorCheckerChart,
			QP201,
			Medicol104
		}

		public enum Settings
		{
			ChartName,
			UseSecondary,
			AutoBlackWhite,
			Info
		}

		private const Chart SelectedChart = Chart.AbsoluteBlackandWhite;
		private Bgr white;
		private Bgr black;
		private bool applyLUT;
		private bool useBlack = true;
		private bool autoBlackWhite = true;

		public void Calculate(Image<Bgr, byte> source, double shift)
		{
			var bounds = new Rectangle(Point.Empty, source.Size);
			Calculate(source, bounds, shift);
		}

		public void Calculate(Image<Bgr, byte> source, Rectangle bounds, double shift)
		{
			if(autoBlackWhite)
			{
				// A negative shift lets a window replace white only when its channel sum beats the
				// current one by more than 3 × |shift|; for example, shift -5 needs more than 15.
				var threshold = shift * 3.0;
				// Starting white at black and black at white lets the first suitable window
				// replace each.
				white = (new Bgr(Color.Black));
				black = (new Bgr(Color.White));
				int colorPointMoveStep = 3;
				int windowSize = 5;
				var yFrom = bounds.Top;
				// Keeps every window inside the bounds: height 100 gives starts 0, 3, … 93, and
				// the last window covers rows 93 to 97.
				var yTo = bounds.Bottom - windowSize - 1;
				var whiteResult = white.Red + white.Green + white.Blue;
				var blackResult = black.Red + black.Green + black.Blue;
				for(int y = yFrom; y <= yTo; y += colorPointMoveStep)
				{
					var xFrom = bounds.Left;
					var xTo = bounds.Right - windowSize - 1;
					for(int x = xFrom; x <= xTo; x += colorPointMoveStep)
					{
						var roi = new Rectangle(x, y, windowSize, windowSize);
						// The ROI limits GetAverage to the window, and it is reset after the scan
						// so the whole image is seen again.
						source.ROI = roi;
						var color = source.GetAverage();
						var result = color.Red + color.Green + color.Blue;
						if(result + threshold > whiteResult)
						{
							white = color;
							whiteResult = result;
						}

						if(result < blackResult)
						{
							black = color;
							blackResult = result;
						}
					}
				}

				source.ROI = Rectangle.Empty;
			}

			var linearWhite = InverseGammaCorrection(white);
			var linearBlack = InverseGammaCorrection(black);

			var whites = linearWhite.MCvScalar.ToArray();
			var blacks = linearBlack.MCvScalar.ToArray();

			for(int i = 0; i <= 2; i++)
			{
				// When any channel's white is not above its black, Render does nothing. This also
				// keeps gains from dividing by zero.
				if(whites[i] <= blacks[i])
				{
					applyLUT = false;
					return;
				}
			}

			// Targets are in linear 0..1: white goes to 1 and black to 0.
			var OutW = new double[] { 1, 1, 1 };
			var OutK = new double[3];

			if(useBlack)
			{
				var gains = new double[3];
				int i;

				for(i = 0; i <= 2; i++)
					gains[i] = (OutW[i] - OutK[i]) / (whites[i] - blacks[i]);

				for(i = 0; i <= 255; i++)
				{
					var linear = InverseGammaCorrection(i);
					for(int j = 0; j <= 2; j++)
						lut[i, j] = (byte)Math.Min(Math.Round(GammaCorrection((linear - blacks[j]) * gains[j] + OutK[j])), 255);
				}
			}
			else
			{
				//	WhiteBalance
				var gains = new double[3];
				int i;

				for(i = 0; i <= 2; i++)
					gains[i] = OutW[i] / whites[i];

				for(i = 0; i <= 255; i++)
				{
					var value = InverseGammaCorrection(i);
					for(int j = 0; j <= 2; j++)
						lut[i, j] = (byte)Math.Min(Math.Round(GammaCorrection(value * gains[j])), 255);
				}
			}

			applyLUT = true;
		}

		public void Render(Image<Bgr, byte> dst, Image<Bgr, byte> src)
		{
			var bounds = new Rectangle(Point.Empty, src.Size);
			Render(dst, src, bounds);
		}

		byte[,] GetLut(int channel)
		{
			var result = new byte[256, 1];
			// cvLUT on a single-channel image takes a 256×1 table, so one column is copied out.
			for(int i = 0; i <= 255; i++)
				result[i, 0] = lut[i, channel];
			return result;
		}

		public void Render(Image<Bgr, byte> dst, Image<Bgr, byte> src, Rectangle bounds)
		{
			if(!applyLUT)
				return;
			for(var i = 0; i < 3; i++)
			{
				var lut = GetLut(i);
				using(var lutMatrix = new Matrix<byte>(lut))
				{
					// Channels are in Bgr order, matching the MCvScalar order used for the LUT
					// columns. Each is read from src and written to dst.
					var image = src[i];
					CvInvoke.cvLUT(image, image, lutMatrix);
					dst[i] = image;
				}
			}
		}

		public double[] GammaCorrection(double[] value)
		{
			return GammaCorrection(value, 255.0);
		}

		public double[] GammaCorrection(double[] value, double scale)
		{
			var result = new double[value.Length];
			for(int i = 0; i <= (value.Length - 1); i++)
			{
				result[i] = GammaCorrection(value[i], scale);
			}

			return result;
		}

		public double GammaCorrection(double value)
		{
			return GammaCorrection(value, 255.0);
		}

		public double GammaCorrection(double value, double scale)
		{
			// Rec. 709 transfer curve from linear 0..1: linear below 0.018, power 0.45 above. For
			// example, 0.5 gives about 0.706 × 255 ≈ 180.
			if(value > 0.018)
			{
				if(value >= 1.0)
				{
					return scale;
				}
				return (((1.099 * Math.Pow(value, 0.45)) - 0.099) * scale);
			}
			else if(value < 0.0)
			{
				return 0.0;
			}
			return ((4.5 * value) * scale);
		}

		public double InverseGammaCorrection(double value)
		{
			return InverseGammaCorrection(value, 255.0);
		}

		public double InverseGammaCorrection(double value, double scale)
		{
			if(scale != 1)
				value = value / scale;
			// 0.081 is 4.5 × 0.018 and 2.2222 is 1 / 0.45, so this undoes GammaCorrection; 180
			// maps back to about 0.50.
			if(value <= 0.081)
				return (value / 4.5);
			return Math.Pow((value + 0.099) / 1.099, 2.22222222);
		}

		Bgr InverseGammaCorrection(Bgr value)
		{
			Bgr result = default(Bgr);

			result.Red = InverseGammaCorrection(value.Red);
			result.Green = InverseGammaCorrection(value.Green);
			result.Blue = InverseGammaCorrection(value.Blue);

			return result;
		}

		/// <summary>
		/// Rows are input values and columns are Blue, Green, Red. When Calculate returns early the
		/// old contents stay, but applyLUT keeps Render from using them.
		/// </summary>
		private readonly byte[,] lut = new byte[256, 3];
	}
}
