using System.Collections.Generic;

namespace Mars.Common.Interfaces
{
	public interface ICameraController<T>
	{
		List<T> CameraList { get; }
	}
}
