using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;

namespace ImageProcessorModule
{
    public interface IImageProcessingAlgorithm
    {
        /// <summary>The object found in the image, or Rectangle.Empty.</summary>
        Rectangle GetObjectRectangle(Image<Bgr, byte> image);

        string Title { get; }

        string ObjectName { get; }

        /// <summary>A new picture to configure the processing on; the caller disposes it.</summary>
        Bitmap TestImage { get; }
    }
}
