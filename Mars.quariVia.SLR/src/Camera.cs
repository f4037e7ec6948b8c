using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using CameraBody;
using Mars.Common.Interfaces;
using Mars.Common.Logging;
using Mars.Common.Tools;
using Mars.quariVia.SLR.Exceptions;

namespace Mars.quariVia.SLR
{
	/// <summary>
	/// A camera body opened for live view and capture. Its properties exist from the start; Init
	/// reads their values, raising Changed for each, and from then on the body's events arrive:
	/// on the thread that called CameraController.Initialize, except NewFrame, which comes on the
	/// body's live view thread. A failed request throws MarsSlrException.
	/// </summary>
	public class Camera : ICamera<CameraInfo, ImageInfo>
	{
		private readonly object syncRoot = new object();
		private readonly Body body;
		private readonly Dictionary<CameraPropertyName, CameraProperty> properties = new Dictionary<CameraPropertyName, CameraProperty>();
		private volatile bool running;
		private volatile bool disposed;
		private bool initialized;
		private bool captureRequested;
		private string deliveredFile;
		private bool frameFailed;

		internal Camera(CameraInfo info)
		{
			if(info == null)
				throw new ArgumentNullException("info");
			body = info.Body;
			if(!body.IsConnected)
				throw new MarsSlrException(SlrError.DeviceNotFound, info.DisplayName + " is not on the cable.");
			foreach(CameraPropertyName name in Enum.GetValues(typeof(CameraPropertyName)))
			{
				var setting = body.GetSetting(name.ToString());
				if(setting != null)
					properties.Add(name, new CameraProperty(this, name, setting));
			}
		}

		public bool IsRunning
		{
			get { return running && !disposed; }
		}

		public bool IsDisposed
		{
			get { return disposed; }
		}

		/// <summary>While true, live view frames are dropped.</summary>
		public bool Paused { get; set; }

		/// <summary>A property by name; null when the body has not got it.</summary>
		public CameraProperty this[CameraPropertyName name]
		{
			get
			{
				CameraProperty property;
				properties.TryGetValue(name, out property);
				return property;
			}
		}

		public AfMode AfMode
		{
			get
			{
				var property = this[CameraPropertyName.AfMode];
				return property != null && property.Value != null ? (AfMode)property.Value : default(AfMode);
			}
		}

		/// <summary>True in the AE modes in which the body gives live view: Program, Tv, Av, Manual and Bulb.</summary>
		public bool IsAeModeWithLiveView
		{
			get
			{
				var property = this[CameraPropertyName.AeMode];
				if(property == null || property.Value == null)
					return false;
				return (AeMode)property.Value != AeMode.Auto;
			}
		}

		/// <summary>The body's battery level in percent; uint.MaxValue on mains power.</summary>
		public uint BatteryLevel
		{
			get { return body.OnMains ? uint.MaxValue : (uint)body.BatteryLevel; }
		}

		public Zoom Zoom
		{
			get { return body.Zoomed ? Zoom.FocusedToArea : Zoom.Off; }
			set { body.Zoomed = value == Zoom.FocusedToArea; }
		}

		/// <summary>The part of the live view that Zoom.FocusedToArea magnifies, in live view pixels.</summary>
		public Rectangle ZoomArea
		{
			get { return body.ZoomArea; }
		}

		public DepthOfFieldPreview DepthOfFieldPreview
		{
			get { return body.DepthOfFieldPreview ? DepthOfFieldPreview.On : DepthOfFieldPreview.Off; }
			set { body.DepthOfFieldPreview = value == DepthOfFieldPreview.On; }
		}

		/// <summary>Whether the body's own LCD and controls work while the program runs it.</summary>
		public bool CameraBodyControlLCD
		{
			get { return body.BodyLcd; }
			set { body.BodyLcd = value; }
		}

		public event EventHandler Disposed;

		public event StateChangedEventHandler StateChanged;

		public event NewFrameEventHandler<CameraInfo, ImageInfo> NewFrame;

		public event PlayingStartedEventHandler<CameraInfo, ImageInfo> PlayingStarted;

		public event PlayingFinishedEventHandler<CameraInfo, ImageInfo> PlayingFinished;

