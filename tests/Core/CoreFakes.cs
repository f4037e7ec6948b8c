using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Mars.Common.Controls;
using Mars.quariVia;
using Mars.Common.Interfaces;
using Mars.quariVia.Core.Interfaces;
using Mars.quariVia.Core.Processors;

namespace Mars.Tests.Core
{
	/// <summary>A camera whose frames the test hands in.</summary>
	internal sealed class FakeCamera : ICamera<object, object>
	{
		public bool IsRunning { get { return true; } }
		public bool Paused { get; set; }
		public event NewFrameEventHandler<object, object> NewFrame;
		public event PlayingStartedEventHandler<object, object> PlayingStarted;
		public event PlayingFinishedEventHandler<object, object> PlayingFinished;
		public void Init(object info) { }
		public void Start() { }
		public void Stop() { }
		public void Dispose() { }

		/// <summary>Sends the frame through the worker and returns a copy of the preview it hands on.</summary>
		public Bitmap Show(Worker<object, object> worker, Bitmap frame)
		{
			Bitmap result = null;
			NewResultEventHandler<object> handler = (preview, info) => result = new Bitmap(preview);
			worker.NewResult += handler;
			worker.SetCamera(this);
			NewFrame(this, frame, null);
			worker.NewResult -= handler;
			return result;
		}
	}

	/// <summary>A main window that only records what the chain tells it.</summary>
	internal sealed class FakeForm : Form, IMainForm
	{
		public event Action<Bitmap> LiveViewUpdated = delegate { };
		public bool IsCameraConnected => false;
		public bool IsCaptureToTwainEnabled => false;
		public bool IsCaptureToFileEnabled => false;
		public bool IsUpdateAeAfEnabled => false;
		public Size LastPreviewFrameSize => Size.Empty;
		public Size LiveViewSize => Size.Empty;
		public IMainFormSettings Settings => null;
		public ToolStripItem GridMenuItem => null;
		public ToolStripItem CrossHairMenuItem => null;
		public void SetStatusText(string text) { }
		public bool CheckPassword() => true;
		public bool CaptureImage(ApplicationMode mode) => true;
		public void UpdateAeAf() { }
		public void SetOverlay(DrawOverlay overlay) { }
	}

	/// <summary>Tests that change the Core settings put the defaults back afterwards.</summary>
	public abstract class CoreSettingsTest : SettingsTest
	{
		protected static readonly Mars.quariVia.Core.Properties.Settings Settings = Mars.quariVia.Core.Properties.Settings.Default;

		protected CoreSettingsTest()
			: base(Settings)
		{
		}

		/// <summary>The picture saved as a new PNG file.</summary>
		internal static string Shot(Bitmap image)
		{
			var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
			image.Save(file, ImageFormat.Png);
			return file;
		}
	}
}
