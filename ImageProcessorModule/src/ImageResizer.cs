using System;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

namespace ImageProcessorModule
{
    public class ImageResizer
    {
        /// <summary>
        /// A new image scaled to the largest size that fits in size with its proportions kept.
        /// </summary>
        public Image<Bgr, byte> Resize(Image<Bgr, byte> image, Size size)
        {
            double scale = Math.Min(size.Width / (double)image.Width, size.Height / (double)image.Height);
            return image.Resize(Math.Max(1, (int)Math.Round(image.Width * scale)),
                Math.Max(1, (int)Math.Round(image.Height * scale)), INTER.CV_INTER_LINEAR);
        }
    }
}
