using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImageProcessorModule;
using Mars.Common;
using Mars.Common.Interfaces;
using Mars.Common.Logging;
using Mars.quariVia.Core.Interfaces;

namespace Mars.quariVia.Core.Processors
{
	public delegate void NewResultEventHandler<TImageInfo>(Bitmap preview, TImageInfo imageInfo);

	/// <summary>
	/// Runs the camera's live frames through the processors, in the order they were added, and
	/// hands on the preview; saves captured shots as the settings say.
	/// </summary>
	public class Worker<TCameraInfo, TImageInfo>
	{
		private readonly object syncRoot = new object();
		private readonly List<BaseProcessor<TImageInfo>> processors = new List<BaseProcessor<TImageInfo>>();
		private ICamera<TCameraInfo, TImageInfo> camera;

		public event NewResultEventHandler<TImageInfo> NewResult;

		public object SyncRoot
		{
			get { return syncRoot; }
		}

		public void AddProcessor(BaseProcessor<TImageInfo> processor)
		{
			lock(SyncRoot)
				processors.Add(processor);
		}

		public void SetCamera(ICamera<TCameraInfo, TImageInfo> newCamera)
		{
			lock(SyncRoot)
			{
				if(camera != null)
					camera.NewFrame -= CameraOnNewFrame;
				camera = newCamera;
				if(camera != null)
					camera.NewFrame += CameraOnNewFrame;
			}
		}

		private void CameraOnNewFrame(ICamera<TCameraInfo, TImageInfo> sender, Bitmap frame, TImageInfo imageInfo)
		{
			var param = new ProcessorParam<TImageInfo> { Source = new Bitmap(frame), Preview = new Bitmap(frame), ImageInfo = imageInfo };
			lock(SyncRoot)
				Run(param);
			var handler = NewResult;
			if(handler != null)
				handler(param.Preview, imageInfo);
			param.Preview.Dispose();
			param.Source.Dispose();
		}

		private void Run(ProcessorParam<TImageInfo> param)
		{
			foreach(var processor in processors.Where(p => p.Accepts(param)))
				processor.Process(param);
		}

		/// <summary>
		/// Crops a captured shot around the face, when EnableImageProcessing says so, runs the
		/// processors of captured shots on the result and saves it: to the TWAIN client in a TWAIN
		/// mode, else under the generated name in the image folder. Returns true only when the shot
		/// went to a TWAIN client.
		/// </summary>
		public bool ProcessCaptured(string fileName, ApplicationMode mode, IMainForm form)
		{
			var param = new ProcessorParam<TImageInfo> { Source = CropAroundFace(fileName), IsCaptured = true };
			lock(SyncRoot)
				Run(param);
			using(var shot = param.Source)
			{
				if(mode == ApplicationMode.Twain || mode == ApplicationMode.TwainCapture)
					return SendToTwain(shot);
				SaveToFile(shot, form);
				return false;
			}
		}

		/// <summary>
		/// The shot as the face crop leaves it (the processing window shown as ProcessingWindowMode
		/// says), worked on a copy of its file; the shot as taken when EnableImageProcessing is off.
		/// </summary>
		private static Bitmap CropAroundFace(string fileName)
		{
			var settings = Properties.Settings.Default;
			if(!settings.EnableImageProcessing)
				return LoadBitmap(fileName);
			var copy = TempFile(Path.GetExtension(fileName));
			try
			{
				File.Copy(fileName, copy);
				var result = ImageProcessor.InstantProcessImage(copy, (ImageProcessorMode)settings.ProcessingWindowMode, true);
				Log.InfoFormat("Image processing of {0}: {1}", fileName, result);
				return LoadBitmap(copy);
			}
			finally
			{
				File.Delete(copy);
			}
		}

		private static string TempFile(string extension)
		{
			return Path.Combine(Path.GetTempPath(), "quariVia_" + Guid.NewGuid().ToString("N") + extension);
		}

		/// <summary>Hands the shot, as a JPEG at the settings' compression, to the TWAIN client.</summary>
		private static bool SendToTwain(Bitmap shot)
		{
			var file = TempFile(".jpg");
			try
			{
				File.WriteAllBytes(file, EncodeWithSettings(shot));
				return UnmanagedUtilities.SendFileToTWAIN(file);
			}
			finally
			{
				File.Delete(file);
			}
		}

		private static void SaveToFile(Bitmap shot, IMainForm form)
		{
			var settings = Properties.Settings.Default;
			// The generated name separates folders with backslashes, whatever the system uses.
			var name = FileNameGenerator.Generate(ImageFormat.Jpeg).Replace('\\', Path.DirectorySeparatorChar);
			var target = Path.Combine(settings.ImageFolder, name);
			if(settings.AskBeforeSave)
			{
				using(var dialog = new SaveFileDialog { InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(target)), FileName = Path.GetFileName(target), Filter = "JPEG|*.jpg;*.jpeg", OverwritePrompt = false })
				{
					if(dialog.ShowDialog(form) != DialogResult.OK)
						return;
					target = dialog.FileName;
				}
			}
			var folder = Path.GetDirectoryName(Path.GetFullPath(target));
			Directory.CreateDirectory(folder);
			target = FileNameGenerator.GetNewFileName(target, settings.OverwriteExistingImage);
			if(File.Exists(target))
			{
				try
				{
					File.Delete(target);
				}
				catch(Exception e)
				{
					Log.Warn(e.ToString());
					Errors.ShowCanntDeleteFile(target);
					return;
				}
			}
			File.WriteAllBytes(target, EncodeWithSettings(shot));
			Log.InfoFormat("Saved {0}", target);
			form.SetStatusText(target);
		}

		/// <summary>
		/// JPEG at ImageCompression; with LimitImageSize, the least compression up to
		/// MaxImageCompression whose file fits ImageSizeLimit, or MaxImageCompression when none does.
		/// </summary>
		private static byte[] EncodeWithSettings(Bitmap image)
		{
			var settings = Properties.Settings.Default;
			var result = EncodeJpeg(image, 100 - settings.ImageCompression);
			if(!settings.LimitImageSize || result.Length <= settings.ImageSizeLimit)
				return result;
			int fits = settings.MaxImageCompression, low = settings.ImageCompression + 1, high = settings.MaxImageCompression;
			byte[] best = null;
			while(low <= high)
			{
				var middle = (low + high) / 2;
				var encoded = EncodeJpeg(image, 100 - middle);
				if(encoded.Length <= settings.ImageSizeLimit)
				{
					fits = middle;
					best = encoded;
					high = middle - 1;
				}
				else
					low = middle + 1;
			}
			return best ?? EncodeJpeg(image, 100 - fits);
		}

		private static byte[] EncodeJpeg(Image image, int quality)
		{
			var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
			using(var parameters = new EncoderParameters(1))
			using(var stream = new MemoryStream())
			{
				parameters.Param[0] = new EncoderParameter(Encoder.Quality, Math.Max(0, Math.Min(100, quality)));
				image.Save(stream, codec, parameters);
				return stream.ToArray();
			}
		}

		/// <summary>A copy of the picture in the file, which leaves the file free.</summary>
		private static Bitmap LoadBitmap(string fileName)
		{
			using(var stream = new MemoryStream(File.ReadAllBytes(fileName)))
			using(var image = Image.FromStream(stream))
				return new Bitmap(image);
		}
	}
}
