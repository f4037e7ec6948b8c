using System;
using System.Globalization;
using System.Speech.Recognition;
using Mars.Common.Logging;

namespace Mars.quariVia.Voice
{
	/// <summary>
	/// Hears commands from the default input through a speech recognizer with one grammar loaded.
	/// </summary>
	public abstract class CommandListener
	{
		private static readonly CultureInfo culture = new CultureInfo("en-US");

		private readonly SpeechRecognitionEngine engine;
		private bool running;

		protected CommandListener()
		{
			Enabled = true;
			try
			{
				engine = new SpeechRecognitionEngine(Culture);
				engine.SetInputToDefaultAudioDevice();
				engine.SpeechRecognized += (sender, e) =>
				{
					if(Enabled)
						OnSpeechRecognized(e.Result);
				};
				Supported = true;
			}
			catch(Exception e)
			{
				Log.Error("Speech recognition is not available: " + e);
			}
		}

		/// <summary>
		/// The language that the grammars are built in.
		/// </summary>
		protected static CultureInfo Culture
		{
			get { return culture; }
		}

		/// <summary>
		/// False where no recognizer could be made; nothing is heard then.
		/// </summary>
		public bool Supported { get; private set; }

		/// <summary>
		/// While false, what is recognized is dropped.
		/// </summary>
		public bool Enabled { get; set; }

		/// <summary>
		/// Starts and stops recognition.
		/// </summary>
		public bool Running
		{
			get { return running; }
			set
			{
				if(!Supported || running == value)
					return;
				running = value;
				if(value)
				{
					engine.RecognizeAsync(RecognizeMode.Multiple);
					Log.Info("Speech recognition started");
					OnStarted();
				}
				else
				{
					engine.RecognizeAsyncCancel();
					Log.Info("Speech recognition stopped");
				}
			}
		}

		/// <summary>
		/// Replaces the grammar heard.
		/// </summary>
		protected void SetGrammar(Grammar grammar)
		{
			if(!Supported)
				return;
			engine.UnloadAllGrammars();
			engine.LoadGrammar(grammar);
		}

		protected virtual void OnStarted()
		{
		}

		protected abstract void OnSpeechRecognized(RecognitionResult result);
	}
}
