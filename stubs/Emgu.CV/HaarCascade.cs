// Stand-in for the Emgu CV image library: a Haar cascade read from OpenCV's cascade XML (the
// format that opencv_traincascade writes: boosted stages of small trees over Haar features) and
// the search of a gray image with it over scales.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

namespace Emgu.CV
{
	public class HaarCascade : UnmanagedObject
	{
		private class Tree
		{
			public int[] Left, Right, Feature;
			public double[] Threshold, Leaves;
		}

		private class Stage
		{
			public double Threshold;
			public Tree[] Trees;
		}

		private class Feature
		{
			public Rectangle[] Rects;
			public double[] Weights;
			public bool Tilted;
		}

		private readonly Size window;
		private readonly Stage[] stages;
		private readonly Feature[] features;
		private readonly bool anyTilted;

		public HaarCascade(string fileName)
		{
			var document = new XmlDocument();
			document.Load(fileName);
			var cascade = document.SelectSingleNode("/opencv_storage/cascade");
			if(cascade == null || cascade["featureType"] == null || cascade["featureType"].InnerText.Trim() != "HAAR")
				throw new NotSupportedException(fileName + " is not a Haar cascade in the current format");
			window = new Size((int)Numbers(cascade["width"])[0], (int)Numbers(cascade["height"])[0]);
			stages = cascade.SelectNodes("stages/_").Cast<XmlNode>().Select(stage => new Stage
			{
				Threshold = Numbers(stage["stageThreshold"])[0],
				Trees = stage.SelectNodes("weakClassifiers/_").Cast<XmlNode>().Select(ReadTree).ToArray()
			}).ToArray();
			features = cascade.SelectNodes("features/_").Cast<XmlNode>().Select(feature =>
			{
				var rects = feature.SelectNodes("rects/_").Cast<XmlNode>().Select(Numbers).ToArray();
				return new Feature
				{
					Rects = rects.Select(r => new Rectangle((int)r[0], (int)r[1], (int)r[2], (int)r[3])).ToArray(),
					Weights = rects.Select(r => r[4]).ToArray(),
					Tilted = feature["tilted"] != null && feature["tilted"].InnerText.Trim() == "1"
				};
			}).ToArray();
			anyTilted = features.Any(f => f.Tilted);
		}

		/// <summary>Nodes come as (left, right, feature, threshold); a child of 0 or less is the leaf -child.</summary>
		private static Tree ReadTree(XmlNode weak)
		{
			var nodes = Numbers(weak["internalNodes"]);
			int count = nodes.Length / 4;
			var tree = new Tree { Left = new int[count], Right = new int[count], Feature = new int[count], Threshold = new double[count], Leaves = Numbers(weak["leafValues"]) };
			for(int i = 0; i < count; i++)
			{
				tree.Left[i] = (int)nodes[i * 4];
				tree.Right[i] = (int)nodes[i * 4 + 1];
				tree.Feature[i] = (int)nodes[i * 4 + 2];
				tree.Threshold[i] = nodes[i * 4 + 3];
			}
			return tree;
		}

		private static double[] Numbers(XmlNode node)
		{
			return node.InnerText.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		}

