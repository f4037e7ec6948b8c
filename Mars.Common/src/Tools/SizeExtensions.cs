/*
 * Scales both sides of a Size by one factor and rounds each, so 640 x 480 at 0.5 gives 320 x 240.
 */
using System;
using System.Drawing;

namespace Mars.Common.Tools
{
	public static class SizeExtensions
	{
		/// <summary>Both sides multiplied by scale, rounded.</summary>
		public static Size Scale(this Size size, double scale)
		{
			return new Size((int)Math.Round(size.Width * scale), (int)Math.Round(size.Height * scale));
		}
	}
}
