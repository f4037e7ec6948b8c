/*
 * Carries no data; its only member is a parameterless constructor.
 */
namespace Mars.quariVia.PS
{
    public class ImageInfo
    {
        public ImageInfo()
        {
        }
    }
}
