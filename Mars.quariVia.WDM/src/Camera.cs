/*
 * Wraps a DirectShow video capture device as an ICamera. Init binds a device by its moniker string
 * and applies any desired frame size and bit depth. Start hooks the device events and forwards
 * them as this class's NewFrame, PlayingStarted and PlayingFinished events. A timer checks the
 * device at intervals and reports a lost device as PlayingFinished with an exception. State
 * changes are serialized on syncRoot, and Init must come before Start.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using AForge.Video;
using AForge.Video.DirectShow;
using Mars.Common;
using Mars.Common.Exeptions;
using Mars.Common.Interfaces;
using Mars.quariVia.WDM.Exceptions;
using Timer = System.Timers.Timer;

namespace Mars.quariVia.WDM
{
	public class Camera : ICamera<CameraInfo, ImageInfo>
    {
	    private volatile bool disposed;

		/// <summary>
		/// Guards camera and the start/stop sequence; Close calls Stop while holding it, which
		/// works because C# locks are re-entrant.
		/// </summary>
		private readonly object syncRoot = new object();
		private CameraInfo cameraInfo;
		private VideoCaptureDevice camera;
		private readonly Timer timer;

		[CanBeNull]
		public string DisplayName
		{
			get { return cameraInfo == null ? null : cameraInfo.DisplayName; }
		}

		public Size LastFrameSize { get; private set; }
		public int LastBpp { get; private set; }
		public Size DesiredFrameSize { get; set; }
		public int DesiredBpp { get; set; }

		public double CameraCheckInterval
		{
			get { return timer.Interval; }
			set { timer.Interval = value; }
		}

        public Camera()
        {
            // Default watchdog period is 2000 ms; CameraCheckInterval changes it.
            timer = new Timer(2000d);
            timer.Elapsed += VerifyCameraIsAlive;
        }

        private void VerifyCameraIsAlive(object sender, System.Timers.ElapsedEventArgs e)
        {
	        lock (syncRoot)
	        {
	            var receivedFrames = camera.FramesReceived;
		        bool hasReceivedFrames = receivedFrames > 0;
		        // Reports a disconnect only when no frames were counted and the filter can no
		        // longer be created from the moniker, so a device that still delivers frames is
		        // never probed.
		        if (!hasReceivedFrames && !IsCameraAlive)
		        {
		            var args = new VideoSourceErrorEventArgs("Camera device is disconnected");
		            CameraVideoSourceError(this, args);
		        }
	        }
        }

        /// <summary>
        /// Probes the device by creating a fresh filter from its moniker; an IOException means the
        /// device cannot be reached. The finally block releases the COM object on success too.
        /// </summary>
        protected bool IsCameraAlive
        {
            get
            {
                object filter = null;
                try
                {
                    filter = FilterInfo.CreateFilter(camera.Source);
                }
                catch (System.IO.IOException)
                {
                    return false;
                }
                finally
                {
                    if (filter != null)
                        Marshal.ReleaseComObject(filter);
                }
                return true;
            }
        }

		public bool IsRunning
		{
			get
			{
				bool isRunning;
				lock (syncRoot)
				{
					isRunning = camera != null && camera.IsRunning;
				}
				return isRunning;
			}
		}

		public bool Paused { get; set; }

		public event NewFrameEventHandler<CameraInfo, ImageInfo> NewFrame;
		public event PlayingStartedEventHandler<CameraInfo, ImageInfo> PlayingStarted;
		public event PlayingFinishedEventHandler<CameraInfo, ImageInfo> PlayingFinished;

		public void Init([NotNull] CameraInfo info)
		{
			// Init throws if the device is running; call Stop first.
			if (info == null) throw new ArgumentNullException("info");
			if (string.IsNullOrEmpty(info.MonikerString))
				throw new ArgumentException("Moniker string is null or empty", "info");

			if (IsRunning) throw new MarsCameraInRunningStateException();

			// Releases any previously bound device before the new one replaces it.
			Close();

			cameraInfo = info;
			camera = new VideoCaptureDevice(new FilterInfo(cameraInfo.MonikerString));
            // An empty size or a bpp of zero or less leaves the device's own default.
            if(!DesiredFrameSize.IsEmpty )
                camera.DesiredFrameSize = DesiredFrameSize;
            if(DesiredBpp > 0)
                camera.DesiredBpp = DesiredBpp;
		}

	    /// <summary>
	    /// Turns a device error into PlayingFinished with a MarsWdmException. A normal finish
	    /// passes null instead, so subscribers can tell the two apart.
	    /// </summary>
	    private void CameraVideoSourceError(object sender, VideoSourceErrorEventArgs eventargs)
	    {
	        var handler = PlayingFinished;
	        if (handler != null)
	            handler(this, new MarsWdmException(eventargs.Description));
        }

        private void CameraPlayingFinished(object sender, ReasonToFinishPlaying reason)
		{
			var handler = PlayingFinished;
            if (handler != null)
                handler(this, null);
		}

		private void CameraPlayingStarted(object sender, PlayingStartedEventArgs eventArgs)
		{
			LastFrameSize = eventArgs.FrameSize;
			LastBpp = eventArgs.BitsPerPixel;
			var handler = PlayingStarted;
			if (handler != null)
				handler(this);
		}

		private void CameraOnNewFrame(object sender, NewFrameEventArgs eventArgs)
		{
			var handler = NewFrame;
			// While Paused, capture continues but frames are dropped here.
			if (handler != null && !Paused)
				handler(this, eventArgs.Frame, new ImageInfo());
		}

		public void Start()
		{
			lock (syncRoot)
			{
				// Detaching before attaching keeps exactly one subscription per handler if Start
				// is called repeatedly.
				camera.NewFrame -= CameraOnNewFrame;
				camera.PlayingStarted -= CameraPlayingStarted;
				camera.PlayingFinished -= CameraPlayingFinished;

				camera.VideoSourceError -= CameraVideoSourceError;

                camera.NewFrame += CameraOnNewFrame;
				camera.PlayingStarted += CameraPlayingStarted;
				camera.PlayingFinished += CameraPlayingFinished;

				camera.VideoSourceError += CameraVideoSourceError;

				camera.Start();
				timer.Start();
			}
		}

		public void Stop()
		{
			lock (syncRoot)
			{
			    // Stopping the timer first keeps the watchdog from probing a device that is
			    // shutting down.
			    timer.Stop();
				if (camera == null) return;

				// Unsubscribing before SignalToStop means the device's own PlayingFinished is not
				// forwarded for a requested stop.
				camera.NewFrame -= CameraOnNewFrame;

				camera.PlayingStarted -= CameraPlayingStarted;
				camera.PlayingFinished -= CameraPlayingFinished;

                camera.VideoSourceError -= CameraVideoSourceError;

				camera.SignalToStop();
				// Blocks under the lock until the capture thread ends.
				camera.WaitForStop();
			}
		}

		public void DisplayPropertyPage(IntPtr parentWindow)
		{
			camera.DisplayPropertyPage(parentWindow);
		}

		public void DisplayPinPropertyPage(IntPtr parent)
		{
			camera.DisplayPinPropertyPage(parent);
		}

		private void Close()
		{
			lock (syncRoot)
			{
				if (camera == null) return;

				Stop();

				camera.Stop();
				// Clearing the field makes IsRunning false and turns later Stop and Close calls
				// into no-ops.
				camera = null;
			}
		}

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer path skips Close, and the disposed flag makes repeated calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    Close();
                }

                disposed = true;
            }
        }

        ~Camera()
        {
            Dispose(false);
        }
    }
}
