using System;

namespace Mars.quariVia.Core.Processors
{
	/// <summary>
	/// The kinds of image a processor works on: the live preview, the live full frame, and the
	/// full captured shot.
	/// </summary>
	[Flags]
	public enum ProcessorMode
	{
		None = 0,
		Preview = 1,
		Frame = 2,
		Full = 4
	}
}
