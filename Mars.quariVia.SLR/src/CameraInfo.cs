using CameraBody;
using Mars.Common.Interfaces;

namespace Mars.quariVia.SLR
{
	/// <summary>One body on the cable: its product name to show, its body ID to tell two alike apart.</summary>
	public class CameraInfo : ICameraInfo
	{
		internal CameraInfo(Body body)
		{
			Body = body;
			DisplayName = body.ProductName;
			InternalName = body.BodyId;
		}

		public string DisplayName { get; private set; }

		public string InternalName { get; private set; }

		internal Body Body { get; private set; }

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
