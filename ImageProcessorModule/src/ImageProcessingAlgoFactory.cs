using ImageProcessorModule.Properties;

namespace ImageProcessorModule
{
    public static class ImageProcessingAlgoFactory
    {
        /// <summary>
        /// The algorithm that the setting ImageProcessingType names: a Haar cascade of OpenCV's
        /// opencv-data for human or for cat faces.
        /// </summary>
        public static IImageProcessingAlgorithm Create()
        {
            if (Settings.Default.ImageProcessingType == ImageProcessingType.PetFace)
            {
                return new HaarCascadeAlgorithm(Resources.PetFaceTitle, Resources.PetFaceObject,
                    new FaceDetectorConfiguration { XmlFilePath = "haarcascade_frontalcatface.xml" });
            }
            // Four neighbours keep single stray groups (a patch, a badge) from outgrowing the face.
            return new HaarCascadeAlgorithm(Resources.HumanFaceTitle, Resources.HumanFaceObject,
                new FaceDetectorConfiguration { XmlFilePath = "haarcascade_frontalface_default.xml", MinNeighbors = 4 });
        }
    }
}
