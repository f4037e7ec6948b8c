/*
 * Checks BackgroundCorrector's correction steps on small drawn pictures. Framed builds each
 * picture, Gray reduces a pixel to one lightness number, and each test sets Bitmap, runs one step
 * and reads pixels from the edge band and from the middle square. The expected values are traced
 * from the edge and middle colours that the test draws.
 */
using System;
using System.Drawing;
using BackgroundCorrection;
using Xunit;

namespace Mars.Tests.BackgroundCorrection
{
	public class BackgroundCorrectorTests
	{
		/// <summary>A picture of one colour with a square of another in its middle half.</summary>
		internal static Bitmap Framed(int size, Color edge, Color middle)
		{
			// For size 40 the square runs from 10 to 29 on each axis (40 / 4 = 10, side 40 / 2 =
			// 20), so (20,20) is in it and (1,1) is on the edge. For size 20 it runs 5..14, and
			// for size 6 it runs 1..3.
			var bitmap = new Bitmap(size, size);
			using(var graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(edge);
				using(var brush = new SolidBrush(middle))
					graphics.FillRectangle(brush, size / 4, size / 4, size / 2, size / 2);
			}
			return bitmap;
		}

		/// <summary>
		/// Integer mean of the three channels; for example (90 + 70 + 60) / 3 = 73.
		/// </summary>
		private static int Gray(Color color)
		{
			return (color.R + color.G + color.B) / 3;
		}

		[Fact]
		public void AutoNormalizeTurnsGreyEdgesWhiteAndBrightensTheMiddle()
		{
			var middle = Color.FromArgb(90, 70, 60);
			// A grey edge of 180 must become near white (at least 250), and the dark middle must
			// come out brighter than it went in.
			var corrector = new BackgroundCorrector { Bitmap = Framed(40, Color.FromArgb(180, 180, 180), middle) };

			corrector.AutoNormalize(BackgroundCorrector.NormalizationShift, BackgroundCorrector.GammaCorrection);

			Assert.True(Gray(corrector.Bitmap.GetPixel(1, 1)) >= 250);
			Assert.True(corrector.Bitmap.GetPixel(20, 20).GetBrightness() > middle.GetBrightness());
		}

		[Fact]
		public void AutoNormalizeLeavesWhiteEdgesAsTheyAre()
		{
			// With edges already white there is nothing to correct, so the middle pixel must keep
			// its exact colour.
			var corrector = new BackgroundCorrector { Bitmap = Framed(20, Color.White, Color.FromArgb(90, 70, 60)) };

			corrector.AutoNormalize(BackgroundCorrector.NormalizationShift, BackgroundCorrector.GammaCorrection);

			Assert.Equal(Color.FromArgb(90, 70, 60).ToArgb(), corrector.Bitmap.GetPixel(10, 10).ToArgb());
		}

		[Fact]
		public void AutoNormalizeNeverDarkensAPictureWithEdgesDarkerThanTheShift()
		{
			var corrector = new BackgroundCorrector { Bitmap = Framed(20, Color.FromArgb(2, 2, 2), Color.FromArgb(100, 100, 100)) };

			// The edges (2) are darker than the shift, so the test checks that neither the middle
			// (100) nor the edge (2) falls below its starting lightness.
			corrector.AutoNormalize(BackgroundCorrector.NormalizationShift, 1, false, false);

			Assert.True(Gray(corrector.Bitmap.GetPixel(10, 10)) >= 100, corrector.Bitmap.GetPixel(10, 10).ToString());
			Assert.True(Gray(corrector.Bitmap.GetPixel(0, 0)) >= 2, corrector.Bitmap.GetPixel(0, 0).ToString());
		}

		[Theory]
		[InlineData(false, 200, 100)]
		[InlineData(true, 200, 100)]
		public void NormalizationByTheSidesMapsTheEdgeLightnessLessTheShiftToWhite(bool average, int edge, int middle)
		{
			// A shift of -4 lowers the white target from 200 to 196. The middle then maps to 100 *
			// 255 / 196 = 130, checked within one either side, and the edge maps to 255.
			var corrector = new BackgroundCorrector { Bitmap = Framed(20, Color.FromArgb(edge, edge, edge), Color.FromArgb(middle, middle, middle)) };

			if(average)
				corrector.NormalizeBySidesAvg(-4);
			else
				corrector.NormalizeBySides(-4);

			Assert.Equal(255, Gray(corrector.Bitmap.GetPixel(0, 0)));
			Assert.InRange(Gray(corrector.Bitmap.GetPixel(10, 10)), middle * 255 / (edge - 4) - 1, middle * 255 / (edge - 4) + 1);
		}

