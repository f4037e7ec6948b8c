/*
 * Interface for converting an image file that returns the path of the resulting file.
 */
namespace IDPhotoProcessor {
	public interface IImageFormatConverter {
		string Convert(string fileName);
	}
}
