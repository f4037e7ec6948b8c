using System;
using ImageProcessorModule;

namespace Mars.quariVia.Core.Processors
{
	/// <summary>
	/// Finds the face on live frames with the image processor's algorithm, FaceTrackingSpeed times
	/// a second at most, and draws the last face found, with its crop frame, on the preview.
	/// </summary>
	public class FaceDetector<TImageInfo> : BaseProcessor<TImageInfo>
	{
		private DateTime lastDetection = DateTime.MinValue;

		public FaceDetector()
		{
			FaceTrackingSpeed = 5;
		}

		public int FaceTrackingSpeed { get; set; }

		/// <summary>The last face found, in the coordinates of the frame; null when none.</summary>
		public FaceDetectorResult Result { get; private set; }

		public void ResetResult()
		{
			lock(SyncRoot)
			{
				Result = null;
				lastDetection = DateTime.MinValue;
			}
		}

		public override void Process(ProcessorParam<TImageInfo> processorParam)
		{
			lock(SyncRoot)
			{
				DetectFace(processorParam);
				if(Result == null || processorParam.Preview == null)
					return;
				// The preview is a copy of the frame, so the face keeps its coordinates.
				processorParam.Face = Result.Clone();
				FaceDrawer.DrawFace(processorParam.Preview, processorParam.Face);
			}
		}

		/// <summary>Looks for the face on the frame when the time for the next search has come.</summary>
		protected void DetectFace(ProcessorParam<TImageInfo> processorParam)
		{
			if(processorParam.Source == null)
				return;
			var interval = TimeSpan.FromSeconds(1.0 / Math.Max(1, FaceTrackingSpeed));
			if(DateTime.Now - lastDetection < interval)
				return;
			lastDetection = DateTime.Now;
			using(var processor = new ImageProcessor(processorParam.Source))
			{
				Result = processor.ProcessingResult == ImageProcessorResult.FaceNotFound
					? null
					: new FaceDetectorResult { Face = processor.FaceRectangle, Crop = processor.CropRectangle };
			}
		}
	}
}
