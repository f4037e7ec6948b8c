// Stand-in for System.Speech's speech synthesizer (Mono has none): what it would say goes to
// the program's log.
using System;
using Mars.Common.Logging;

namespace System.Speech.Synthesis
{
	public sealed class SpeechSynthesizer : IDisposable
	{
		public void SetOutputToDefaultAudioDevice()
		{
		}

		public void SpeakAsync(string textToSpeak)
		{
			Log.Info("Speech synthesizer says: " + textToSpeak);
		}

		public void Dispose()
		{
		}
	}
}
