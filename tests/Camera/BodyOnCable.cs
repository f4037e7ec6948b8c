using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CameraBody;
using Mars.quariVia.SLR;

namespace Mars.Tests.Slr
{
	/// <summary>
	/// A body of its own on the stand-in's cable, opened as the main window opens one; its live
	/// view shows a 1280x960 picture, warm on the left half and cool on the right.
	/// </summary>
	internal sealed class BodyOnCable : IDisposable
	{
		internal static readonly Color Warm = Color.FromArgb(200, 150, 100);
		internal static readonly Color Cool = Color.FromArgb(50, 100, 200);
		private static readonly Lazy<string> picture = new Lazy<string>(MakePicture);

		public BodyOnCable(bool builtInFlash = true, bool init = true)
		{
			Environment.SetEnvironmentVariable(Body.PictureVariable, picture.Value);
			CameraController.Initialize();
			Body = new Body("Test body", Guid.NewGuid().ToString("N"), builtInFlash);
			Body.Plug();
			Info = (CameraInfo)new CameraController().CameraList.Single(c => c.InternalName == Body.BodyId);
			Camera = CameraController.GetCamera(Info);
			if(init)
				Camera.Init(Info);
		}

		public Body Body { get; private set; }

		public CameraInfo Info { get; private set; }

		public Mars.quariVia.SLR.Camera Camera { get; private set; }

		public object Setting(string name)
		{
			return Body.GetSetting(name).Value;
		}

		public void Dispose()
		{
			Camera.Dispose();
			Body.Unplug();
		}

		private static string MakePicture()
		{
			var path = Path.Combine(Path.GetTempPath(), "camera-tests-picture.png");
			using(var bitmap = new Bitmap(1280, 960))
			{
				using(var graphics = Graphics.FromImage(bitmap))
				using(var warm = new SolidBrush(Warm))
				using(var cool = new SolidBrush(Cool))
				{
					graphics.FillRectangle(warm, 0, 0, 640, 960);
					graphics.FillRectangle(cool, 640, 0, 640, 960);
				}
				bitmap.Save(path, ImageFormat.Png);
			}
			return path;
		}
	}
}
