using System.Drawing;
using BackgroundCorrection;
using Xunit;

namespace Mars.Tests.BackgroundCorrection
{
	public class BackgroundCorrectorTests
	{
		/// <summary>A picture with a grey border of the given width round a darker middle.</summary>
		internal static Bitmap Framed(int size, Color edge, Color middle)
		{
			var bitmap = new Bitmap(size, size);
			using(var graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(edge);
				using(var brush = new SolidBrush(middle))
					graphics.FillRectangle(brush, size / 4, size / 4, size / 2, size / 2);
			}
			return bitmap;
		}

		[Fact]
		public void AutoNormalizeTurnsGreyEdgesWhiteAndBrightensTheMiddle()
		{
			var corrector = new BackgroundCorrector { Bitmap = Framed(40, Color.FromArgb(180, 180, 180), Color.FromArgb(90, 70, 60)) };

			corrector.AutoNormalize(BackgroundCorrector.NormalizationShift, BackgroundCorrector.GammaCorrection);

			var edge = corrector.Bitmap.GetPixel(1, 1);
			Assert.True(edge.R >= 250 && edge.G >= 250 && edge.B >= 250, edge.ToString());
			Assert.True(corrector.Bitmap.GetPixel(20, 20).GetBrightness() > Color.FromArgb(90, 70, 60).GetBrightness());
		}
	}
}
