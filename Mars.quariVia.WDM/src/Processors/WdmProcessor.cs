/*
 * Detects a face in each frame, then resizes the preview to PreviewSize and draws the detection on
 * the resized image, all under SyncRoot. PreviewSize only forwards to the resizer.
 */
using Mars.Common;
using Mars.quariVia.Core.Processors;

namespace Mars.quariVia.WDM.Processors {
    public class WdmProcessor : FaceDetector<ImageInfo> {
        public System.Drawing.Size PreviewSize {
            get {
                return resizer.TargetSize;
            }
            set {
                resizer.TargetSize = value;
            }
        }

        private readonly PreviewResizer resizer = new PreviewResizer();

        public override void Process(ProcessorParam<ImageInfo> processorParam) {
            lock (SyncRoot) {
                DetectFace(processorParam);
                if (Result == null) {
                    return;
                }
                // Cloned because the resizer rescales these rectangles in place, which would
                // otherwise alter the detector's Result.
                processorParam.ImageInfo.FaceDetectionData = Result.Clone();
                resizer.Process(processorParam);
                Core.Processors.FaceDrawer.DrawFace(processorParam.Preview, processorParam.ImageInfo.FaceDetectionData);
            }
        }
    } 
}
