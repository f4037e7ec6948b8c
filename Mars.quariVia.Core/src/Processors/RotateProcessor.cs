/*
 * Turns images clockwise by quarter turns; the step methods cycle the turn modulo four and Process
 * skips the work at no turn.
 */
using System.Drawing;

namespace Mars.quariVia.Core.Processors
{
	public class RotateProcessor<TImageInfo> : BaseProcessor<TImageInfo>
	{
		/// <summary>
		/// Indexed by the Rotation value, so its order must match the enum's.
		/// </summary>
		private static readonly RotateFlipType[] flips = { RotateFlipType.RotateNoneFlipNone, RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate180FlipNone, RotateFlipType.Rotate270FlipNone };

		public Rotation RotateFlip { get; set; }

		public void RotateRight()
		{
			RotateFlip = (Rotation)(((int)RotateFlip + 1) % 4);
		}

		public void RotateLeft()
		{
			// Adding three rather than subtracting one keeps the sum non-negative: from None, (0 +
			// 3) % 4 = 3, which is Rotate270.
			RotateFlip = (Rotation)(((int)RotateFlip + 3) % 4);
		}

		public void ResetRotation()
		{
			RotateFlip = Rotation.None;
		}

		public override void Process(ProcessorParam<TImageInfo> processorParam)
		{
			lock(SyncRoot)
			{
				if(RotateFlip == Rotation.None)
					return;
				ForEachImage(processorParam, image =>
				{
					image.RotateFlip(flips[(int)RotateFlip]);
					return image;
				});
			}
		}
	}
}
