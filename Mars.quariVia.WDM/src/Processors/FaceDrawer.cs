/*
 * Draws a frame's face detection data onto its preview, holding SyncRoot so drawing doesn't
 * interleave with other work under that lock.
 */
using Mars.Common;
using Mars.quariVia.Core.Processors;

namespace Mars.quariVia.WDM.Processors {
    public class FaceDrawer : BaseProcessor<ImageInfo> {
        public override void Process(ProcessorParam<ImageInfo> processorParam) {
            lock (SyncRoot) {
                Core.Processors.FaceDrawer.DrawFace(processorParam.Preview, processorParam.ImageInfo.FaceDetectionData);
            }
        }
    }
}
