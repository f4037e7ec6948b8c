/*
 * Lazily created singleton that speaks a fixed warning through the system speech synthesizer and
 * then runs a four-step, one-second countdown, raising Tick for each step, before Execute returns.
 * The constructor checks OS support and builds the synthesizer, and either failure clears the
 * shared available flag. Execute ignores calls while disabled or while a countdown is running.
 * Otherwise it blocks the caller on an AutoResetEvent until the last tick signals completion.
 * Reset only raises Reseted for subscribers.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Mars.Common.Logging;
using Mars.Common.Tools;
using System.Speech.Synthesis;

namespace Mars.quariVia.Voice
{
	/// <summary>
	/// Обертка для TextFromSpeech проигрывется голос.
	/// </summary>
	public class Informant
	{
		private static Informant instance;

		/// <summary>
		/// Starts true and is cleared when TTS support is missing or synthesizer creation fails;
		/// nothing sets it back.
		/// </summary>
		private static bool available = true;

		internal event EventHandler<EventArgs<int>> Tick;

		internal event EventHandler Reseted;

		public static Informant Instance { get { return instance ?? (instance = new Informant()); } }

		public static bool Available { get { return available && Instance != null; } }
		public static bool Enabled { get; set; }
		
		public const string Text = "Attention. Look into the camera. Shooting.";
		internal const int TickCount = 4;

		private static readonly TimeSpan IntervalBetweenCounts = TimeSpan.FromSeconds(1);

		static Informant()
		{
			// Read from settings once, when the type is first used; later changes go only through
			// the setter.
			Enabled = Settings.Default.VoiceInformantEnabled;
		}

		public Informant()
		{
			if (!OSUtils.IsTtsSupportedByOS())
			{
				Log.Info("Text-to-speech is not supported on the system");
				available = false;
				return;
			}
			InitSyntheser();
		}

		private void InitSyntheser()
		{
			try
			{
				synthesizer = new SpeechSynthesizer();
				synthesizer.SetOutputToDefaultAudioDevice();
				Log.Info(string.Format("Informant initialized. Enabled={0}", Enabled));
			}
			catch (Exception e)
			{
				HandleInitError(e);
			}
		}

		private static void HandleInitError(Exception e) 
		{
			Log.Error(e.ToString());
			available = false;
			MessageBox.Show(Resources.TextSynthesizer_SpeechSynthIsNotAvailable, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private readonly AutoResetEvent completed = new AutoResetEvent(false);
		private SpeechSynthesizer synthesizer;
		private bool running;

		public void Execute()
		{
			if (!Enabled || running)
			{
				Log.DebugFormat("Informant: Execute() rejected: Enabled={0}, running={1}", Enabled, running);
				return;
			}
			Log.Debug("Informant: starting speech");
			synthesizer.SpeakAsync(Text);
			running = true;
			// With TickCount 4 this yields ticks 0 to 3. Each tick is logged and raised, lets the
			// message loop pump, then sleeps one second, so the countdown takes about four seconds
			// while SpeakAsync plays the text alongside it.
			Observable.Range(0, TickCount)
				.Do(x =>
				    {
				    	Log.DebugFormat("Informant: tick {0}", x);
				    })
				.Do(OnTick, OnCompleted)
				.Do(_ => Application.DoEvents())
				.Run(_ => Delay());

			WaitCompleted();
		}

		private void OnTick(int tick)
		{
			Tick.RaiseSafe(this, new EventArgs<int> {Data = tick});
		}

		private static void Delay()
		{
			Thread.Sleep(IntervalBetweenCounts);
		}

		private void OnCompleted()
		{
			Log.Debug("Informant: ticks completed");
			// Clearing running before Set lets the next Execute start once the waiting caller is
			// released.
			running = false;
			completed.Set();
		}

		private void WaitCompleted()
		{
			completed.WaitOne();
		}

		public void Reset()
		{
			Log.Debug("Informant: reset");
			Reseted.RaiseSafe(this, EventArgs.Empty);
		}
	}
}
