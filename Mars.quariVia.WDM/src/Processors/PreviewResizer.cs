/*
 * Resizes a frame's preview to TargetSize and rescales the detected crop and face rectangles by
 * the same factor.
 */
using System.Drawing;
using Mars.Common.Tools;

namespace Mars.quariVia.WDM.Processors {
    public class PreviewResizer {
        public Size TargetSize { get; set; }

        public void Process(Core.Processors.ProcessorParam<ImageInfo> processorParam) {
            // Captured before Preview is replaced; the scale factor and new size derive from it.
            // FaceDetectionData must be non-null.
            Size originalSize = processorParam.Preview.Size;
            double scaleFactor = ResizingUtils.CalcScale(originalSize, TargetSize);
            var detectionData = processorParam.ImageInfo.FaceDetectionData;

            detectionData.Crop = DrawingUtils.Scale(detectionData.Crop, scaleFactor);
            detectionData.Face = DrawingUtils.Scale(detectionData.Face, scaleFactor);
            Rectangle rc = ResizingUtils.StretchTo(originalSize, TargetSize);
            processorParam.Preview = new Bitmap(processorParam.Preview, rc.Size);
        }
    }
}