		/// <summary>
		/// Scans the image with the cascade's window grown by scaleFactor at each step (the image is
		/// shrunk instead), from minSize up to the image size, and merges the hits that lie close
		/// together. Only groups of more than minNeighbors hits are kept.
		/// </summary>
		public MCvAvgComp[] Detect(Image<Gray, byte> image, double scaleFactor, int minNeighbors, HAAR_DETECTION_TYPE flag, Size minSize)
		{
			int width = image.Width, height = image.Height;
			var plane = image.CopyPlane();
			var hits = new List<Rectangle>();
			for(double factor = 1; ; factor *= scaleFactor)
			{
				var size = new Size((int)Math.Round(window.Width * factor), (int)Math.Round(window.Height * factor));
				if(size.Width > width || size.Height > height)
					break;
				if(size.Width < minSize.Width || size.Height < minSize.Height)
					continue;
				int scaledWidth = (int)Math.Round(width / factor), scaledHeight = (int)Math.Round(height / factor);
				if(scaledWidth <= window.Width || scaledHeight <= window.Height)
					break;
				var scaled = new byte[scaledWidth * scaledHeight];
				Interpolation.Bilinear(plane, width, 0, width, height, scaled, scaledWidth, scaledWidth, scaledHeight, 1, 1);
				var sums = new Integrals(scaled, scaledWidth, scaledHeight, anyTilted);
				int step = factor > 2 ? 1 : 2;
				for(int y = 0; y + window.Height <= scaledHeight; y += step)
					for(int x = 0; x + window.Width <= scaledWidth; x += step)
						if(Accepts(sums, x, y))
							hits.Add(new Rectangle((int)Math.Round(x * factor), (int)Math.Round(y * factor), size.Width, size.Height));
			}
			return Group(hits, minNeighbors);
		}

		private bool Accepts(Integrals sums, int x, int y)
		{
			// Feature values are divided by the window's standard deviation times its area (the
			// window less a one-pixel border); nearly flat windows (deviation 10 or less) are skipped.
			int area = (window.Width - 2) * (window.Height - 2);
			double sum = sums.Sum(x + 1, y + 1, window.Width - 2, window.Height - 2);
			double norm = area * sums.SquareSum(x + 1, y + 1, window.Width - 2, window.Height - 2) - sum * sum;
			if(norm <= 0)
				return false;
			norm = Math.Sqrt(norm);
			if(area / norm >= 0.1)
				return false;
			foreach(var stage in stages)
			{
				double total = 0;
				foreach(var tree in stage.Trees)
				{
					int node = 0;
					do
					{
						var value = Evaluate(sums, features[tree.Feature[node]], x, y) / norm;
						node = value < tree.Threshold[node] ? tree.Left[node] : tree.Right[node];
					}
					while(node > 0);
					total += tree.Leaves[-node];
				}
				if(total < stage.Threshold)
					return false;
			}
			return true;
		}

		private static double Evaluate(Integrals sums, Feature feature, int x, int y)
		{
			double value = 0;
			for(int i = 0; i < feature.Rects.Length; i++)
			{
				var r = feature.Rects[i];
				value += feature.Weights[i] * (feature.Tilted
					? sums.TiltedSum(x + r.X, y + r.Y, r.Width, r.Height)
					: sums.Sum(x + r.X, y + r.Y, r.Width, r.Height));
			}
			return value;
		}

		/// <summary>
		/// Hits are alike when each edge differs by at most a fifth of their mean size; each group
		/// becomes its mean rectangle. A group lying inside a larger one that has more hits (and at
		/// least three), or inside any when it has fewer than three itself, is dropped.
		/// </summary>
		private static MCvAvgComp[] Group(List<Rectangle> hits, int minNeighbors)
		{
			if(minNeighbors <= 0)
				return hits.Select(r => new MCvAvgComp { rect = r, neighbors = 1 }).ToArray();
			var label = Enumerable.Range(0, hits.Count).ToArray();
			Func<int, int> root = null;
			root = i => label[i] == i ? i : (label[i] = root(label[i]));
			for(int i = 0; i < hits.Count; i++)
				for(int j = i + 1; j < hits.Count; j++)
					if(Alike(hits[i], hits[j]))
						label[root(i)] = root(j);
			var groups = Enumerable.Range(0, hits.Count).GroupBy(root).Select(g => new MCvAvgComp
			{
				rect = Rectangle.FromLTRB(
					(int)Math.Round(g.Average(i => hits[i].Left)), (int)Math.Round(g.Average(i => hits[i].Top)),
					(int)Math.Round(g.Average(i => hits[i].Right)), (int)Math.Round(g.Average(i => hits[i].Bottom))),
				neighbors = g.Count()
			}).Where(g => g.neighbors > minNeighbors).ToList();
			return groups.Where(inner => !groups.Any(outer =>
			{
				if(outer.Equals(inner))
					return false;
				int dx = (int)Math.Round(outer.rect.Width * 0.2), dy = (int)Math.Round(outer.rect.Height * 0.2);
				var inside = inner.rect.Left >= outer.rect.Left - dx && inner.rect.Top >= outer.rect.Top - dy &&
					inner.rect.Right <= outer.rect.Right + dx && inner.rect.Bottom <= outer.rect.Bottom + dy;
				return inside && (outer.neighbors > Math.Max(3, inner.neighbors) || inner.neighbors < 3);
			})).ToArray();
		}

