namespace Mars.quariVia.Core.Processors
{
	/// <summary>Clockwise turns of the live view.</summary>
	public enum Rotation
	{
		None,
		Rotate90,
		Rotate180,
		Rotate270
	}
}