		[Fact]
		public void NormalizeBySidesTakesTheDarkestEdgePixelAsTarget()
		{
			// One edge pixel at (19,10) is set to 150, below the other edge pixels at 200, so it
			// becomes the target. The middle then maps to 100 * 255 / 150 = 170, checked within
			// 169..171.
			var bitmap = Framed(20, Color.FromArgb(200, 200, 200), Color.FromArgb(100, 100, 100));
			bitmap.SetPixel(19, 10, Color.FromArgb(150, 150, 150));
			var corrector = new BackgroundCorrector { Bitmap = bitmap };

			corrector.NormalizeBySides(0);

			Assert.Equal(255, Gray(corrector.Bitmap.GetPixel(19, 10)));
			Assert.InRange(Gray(corrector.Bitmap.GetPixel(10, 10)), 169, 171);
		}

		[Fact]
		public void GammaDarkensMidtonesAndColourCorrectionRaisesSaturation()
		{
			var gamma = new BackgroundCorrector { Bitmap = Framed(10, Color.FromArgb(128, 128, 128), Color.FromArgb(128, 128, 128)) };
			gamma.CorrectGamma(2m);
			// The range 62..66 fits 255 * (128 / 255)^2 ≈ 64 for a gamma of 2.
			Assert.InRange(Gray(gamma.Bitmap.GetPixel(5, 5)), 62, 66);

			var pale = Color.FromArgb(160, 120, 120);
			var colors = new BackgroundCorrector { Bitmap = Framed(10, pale, pale) };
			// The whole picture is one pale colour. Colour correction must raise its saturation
			// while moving its brightness by no more than 0.01.
			colors.CorrectColors(2);
			var result = colors.Bitmap.GetPixel(5, 5);
			Assert.True(result.GetSaturation() > pale.GetSaturation());
			Assert.InRange(result.GetBrightness(), pale.GetBrightness() - 0.01, pale.GetBrightness() + 0.01);
		}

		[Fact]
		public void WhitebalanceMakesTheBrightestPatchNeutral()
		{
			// Brown edges, a darker middle and a pale greenish 12x12 patch at the top left, which
			// is the brightest area. (3,3) lies inside the patch and must come out with channels
			// within 2 of each other and red at least 250.
			var bitmap = Framed(40, Color.FromArgb(120, 110, 80), Color.FromArgb(30, 25, 10));
			using(var graphics = Graphics.FromImage(bitmap))
			using(var brush = new SolidBrush(Color.FromArgb(220, 235, 180)))
				graphics.FillRectangle(brush, 0, 0, 12, 12);
			var corrector = new BackgroundCorrector { Bitmap = bitmap };

			corrector.Whitebalance();

			var white = corrector.Bitmap.GetPixel(3, 3);
			Assert.True(Math.Abs(white.R - white.G) <= 2 && Math.Abs(white.G - white.B) <= 2, white.ToString());
			Assert.True(white.R >= 250);
		}

		[Fact]
		public void WhitebalanceLeavesAPictureTooSmallForAWindowAsItWas()
		{
			var cast = Color.FromArgb(220, 235, 180);
			// A 6x6 picture must come back untouched, both on its edge at (0,0) and in its middle
			// square at (3,3).
			var corrector = new BackgroundCorrector { Bitmap = Framed(6, cast, Color.FromArgb(30, 25, 10)) };

			corrector.Whitebalance(0);

			Assert.Equal(cast.ToArgb(), corrector.Bitmap.GetPixel(0, 0).ToArgb());
			Assert.Equal(Color.FromArgb(30, 25, 10).ToArgb(), corrector.Bitmap.GetPixel(3, 3).ToArgb());
		}
	}
}
