/*
 * Interface for classifying an image file, returning the ImageProcessorResult that Worker uses to
 * route the file.
 */
using ImageProcessorModule;

namespace IDPhotoProcessor {
	public interface IImageProcessor {
		ImageProcessorResult Process(string fileName);
	}
}
