/*
 * Singleton voice-command listener that builds a speech recognition grammar from settings and
 * turns recognized phrases into three events. The grammar is an optional control-switch word
 * followed by one phrase from one of three command choice lists. Each choice list is tagged with
 * its command's Name as the semantic value. On recognition that value is matched against the
 * handler keys, and the matching event is raised with the command's Title while recognition is
 * switched off. The public setters change the switch word or a command's phrase list and rebuild
 * the grammar, and they return early when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Speech.Recognition;
using Mars.Common.Logging;
using Mars.Common.Tools;

namespace Mars.quariVia.Voice
{
	public class QuariViaCommandListener : CommandListener
	{
		private static QuariViaCommandListener instance;

		/// <summary>
		/// Entry 0, "None", means no prefix word. Settings pick an entry by index, so reordering
		/// the array changes what stored values mean.
		/// </summary>
		public static readonly string[] ControlSwitches = new[] { "None", "Camera", "Select", "Function" };

		private string controlSwitch = ControlSwitches[0];
		/// <summary>
		/// Keyed by the shared CommandInfo objects; NotifyCommand finds a handler by comparing
		/// their Name with the recognized semantic value.
		/// </summary>
		private readonly Dictionary<CommandInfo, Action> commandHandlers = new Dictionary<CommandInfo, Action>();

		public static QuariViaCommandListener Instance
		{
			get { return instance ?? (instance = new QuariViaCommandListener()); }
			internal set { instance = value; }
		}

		public static bool SpeechRecognitionAvailable { get { return Instance != null && Instance.Supported; } }

		public event EventHandler<EventArgs<string>> CaptureToTwain;
		public event EventHandler<EventArgs<string>> CaptureToFile;
		public event EventHandler<EventArgs<string>> UpdateAeAf;

		/// <summary>
		/// Order matters: Configure loads the switch and choice lists that SetGrammar reads, and
		/// Running is taken from settings last.
		/// </summary>
		private QuariViaCommandListener()
		{
			Configure();
			SetGrammar();
			InitCommandHandlers();
			Running = Settings.Default.VoiceControlEnabled;
		}

		private void Configure()
		{
			controlSwitch = ControlSwitches[Settings.Default.ControlSwitch];
			// Each setting value indexes a preset list, and its Choices are written onto the
			// shared static CommandInfo object, so everything reading that object sees the change.
			CommandInfo.CaptureToTwain.Choices = CommandInfo.CaptureToTwainChoices[Settings.Default.CaptureToTwain].Choices;
			CommandInfo.CaptureToFile.Choices = CommandInfo.CaptureToFileChoices[Settings.Default.CaptureToFile].Choices;
			CommandInfo.UpdateAeAf.Choices = CommandInfo.UpdateAeAfChoices[Settings.Default.UpdateAeAf].Choices;
		}

		protected override void OnStarted()
		{
			LogConfig();
		}

		private void LogConfig()
		{
			var message = new System.Text.StringBuilder();
			message.AppendLine("Voice commands configuration:")
				.Append("\t").AppendLine(GetControlSwitchLog())
				.Append("\t").AppendLine(GetCaptureToTwainLog())
				.Append("\t").AppendLine(GetCaptureToFileLog())
				.Append("\t").Append(GetUpdateAeAfLog());

			Log.InfoFormat(message.ToString());
		}

		private string GetControlSwitchLog()
		{
			return string.Format("Control switch: {0}", controlSwitch);
		}

		private static string GetCaptureToTwainLog()
		{
			return string.Format("Capture to TWAIN: {0}", string.Join(",", CommandInfo.CaptureToTwain.Choices));
		}

		private static string GetCaptureToFileLog()
		{
			return string.Format("Capture to file: {0}", string.Join(",", CommandInfo.CaptureToFile.Choices));
		}

		private static string GetUpdateAeAfLog()
		{
			return string.Format("Update AE/AF: {0}", string.Join(",", CommandInfo.UpdateAeAf.Choices));
		}

		private static void LogControlChange(string text)
		{
			Log.InfoFormat("Voice control changed: {0}", text);
		}

		private void InitCommandHandlers()
		{
			commandHandlers[CommandInfo.CaptureToTwain] = () => CaptureToTwain.RaiseSafe(this, new EventArgs<string> { Data = CommandInfo.CaptureToTwain.Title });
			commandHandlers[CommandInfo.CaptureToFile] = () => CaptureToFile.RaiseSafe(this, new EventArgs<string> { Data = CommandInfo.CaptureToFile.Title });
			commandHandlers[CommandInfo.UpdateAeAf] = () => UpdateAeAf.RaiseSafe(this, new EventArgs<string> { Data = CommandInfo.UpdateAeAf.Title });
		}

		private void SetGrammar()
		{
			SetGrammar(CreateGrammar());
		}

		private Grammar CreateGrammar()
		{
			GrammarBuilder captureToTwain = GetCommandGrammar(CommandInfo.CaptureToTwain);
			GrammarBuilder captureToFile = GetCommandGrammar(CommandInfo.CaptureToFile);
			GrammarBuilder updateAeAf = GetCommandGrammar(CommandInfo.UpdateAeAf);

			GrammarBuilder rootGrammar = GetRootGrammar();
			rootGrammar.Append(new Choices(captureToTwain, captureToFile, updateAeAf));

			return new Grammar(rootGrammar);
		}

		private GrammarBuilder GetRootGrammar()
		{
			var rootGrammar = new GrammarBuilder {Culture = Culture};

			// With "Camera" selected, a phrase must start with the word "Camera" followed by a
			// command phrase; with "None" the command phrase alone matches.
			bool hasControlSwitch = controlSwitch != ControlSwitches[0];
			if (hasControlSwitch)
				rootGrammar.Append(controlSwitch);

			return rootGrammar;
		}

		private static GrammarBuilder GetCommandGrammar(CommandInfo commandInfo)
		{
			var gb = new GrammarBuilder {Culture = Culture};
			gb.Append(new Choices(commandInfo.Choices));
			// Tags every phrase of this command with its Name, so OnSpeechRecognized picks the
			// handler no matter which alternative was spoken.
			gb.Append(new SemanticResultValue(commandInfo.Name));
			return gb;
		}

		protected override void OnSpeechRecognized(RecognitionResult result)
		{
			Log.InfoFormat("Voice command recognised: {0} -> {1}", result.Text, result.Semantics.Value);
			// Recognition is switched off while the handler runs, so no further command is
			// recognized during it. The earlier Enabled value is restored in finally even if the
			// handler throws.
			bool speechRecognitionEnabled = Enabled;
			Enabled = false;
			try
			{
				NotifyCommand((string)result.Semantics.Value);
			}
			finally
			{
				Enabled = speechRecognitionEnabled;
			}
		}

		private void NotifyCommand(string command)
		{
			// A semantic value that matches no key is only logged as a warning, and no event is
			// raised.
			CommandInfo commandInfo = commandHandlers.Keys.FirstOrDefault(ci => ci.Name == command);
			if (commandInfo == null)
			{
				Log.Warn(string.Format("Recognized, but unknown command: {0}", command));
				return;
			}
			Log.InfoFormat("Command recognized: {0}", command);
			Action handler = commandHandlers[commandInfo];
			handler();
		}

		#region Voice control management

		public void SetControlSwitch(string value)
		{
			// An unknown value throws; an equal value returns before the grammar is rebuilt.
			if (!ControlSwitches.Contains(value))
				throw new ArgumentException("Unknown control switch value", "value");
			if (controlSwitch == value)
				return;
			controlSwitch = value;
			SetGrammar();
			LogControlChange(GetControlSwitchLog());
		}

		public void SetCaptureToTwainChoices(string name)
		{
			// First throws InvalidOperationException when no preset has this name.
			string[] choices = CommandInfo.CaptureToTwainChoices.First(c => c.Name == name).Choices;
			// Compares array references: each preset keeps its own array, so choosing the current
			// preset again returns without rebuilding the grammar.
			if (CommandInfo.CaptureToTwain.Choices == choices)
				return;
			CommandInfo.CaptureToTwain.Choices = choices;
			SetGrammar();
			LogControlChange(GetCaptureToTwainLog());
		}

		public void SetCaptureToFileChoices(string name)
		{
			string[] choices = CommandInfo.CaptureToFileChoices.First(c => c.Name == name).Choices;
			if (CommandInfo.CaptureToFile.Choices == choices)
				return;
			CommandInfo.CaptureToFile.Choices = choices;
			SetGrammar();
			LogControlChange(GetCaptureToFileLog());
		}

		public void SetUpdateAeAfChoices(string name)
		{
			string[] choices = CommandInfo.UpdateAeAfChoices.First(c => c.Name == name).Choices;
			if (CommandInfo.UpdateAeAf.Choices == choices)
				return;
			CommandInfo.UpdateAeAf.Choices = choices;
			SetGrammar();
			LogControlChange(GetUpdateAeAfLog());
		}

		#endregion
	}
}
