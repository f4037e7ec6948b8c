// Stand-in for System.Speech's recognizer (Mono has none). Its "microphone" is standard input:
// each line is one utterance, matched against the grammars loaded; a match raises
// SpeechRecognized with the words and the semantic value, anything else is not heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace System.Speech.Recognition
{
	public enum RecognizeMode
	{
		Multiple
	}

	public class SpeechRecognitionEngine
	{
		private readonly object sync = new object();
		private readonly List<Grammar> grammars = new List<Grammar>();
		private bool hasInput;
		private TextReader input;
		private volatile bool recognizing;

		public SpeechRecognitionEngine(CultureInfo culture)
		{
			if(culture == null)
				throw new ArgumentNullException("culture");
		}

		public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;

		public void SetInputToDefaultAudioDevice()
		{
			hasInput = true;
		}

		public void LoadGrammar(Grammar grammar)
		{
			lock(sync)
				grammars.Add(grammar);
		}

		public void UnloadAllGrammars()
		{
			lock(sync)
				grammars.Clear();
		}

		/// <summary>
		/// Starts hearing standard input on a background thread. Standard input is taken as it is
		/// now, so one replaced since the last start is read from here on.
		/// </summary>
		public void RecognizeAsync(RecognizeMode mode)
		{
			if(!hasInput)
				throw new InvalidOperationException("The recognizer has no input.");
			lock(sync)
			{
				if(grammars.Count == 0)
					throw new InvalidOperationException("The recognizer has no grammar loaded.");
				recognizing = true;
				if(input != Console.In)
				{
					input = Console.In;
					var reader = new Thread(Read) { IsBackground = true, Name = "Speech recognition input" };
					reader.Start(input);
				}
			}
		}

		public void RecognizeAsyncCancel()
		{
			recognizing = false;
		}

		private void Read(object state)
		{
			var reader = (TextReader)state;
			string line;
			while((line = reader.ReadLine()) != null && reader == input)
			{
				if(recognizing)
					Recognize(line);
			}
			lock(sync)
				if(reader == input)
					input = null;
		}

		private void Recognize(string line)
		{
			string[] words = Grammar.Words(line);
			if(words.Length == 0)
				return;
			Grammar[] loaded;
			lock(sync)
				loaded = grammars.ToArray();
			foreach(Grammar grammar in loaded)
			{
				object value;
				if(!grammar.TryMatch(words, out value))
					continue;
				var handler = SpeechRecognized;
				if(handler != null)
					handler(this, new SpeechRecognizedEventArgs(new RecognitionResult(string.Join(" ", words), value)));
				return;
			}
		}
	}

	public class SpeechRecognizedEventArgs : EventArgs
	{
		internal SpeechRecognizedEventArgs(RecognitionResult result)
		{
			Result = result;
		}

		public RecognitionResult Result { get; private set; }
	}

	public class RecognitionResult
	{
		internal RecognitionResult(string text, object value)
		{
			Text = text;
			Semantics = new SemanticValue(value);
		}

		public string Text { get; private set; }

		public SemanticValue Semantics { get; private set; }
	}

	public class SemanticValue
	{
		internal SemanticValue(object value)
		{
			Value = value;
		}

		public object Value { get; private set; }
	}
}
