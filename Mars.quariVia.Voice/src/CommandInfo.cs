namespace Mars.quariVia.Voice
{
	/// <summary>
	/// A voice command: its Name is the semantic value the grammar gives, its Title is shown, and
	/// its Choices are the phrases of the preset chosen.
	/// </summary>
	public class CommandInfo
	{
		public static readonly CommandChoices[] CaptureToTwainChoices = new[]
		{
			new CommandChoices("Send / Transfer", "Send", "Transfer"),
			new CommandChoices("Capture to TWAIN", "Capture to TWAIN"),
			new CommandChoices("Acquire / Scan", "Acquire", "Scan")
		};

		public static readonly CommandChoices[] CaptureToFileChoices = new[]
		{
			new CommandChoices("Shoot / Take picture", "Shoot", "Take picture"),
			new CommandChoices("Capture to file", "Capture to file"),
			new CommandChoices("Save / Save photo", "Save", "Save photo")
		};

		public static readonly CommandChoices[] UpdateAeAfChoices = new[]
		{
			new CommandChoices("Focus / Refocus", "Focus", "Refocus"),
			new CommandChoices("Update AE AF", "Update AE AF"),
			new CommandChoices("Measure / Auto focus", "Measure", "Auto focus")
		};

		public static readonly CommandInfo CaptureToTwain = new CommandInfo("CaptureToTwain", "Capture to TWAIN", CaptureToTwainChoices[0].Choices);
		public static readonly CommandInfo CaptureToFile = new CommandInfo("CaptureToFile", "Capture to file", CaptureToFileChoices[0].Choices);
		public static readonly CommandInfo UpdateAeAf = new CommandInfo("UpdateAeAf", "Update AE/AF", UpdateAeAfChoices[0].Choices);

		private CommandInfo(string name, string title, string[] choices)
		{
			Name = name;
			Title = title;
			Choices = choices;
		}

		public string Name { get; private set; }

		public string Title { get; private set; }

		public string[] Choices { get; set; }
	}

	/// <summary>
	/// A named preset of phrases for a command.
	/// </summary>
	public class CommandChoices
	{
		public CommandChoices(string name, params string[] choices)
		{
			Name = name;
			Choices = choices;
		}

		public string Name { get; private set; }

		public string[] Choices { get; private set; }
	}
}
