using System;

namespace Mars.quariVia.SLR
{
	public delegate void StateChangedEventHandler(StateEvent stateEvent, uint parameter);

	/// <summary>fileName is null when error is set; capturedFromCamera is true for a shot taken with the body's own button.</summary>
	public delegate void CaptureCompletedEventHandler(string fileName, Exception error, bool capturedFromCamera);

	public delegate void CameraErrorMessage(string message);
}
