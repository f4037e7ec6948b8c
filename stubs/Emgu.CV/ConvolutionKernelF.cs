// Stand-in for the Emgu CV image library: a convolution kernel of floats with its anchor.
using System.Drawing;

namespace Emgu.CV
{
	public class ConvolutionKernelF : Matrix<float>
	{
		public ConvolutionKernelF(float[,] kernel, Point center) : base(kernel)
		{
			Center = center;
		}

		public Point Center { get; private set; }
	}
}
