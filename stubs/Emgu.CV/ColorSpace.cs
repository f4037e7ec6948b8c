// Stand-in for the Emgu CV image library: conversions between colour spaces of 8-bit pixels,
// done the way OpenCV does them (HLS hue halved to 0-180).
using System;
using Emgu.CV.Structure;

namespace Emgu.CV
{
	internal static class ColorSpace
	{
		private static readonly int[,] sectors = { { 1, 3, 0 }, { 1, 0, 2 }, { 3, 0, 1 }, { 0, 2, 1 }, { 0, 1, 3 }, { 2, 1, 0 } };

		/// <summary>Writes the pixel given in blue, green, red into dst in the colour space.</summary>
		internal static void FromBgr(Type color, byte b, byte g, byte r, byte[] dst, int offset)
		{
			if(color == typeof(Gray))
				dst[offset] = Saturate(0.114 * b + 0.587 * g + 0.299 * r);
			else if(color == typeof(Hls))
				BgrToHls(b, g, r, dst, offset);
			else
			{
				dst[offset] = b;
				dst[offset + 1] = g;
				dst[offset + 2] = r;
			}
		}

		/// <summary>Reads the pixel at offset of src in the colour space as blue, green, red.</summary>
		internal static void ToBgr(Type color, byte[] src, int offset, out byte b, out byte g, out byte r)
		{
			if(color == typeof(Gray))
				b = g = r = src[offset];
			else if(color == typeof(Hls))
				HlsToBgr(src[offset], src[offset + 1], src[offset + 2], out b, out g, out r);
			else
			{
				b = src[offset];
				g = src[offset + 1];
				r = src[offset + 2];
			}
		}

		internal static byte Saturate(double value)
		{
			return (byte)Math.Max(0, Math.Min(255, Math.Round(value, MidpointRounding.AwayFromZero)));
		}

		private static void BgrToHls(byte b8, byte g8, byte r8, byte[] dst, int offset)
		{
			double b = b8 / 255.0, g = g8 / 255.0, r = r8 / 255.0;
			double vmax = Math.Max(r, Math.Max(g, b));
			double vmin = Math.Min(r, Math.Min(g, b));
			double diff = vmax - vmin;
			double l = (vmax + vmin) * 0.5;
			double h = 0, s = 0;
			if(diff > 1e-7)
			{
				s = l < 0.5 ? diff / (vmax + vmin) : diff / (2 - vmax - vmin);
				diff = 60 / diff;
				if(vmax == r)
					h = (g - b) * diff;
				else if(vmax == g)
					h = (b - r) * diff + 120;
				else
					h = (r - g) * diff + 240;
				if(h < 0)
					h += 360;
			}
			dst[offset] = Saturate(h * 0.5);
			dst[offset + 1] = Saturate(l * 255);
			dst[offset + 2] = Saturate(s * 255);
		}

		private static void HlsToBgr(byte h8, byte l8, byte s8, out byte b, out byte g, out byte r)
		{
			double h = h8 * 2.0, l = l8 / 255.0, s = s8 / 255.0;
			if(s == 0)
			{
				b = g = r = Saturate(l * 255);
				return;
			}
			double p2 = l <= 0.5 ? l * (1 + s) : l + s - l * s;
			double p1 = 2 * l - p2;
			h /= 60;
			if(h < 0)
				h += 6;
			else if(h >= 6)
				h -= 6;
			int sector = (int)Math.Floor(h);
			h -= sector;
			var tab = new[] { p2, p1, p1 + (p2 - p1) * (1 - h), p1 + (p2 - p1) * h };
			b = Saturate(tab[sectors[sector, 0]] * 255);
			g = Saturate(tab[sectors[sector, 1]] * 255);
			r = Saturate(tab[sectors[sector, 2]] * 255);
		}
	}
}
