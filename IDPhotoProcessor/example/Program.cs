using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using IDPhotoProcessor;
using ImageProcessorModule;
using ImageProcessorModule.Properties;

namespace IDPhotoExample {
	/// <summary>
	/// IDPhotoExample source destination unprocessed: crops every picture of source around its
	/// face and writes it to destination as JPEG; pictures without a face go to unprocessed.
	/// </summary>
	internal static class Program {
		private static int Main(string[] args) {
			if (args.Length != 3) {
				Console.Error.WriteLine("Usage: IDPhotoExample <source folder> <destination> <unprocessed folder>");
				return 2;
			}
			Directory.CreateDirectory(args[1]);
			Directory.CreateDirectory(args[2]);
			var files = Directory.GetFiles(args[0]).Where(f => new[] { ".jpg", ".jpeg", ".png", ".bmp" }.Contains(Path.GetExtension(f).ToLowerInvariant())).ToArray();
			var worker = new Worker(new Worker.Parameters(files, args[1], args[2], false, false), new AutoProcessor(), new JpegConverter());
			worker.FileProcessed += (s, e) => Console.WriteLine("{0} of {1} done", e.Data - 1, files.Length);
			worker.FileError += (s, e) => Console.Error.WriteLine("{0}: {1}", e.FileName, e.Error);
			worker.Completed += (s, e) => Console.WriteLine(e.Data ? "Completed" : "Stopped");
			worker.Execute();
			return 0;
		}
	}

	/// <summary>ImageProcessor in the automatic mode; a picture without a face is not a face.</summary>
	internal class AutoProcessor : IImageProcessor {
		public ImageProcessorResult Process(string fileName) {
			var result = ImageProcessor.InstantProcessImage(fileName, ImageProcessorMode.Auto, false);
			if (result == ImageProcessorResult.FaceNotFound) return ImageProcessorResult.NotAFace;
			return Settings.Default.ImageProcessingType == ImageProcessingType.PetFace ? ImageProcessorResult.PetFace : ImageProcessorResult.HumanFace;
		}
	}

	/// <summary>Writes the picture as a JPEG next to it and returns the new file's path.</summary>
	internal class JpegConverter : IImageFormatConverter {
		public string Convert(string fileName) {
			var target = Path.ChangeExtension(fileName, ".jpg");
			if (target == fileName) return fileName;
			using (var image = new Bitmap(fileName)) {
				image.Save(target, ImageFormat.Jpeg);
			}
			File.Delete(fileName);
			return target;
		}
	}
}