		public event EventHandler BatteryLevelChanged;

		public event CameraErrorMessage ErrorMessage;

		public event CaptureCompletedEventHandler CaptureCompleted;

		public bool TryGetProperty(CameraPropertyName name, out CameraProperty property)
		{
			return properties.TryGetValue(name, out property);
		}

		public void Init(CameraInfo info)
		{
			if(disposed)
				throw new ObjectDisposedException("Camera");
			if(info == null || info.Body != body)
				throw new ArgumentException("The camera was opened for another body.", "info");
			lock(syncRoot)
			{
				if(!body.IsConnected)
					throw new MarsSlrException(SlrError.DeviceNotFound, info.DisplayName + " is not on the cable.");
				if(!initialized)
				{
					body.SettingChanged += BodyOnSettingChanged;
					body.AllowedChanged += BodyOnAllowedChanged;
					body.WritableChanged += BodyOnWritableChanged;
					body.Frame += BodyOnFrame;
					body.PictureTaken += BodyOnPictureTaken;
					body.PowerChanged += BodyOnPowerChanged;
					body.Removed += BodyOnRemoved;
					body.ShutDown += BodyOnShutDown;
					initialized = true;
				}
			}
			// A Changed handler may dispose the camera, as the main window does on manual focus.
			foreach(var property in properties.Values)
			{
				if(disposed)
					return;
				property.Load();
			}
		}

		public void Start()
		{
			Call(body.StartLiveView, SlrError.DeviceBusy);
			frameFailed = false;
			running = true;
			var handler = PlayingStarted;
			if(handler != null)
				handler(this);
		}

		public void Stop()
		{
			if(!running)
				return;
			running = false;
			body.StopLiveView();
			var handler = PlayingFinished;
			if(handler != null)
				handler(this, null);
		}

		/// <summary>Runs the body's autofocus and metering again.</summary>
		public void UpdateAeAf()
		{
			Call(body.AutoFocus, SlrError.AutoFocusFailed);
		}

		/// <summary>Takes the colour at a live view point as the custom white balance.</summary>
		public void ClickWB(Point point)
		{
			Call(() => body.ClickWhiteBalance(point), SlrError.DeviceBusy);
		}

		public void DoDriveLens(DriveLens driveLens)
		{
			Call(() => body.DriveLens((int)driveLens), SlrError.DeviceBusy);
		}

		public void MoveZoomArea(Point location)
		{
			body.MoveZoomArea(location);
		}

		public void PopUpBuiltInFlash()
		{
			Call(body.PopUpFlash, SlrError.FailurePopUpFlash);
		}

		/// <summary>Asks the body for a picture; CaptureCompleted brings its file.</summary>
		public void BeginCapture()
		{
			lock(syncRoot)
				captureRequested = true;
			try
			{
				Call(body.TakePicture, SlrError.DeviceBusy);
			}
			catch
			{
				lock(syncRoot)
					captureRequested = false;
				throw;
			}
		}

		/// <summary>Ends the capture whose CaptureCompleted was raised last and deletes its file.</summary>
		public void EndCapture()
		{
			string file;
			lock(syncRoot)
			{
				file = deliveredFile;
				deliveredFile = null;
			}
			DeleteFile(file);
		}

		public void Dispose()
		{
			if(disposed)
				return;
			Stop();
			disposed = true;
			body.SettingChanged -= BodyOnSettingChanged;
			body.AllowedChanged -= BodyOnAllowedChanged;
			body.WritableChanged -= BodyOnWritableChanged;
			body.Frame -= BodyOnFrame;
			body.PictureTaken -= BodyOnPictureTaken;
			body.PowerChanged -= BodyOnPowerChanged;
			body.Removed -= BodyOnRemoved;
			body.ShutDown -= BodyOnShutDown;
			EndCapture();
			Disposed.RaiseSafe(this, EventArgs.Empty);
		}

		internal void Write(string settingName, object value)
		{
			Call(() => body.Set(settingName, value), SlrError.DeviceBusy);
		}

