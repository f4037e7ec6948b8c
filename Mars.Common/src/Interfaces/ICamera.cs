using System;
using System.Drawing;

namespace Mars.Common.Interfaces
{
	public delegate void NewFrameEventHandler<TCameraInfo, TImageInfo>(ICamera<TCameraInfo, TImageInfo> sender, Bitmap frame, TImageInfo imageInfo);

	public delegate void PlayingStartedEventHandler<TCameraInfo, TImageInfo>(ICamera<TCameraInfo, TImageInfo> sender);

	public delegate void PlayingFinishedEventHandler<TCameraInfo, TImageInfo>(ICamera<TCameraInfo, TImageInfo> sender, Exception error);

	/// <summary>
	/// A source of live frames: a camera that is initialised for one device, then started and
	/// stopped; NewFrame is not raised while Paused.
	/// </summary>
	public interface ICamera<TCameraInfo, TImageInfo> : IDisposable
	{
		bool IsRunning { get; }

		bool Paused { get; set; }

		event NewFrameEventHandler<TCameraInfo, TImageInfo> NewFrame;

		event PlayingStartedEventHandler<TCameraInfo, TImageInfo> PlayingStarted;

		event PlayingFinishedEventHandler<TCameraInfo, TImageInfo> PlayingFinished;

		void Init(TCameraInfo info);

		void Start();

		void Stop();
	}
}
