// Stand-in for the Emgu CV image library: the enumerations the calls take.
namespace Emgu.CV.CvEnum
{
	public enum INTER
	{
		CV_INTER_LINEAR = 1
	}

	public enum HAAR_DETECTION_TYPE
	{
		DEFAULT = 0
	}
}
