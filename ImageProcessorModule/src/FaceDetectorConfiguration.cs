/*
 * Holds four face-detection parameters: an XML file path, a scale factor, a neighbour count and a
 * minimum size. Each getter and setter locks the instance, so one get or set never interleaves
 * with another on the same object. Reading several properties in a row is not one atomic step. The
 * constructor sets the scale factor to 1.1, the neighbour count to 1 and the minimum size to 0.2.
 * The path stays null until it is assigned.
 */
namespace ImageProcessorModule
{
    public class FaceDetectorConfiguration
    {
        private string xmlFilePath;
        private double scaleFactor;
        private int minNeighbors;
        private double minSize;

        public string XmlFilePath
        {
            get
            {
                // Locking on this means any outside code that locks the same instance also blocks
                // these accessors.
                lock (this)
                {
                    return xmlFilePath;
                }
            }
            set
            {
                lock (this)
                {
                    xmlFilePath = value;
                }
            }
        }

        public double ScaleFactor
        {
            get
            {
                lock (this)
                {
                    return scaleFactor;
                }
            }
            set
            {
                lock (this)
                {
                    scaleFactor = value;
                }
            }
        }

        public int MinNeighbors
        {
            get
            {
                lock (this)
                {
                    return minNeighbors;
                }
            }
            set
            {
                lock (this)
                {
                    minNeighbors = value;
                }
            }
        }

        public double MinSize
        {
            get
            {
                lock (this)
                {
                    return minSize;
                }
            }
            set
            {
                lock (this)
                {
                    minSize = value;
                }
            }
        }

        public FaceDetectorConfiguration()
        {
            scaleFactor = 1.1;
            minNeighbors = 1;
            minSize = 0.2;
        }
    }
}
