using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CameraBody;
using Mars.Common.Interfaces;

namespace Mars.quariVia.SLR
{
	/// <summary>
	/// Lists the bodies on the cable and opens cameras on them. Initialize, called on the window
	/// thread, makes the cameras raise the body's own events on that thread; Terminate closes the
	/// cameras still open.
	/// </summary>
	public class CameraController : ICameraController<ICameraInfo>
	{
		private static readonly List<Camera> cameras = new List<Camera>();

		internal static SynchronizationContext Context { get; private set; }

		internal static int ContextThread { get; private set; }

		/// <summary>A fresh list on each read.</summary>
		public List<ICameraInfo> CameraList
		{
			get { return Body.Connected.Select(body => (ICameraInfo)new CameraInfo(body)).ToList(); }
		}

		public static Camera GetCamera(CameraInfo cameraInfo)
		{
			var camera = new Camera(cameraInfo);
			lock(cameras)
				cameras.Add(camera);
			camera.Disposed += (sender, e) =>
			{
				lock(cameras)
					cameras.Remove((Camera)sender);
			};
			return camera;
		}

		public static void Initialize()
		{
			Context = SynchronizationContext.Current;
			ContextThread = Thread.CurrentThread.ManagedThreadId;
		}

		public static void Terminate()
		{
			Camera[] open;
			lock(cameras)
				open = cameras.ToArray();
			foreach(var camera in open)
				camera.Dispose();
			Context = null;
		}
	}
}
