/*
 * Carries a frame's face detection result between the processors.
 */
using Mars.quariVia.Core.Processors;

namespace Mars.quariVia.WDM {
    public class ImageInfo {
        public FaceDetectorResult FaceDetectionData { get; set; }
    }
}