		private static bool Alike(Rectangle a, Rectangle b)
		{
			var delta = 0.2 * (Math.Min(a.Width, b.Width) + Math.Min(a.Height, b.Height)) * 0.5;
			return Math.Abs(a.Left - b.Left) <= delta && Math.Abs(a.Top - b.Top) <= delta &&
				Math.Abs(a.Right - b.Right) <= delta && Math.Abs(a.Bottom - b.Bottom) <= delta;
		}

		/// <summary>Summed-area tables of a gray plane: upright sums, squared sums and 45° turned sums.</summary>
		private class Integrals
		{
			private readonly int stride;
			private readonly long[] sum;
			private readonly double[] square;
			private readonly long[] tilted;
			private readonly int tiltedStride, pad;

			public Integrals(byte[] plane, int width, int height, bool withTilted)
			{
				stride = width + 1;
				sum = new long[stride * (height + 1)];
				square = new double[sum.Length];
				for(int y = 0; y < height; y++)
				{
					long rowSum = 0;
					double rowSquare = 0;
					for(int x = 0; x < width; x++)
					{
						int v = plane[y * width + x];
						rowSum += v;
						rowSquare += v * v;
						sum[(y + 1) * stride + x + 1] = sum[y * stride + x + 1] + rowSum;
						square[(y + 1) * stride + x + 1] = square[y * stride + x + 1] + rowSquare;
					}
				}
				if(!withTilted)
					return;
				// T(X, Y) sums the pixels (x, y) with y < Y and |x - X + 1| <= Y - y - 1: a triangle
				// with its apex at (X - 1, Y - 1) opening upwards. Columns run past both sides so
				// that every triangle is whole.
				pad = height + 2;
				tiltedStride = width + 1 + 2 * pad;
				tilted = new long[tiltedStride * (height + 1)];
				Func<int, int, int> pixel = (x, y) => x >= 0 && x < width && y >= 0 && y < height ? plane[y * width + x] : 0;
				for(int y = 1; y <= height; y++)
					for(int x = -pad + 1; x < width + pad; x++)
						tilted[y * tiltedStride + x + pad] = Tilted(x - 1, y - 1) + Tilted(x + 1, y - 1) - Tilted(x, y - 2)
							+ pixel(x - 1, y - 1) + pixel(x - 1, y - 2);
			}

			private long Tilted(int x, int y)
			{
				return y <= 0 || x < -pad || x >= tiltedStride - pad ? 0 : tilted[y * tiltedStride + x + pad];
			}

			public long Sum(int x, int y, int w, int h)
			{
				return sum[(y + h) * stride + x + w] - sum[y * stride + x + w] - sum[(y + h) * stride + x] + sum[y * stride + x];
			}

			public double SquareSum(int x, int y, int w, int h)
			{
				return square[(y + h) * stride + x + w] - square[y * stride + x + w] - square[(y + h) * stride + x] + square[y * stride + x];
			}

			/// <summary>The rectangle turned by 45° with its top corner at (x, y), w along down-right and h along down-left.</summary>
			public long TiltedSum(int x, int y, int w, int h)
			{
				return Tilted(x, y) - Tilted(x - h, y + h) - Tilted(x + w, y + w) + Tilted(x + w - h, y + w + h);
			}
		}
	}
}

namespace Emgu.CV.Structure
{
	/// <summary>A found object and the number of hits merged into it.</summary>
	public struct MCvAvgComp
	{
		public Rectangle rect;
		public int neighbors;
	}
}
