/*
 * Holds the per-channel minimum and maximum values and their pixel locations from Emgu CV's
 * MinMax. The arrays stay null until Calculate runs, and each call replaces all four.
 */
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;

namespace BackgroundCorrection
{
	struct ImageStatsMinMax
	{
		public double[] MinValues
		{
			get { return minValues; }
		}

		public double[] MaxValues
		{
			get { return maxValues; }
		}

		public Point[] MinLocations
		{
			get { return minLocations; }
		}

		public Point[] MaxLocations
		{
			get { return maxLocations; }
		}

		private double[] minValues;
		private double[] maxValues;
		private Point[] minLocations;
		private Point[] maxLocations;

		public void Calculate<TColor, TDepth>(Image<TColor, TDepth> image)
			where TColor : struct, IColor
			where TDepth : new()
		{
			image.MinMax(out this.minValues, out this.maxValues, out this.minLocations, out this.maxLocations);
		}
	}
}
