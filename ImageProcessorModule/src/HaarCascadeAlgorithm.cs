/*
 * Finds objects with an Emgu CV Haar cascade and returns the largest hit. GetObjectRectangle
 * converts the picture to grayscale, derives a square minimum window from the configuration, and
 * runs the cascade that the Cascade property supplies. Each cascade file is loaded once per
 * resolved path and shared by all instances through a locked static dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using ImageProcessorModule.Properties;

namespace ImageProcessorModule
{
    /// <summary>
    /// Finds the largest object that a Haar cascade accepts. A relative XmlFilePath is looked up
    /// next to this assembly; MinSize is a share of the image's shorter side.
    /// </summary>
    public class HaarCascadeAlgorithm : IImageProcessingAlgorithm
    {
        private static readonly Dictionary<string, HaarCascade> cascades = new Dictionary<string, HaarCascade>();
        private readonly FaceDetectorConfiguration configuration;

        public HaarCascadeAlgorithm(string title, string objectName, FaceDetectorConfiguration configuration)
        {
            Title = title;
            ObjectName = objectName;
            this.configuration = configuration;
        }

        public string Title { get; private set; }

        public string ObjectName { get; private set; }

        public Bitmap TestImage
        {
            // Each read builds a new Bitmap, which the caller disposes.
            get { return new Bitmap(Resources.TestImage); }
        }

        public Rectangle GetObjectRectangle(Image<Bgr, byte> image)
        {
            using (var gray = image.Convert<Gray, byte>())
            {
                // For example, a 600×800 picture with MinSize 0.1 gives a 60×60 minimum window.
                int side = (int)(Math.Min(gray.Width, gray.Height) * configuration.MinSize);
                Rectangle largest = Rectangle.Empty;
                foreach (var found in Cascade.Detect(gray, configuration.ScaleFactor, configuration.MinNeighbors,
                    HAAR_DETECTION_TYPE.DEFAULT, new Size(side, side)))
                {
                    // Keeps the hit with the largest area; on a tie the earlier hit stays, and
                    // with no hits Rectangle.Empty is returned.
                    if (found.rect.Width * found.rect.Height > largest.Width * largest.Height)
                        largest = found.rect;
                }
                return largest;
            }
        }

        private HaarCascade Cascade
        {
            get
            {
                // Path.Combine returns XmlFilePath unchanged when it is absolute.
                var path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(HaarCascadeAlgorithm).Assembly.CodeBase).LocalPath),
                    configuration.XmlFilePath);
                // The lock keeps concurrent callers from corrupting the shared dictionary or
                // loading one file twice.
                lock (cascades)
                {
                    HaarCascade cascade;
                    if (!cascades.TryGetValue(path, out cascade))
                        cascades[path] = cascade = new HaarCascade(path);
                    return cascade;
                }
            }
        }
    }
}
