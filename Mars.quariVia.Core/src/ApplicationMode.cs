namespace Mars.quariVia
{
	/// <summary>What the main window is doing, and where a shot goes.</summary>
	public enum ApplicationMode
	{
		Standard,
		TwainCapture,
		Twain,
		File,
		Closing
	}
}