		/// <summary>Runs action on the thread of CameraController.Initialize: at once when on it, else posted.</summary>
		internal void Post(Action action)
		{
			var context = CameraController.Context;
			if(context == null || Thread.CurrentThread.ManagedThreadId == CameraController.ContextThread)
			{
				if(!disposed)
					action();
			}
			else
				context.Post(state =>
				{
					if(!disposed)
						action();
				}, null);
		}

		private void Call(Action action, SlrError otherwise)
		{
			if(disposed)
				throw new MarsSlrException(SlrError.DeviceNotFound, "The camera is closed.");
			try
			{
				action();
			}
			catch(NotSupportedException e)
			{
				throw new MarsSlrException(SlrError.NotSupported, e.Message, e);
			}
			catch(ArgumentException e)
			{
				throw new MarsSlrException(SlrError.InvalidParameter, e.Message, e);
			}
			catch(InvalidOperationException e)
			{
				throw new MarsSlrException(body.IsConnected ? otherwise : SlrError.DeviceNotFound, e.Message, e);
			}
		}

		private CameraProperty Find(string settingName)
		{
			CameraPropertyName name;
			return Enum.TryParse(settingName, out name) ? this[name] : null;
		}

		private void BodyOnSettingChanged(object sender, SettingEventArgs e)
		{
			var property = Find(e.Name);
			if(property != null)
				property.Refresh();
		}

		private void BodyOnAllowedChanged(object sender, SettingEventArgs e)
		{
			var property = Find(e.Name);
			if(property != null)
				property.RaiseDescChanged();
		}

		private void BodyOnWritableChanged(object sender, SettingEventArgs e)
		{
			var property = Find(e.Name);
			if(property != null)
				property.RaiseIsEnabledChanged();
		}

		/// <summary>
		/// Hands the frame on unless paused. A failure is logged and told once through ErrorMessage
		/// until a frame goes through again.
		/// </summary>
		private void BodyOnFrame(object sender, FrameEventArgs e)
		{
			using(var frame = e.Frame)
			{
				var handler = NewFrame;
				if(!IsRunning || Paused || handler == null)
					return;
				try
				{
					handler(this, frame, new ImageInfo { LiveViewSize = frame.Size });
					frameFailed = false;
				}
				catch(Exception error)
				{
					Log.Error("Live view frame: " + error);
					if(frameFailed)
						return;
					frameFailed = true;
					Post(() => RaiseErrorMessage(error.Message));
				}
			}
		}

		private void BodyOnPictureTaken(object sender, PictureEventArgs e)
		{
			bool fromCamera;
			lock(syncRoot)
			{
				fromCamera = !captureRequested;
				captureRequested = false;
			}
			string file = Path.Combine(Path.GetTempPath(), "slr_" + Guid.NewGuid().ToString("N") + ".jpg");
			Exception error = null;
			try
			{
				File.WriteAllBytes(file, e.Jpeg);
			}
			catch(Exception writeError)
			{
				error = writeError;
				file = null;
			}
			Post(() =>
			{
				lock(syncRoot)
					deliveredFile = file;
				var handler = CaptureCompleted;
				if(handler != null)
					handler(file, error, fromCamera);
			});
		}

		private void BodyOnPowerChanged(object sender, EventArgs e)
		{
			Post(() => BatteryLevelChanged.RaiseSafe(this, EventArgs.Empty));
		}

		private void BodyOnRemoved(object sender, EventArgs e)
		{
			running = false;
			Post(() => RaiseStateChanged(StateEvent.DeviceRemovedEx));
		}

		private void BodyOnShutDown(object sender, EventArgs e)
		{
			running = false;
			Post(() => RaiseStateChanged(StateEvent.CameraHasShutDown));
		}

		private void RaiseStateChanged(StateEvent stateEvent)
		{
			var handler = StateChanged;
			if(handler != null)
				handler(stateEvent, 0);
		}

		private void RaiseErrorMessage(string message)
		{
			var handler = ErrorMessage;
			if(handler != null)
				handler(message);
		}

		private static void DeleteFile(string file)
		{
			if(file == null)
				return;
			try
			{
				File.Delete(file);
			}
			catch(IOException e)
			{
				Log.Warn("Cannot delete " + file + ": " + e.Message);
			}
		}
	}
}
