/*
 * Tests the voice command listener by feeding it text lines through a replaced Console.In, then
 * checking which commands it raises, what it logs, and what the options panel, test window and
 * countdown show. Spoken.Listener resets the shared listener to a known state: running, no switch
 * word, and the first preset of each command. Heard collects the raised command titles and
 * LogLines collects Trace output, and both unhook themselves on Dispose, so they are used in using
 * blocks. The listener, Settings.Default and the countdown are shared across tests, so tests put
 * them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Speech.Recognition;
using System.Threading;
using System.Windows.Forms;
using Mars.quariVia.Voice;
using Xunit;

namespace Mars.Tests.Voice
{
	public class VoiceTests
	{
		[Fact]
		public void OptionsPanelSwitchesListeningRebuildsTheGrammarAndSavesTheChoices()
		{
			// The listener is reset first, so presets or a switch word left by an earlier test
			// cannot change which phrases are heard.
			var listener = Spoken.Listener();
			var form = new Form();
			var options = new VoiceOptionsControl();
			form.Controls.Add(options);
			try
			{
				form.Show();
				// Lets the shown form handle its pending window messages before its child controls
				// are looked up by name.
				Application.DoEvents();
				var running = (CheckBox)options.Controls["chkRunning"];
				var controlSwitch = (ComboBox)options.Controls["cmbControlSwitch"];
				var captureToFile = (ComboBox)options.Controls["cmbCaptureToFile"];

				// Unchecking first makes the following check a real change, because a CheckBox
				// raises CheckedChanged only when its value differs.
				running.Checked = false;
				Assert.False(listener.Running || controlSwitch.Enabled || captureToFile.Enabled);
				running.Checked = true;
				Assert.True(listener.Running && controlSwitch.Enabled && captureToFile.Enabled);

				controlSwitch.SelectedItem = "Camera";
				captureToFile.SelectedIndex = 1;
				using(var heard = new Heard(listener))
				{
					// Of these four lines, only the one that begins with the chosen switch word
					// and uses a phrase of the chosen preset is expected to raise a command.
					heard.Say("shoot", "capture to file", "camera shoot", "Camera capture to file");
					Assert.Equal(new[] { "Capture to file" }, heard.Titles);
				}
				// A new Settings instance is compared rather than Settings.Default, so the choices
				// must have been stored and not only set in memory.
				var saved = new Settings();
				Assert.Equal(new[] { 1, 1 }, new[] { saved.ControlSwitch, saved.CaptureToFile });
			}
			finally
			{
				// Restores the stored choices to no switch word, the first preset and listening
				// on, so later tests and runs start from the state that Spoken.Listener expects.
				Settings.Default.ControlSwitch = Settings.Default.CaptureToFile = 0;
				Settings.Default.VoiceControlEnabled = true;
				Settings.Default.Save();
				form.Dispose();
			}
		}

		[Fact]
		public void TheTestWindowLightsTheButtonOfACommandForFiveSecondsWithoutHoldingUpTheListener()
		{
			Spoken.Listener();
			var form = new TestForm();
			try
			{
				form.Show();
				Application.DoEvents();
				var button = form.Controls["btnCaptureToFile"];
				var color = button.BackColor;
				var watch = Stopwatch.StartNew();
				Spoken.Say("shoot");
				Spoken.Say("shoot");
				// Two lines handled within two seconds show that the five-second highlight from
				// the first does not keep the recognizer from reading the second.
				Assert.True(watch.Elapsed < TimeSpan.FromSeconds(2), watch.Elapsed.ToString());
				// The highlight is applied through window messages, so the test thread must pump
				// them before the color can be read.
				Spoken.Pump(TimeSpan.FromSeconds(0.5));
				Assert.Equal(Color.ForestGreen, button.BackColor);
				// After about 5.5 seconds in total, the five-second highlight has ended and the
				// original color is back.
				Spoken.Pump(TimeSpan.FromSeconds(5));
				Assert.Equal(color, button.BackColor);
			}
			finally
			{
				form.Close();
				form.Dispose();
			}
		}

		[Fact]
		public void APhraseOfTheChosenPresetRaisesItsCommandAndNothingElseDoes()
		{
			var listener = Spoken.Listener();
			using(var heard = new Heard(listener))
			{
				heard.Say("send", "Take picture", "refocus", "hello", "camera shoot");
				Assert.Equal(new[] { "Capture to TWAIN", "Capture to file", "Update AE/AF" }, heard.Titles);

				listener.Running = false;
				heard.Say("shoot");
				listener.Running = true;
				Assert.Equal(3, heard.Titles.Length);
			}
		}

		[Fact]
		public void ExecuteSpeaksAndTheCountdownShowsFourTicksThenHides()
		{
			var countdown = Spoken.Countdown();
			var shown = new List<string>();
			EventHandler record = (s, e) => shown.Add(((Control)s).Text);
			countdown.Controls["label"].TextChanged += record;
			try
			{
				using(var log = new LogLines())
				{
					Informant.Enabled = true;
					// Execute is expected to log Informant.Text and to have shown all four ticks
					// by the time it returns, while the countdown is still visible.
					Informant.Instance.Execute();
					Assert.Contains(log.Lines, l => l.Contains(Informant.Text));
				}
				Assert.Equal(new[] { "4", "3", "2", "1" }, shown);
				Assert.True(countdown.Visible);
				// Hiding happens on a timer, so it is only seen while messages are pumped.
				Spoken.Pump(TimeSpan.FromSeconds(2));
				Assert.False(countdown.Visible);
			}
			finally
			{
				countdown.Controls["label"].TextChanged -= record;
			}
		}

		[Fact]
		public void ExecuteIsRefusedWhileDisabledOrAlreadyRunning()
		{
			var countdown = Spoken.Countdown();
			var shown = new List<string>();
			EventHandler record = (s, e) =>
			{
				shown.Add(((Control)s).Text);
				// Calls Execute again from inside the first tick; if it were not refused, shown
				// would hold more than four entries.
				if(shown.Count == 1)
					Informant.Instance.Execute();
			};
			countdown.Controls["label"].TextChanged += record;
			try
			{
				Informant.Enabled = false;
				Informant.Instance.Execute();
				Assert.Empty(shown);

				Informant.Enabled = true;
				Informant.Instance.Execute();
				Assert.Equal(new[] { "4", "3", "2", "1" }, shown);
			}
			finally
			{
				countdown.Controls["label"].TextChanged -= record;
			}
		}

		[Fact]
		public void AnUnknownControlSwitchThrows()
		{
			Assert.Throws<ArgumentException>(() => Spoken.Listener().SetControlSwitch("Computer"));
		}

		[Fact]
		public void ChoosingTheCurrentPresetAgainDoesNotRebuildTheGrammar()
		{
			var listener = Spoken.Listener();
			using(var log = new LogLines())
			{
				// Index 0 is already the current preset after Spoken.Listener, so no rebuild
				// should be logged.
				listener.SetUpdateAeAfChoices(CommandInfo.UpdateAeAfChoices[0].Name);
				Assert.DoesNotContain(log.Lines, l => l.Contains("Voice control changed"));
				listener.SetUpdateAeAfChoices(CommandInfo.UpdateAeAfChoices[2].Name);
				Assert.Contains(log.Lines, l => l.Contains("Voice control changed: Update AE/AF: Measure,Auto focus"));
			}
		}

		[Fact]
		public void AnUnknownSemanticValueRaisesNothing()
		{
			var listener = Spoken.Listener();
			var builder = new GrammarBuilder("cheese");
			builder.Append(new SemanticResultValue("Cheese"));
			// SetGrammar is private, so it is called through reflection to load a grammar whose
			// semantic value matches no command.
			typeof(CommandListener).GetMethod("SetGrammar", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(listener, new object[] { new Grammar(builder) });
			using(var log = new LogLines())
			using(var heard = new Heard(listener))
			{
				heard.Say("cheese");
				Assert.Empty(heard.Titles);
				Assert.Contains(log.Lines, l => l.Contains("unknown command: Cheese"));
			}
		}
	}

	/// <summary>
	/// The listener hearing lines that the tests say, in place of standard input.
	/// </summary>
	internal static class Spoken
	{
		private static readonly Input input = new Input();
		/// <summary>
		/// Console.SetIn wraps the reader in a synchronized one, so the installed Console.In is
		/// remembered rather than compared with input; this way the reader is swapped only once.
		/// </summary>
		private static System.IO.TextReader standardInput;
		/// <summary>
		/// Created once and kept for every test, like a countdown on a window that stays open.
		/// </summary>
		private static InformantCountdownControl countdown;

		/// <summary>
		/// The listener listening to the tests, with no switch word and the first presets.
		/// </summary>
		public static QuariViaCommandListener Listener()
		{
			if(Console.In != standardInput)
			{
				Console.SetIn(input);
				standardInput = Console.In;
			}
			var listener = QuariViaCommandListener.Instance;
			// Turning listening off and on, and switching to "Select" before "None", makes each
			// setting a real change even if it already held that value.
			listener.Running = false;
			listener.Running = true;
			listener.SetControlSwitch("Select");
			listener.SetControlSwitch("None");
			listener.SetCaptureToTwainChoices(CommandInfo.CaptureToTwainChoices[0].Name);
			listener.SetCaptureToFileChoices(CommandInfo.CaptureToFileChoices[0].Name);
			listener.SetUpdateAeAfChoices(CommandInfo.UpdateAeAfChoices[0].Name);
			return listener;
		}

		public static void Say(string line)
		{
			input.Say(line);
		}

		/// <summary>
		/// A countdown control on a window that stays open, as on the main window.
		/// </summary>
		public static InformantCountdownControl Countdown()
		{
			if(countdown == null)
			{
				var form = new Form();
				countdown = new InformantCountdownControl();
				form.Controls.Add(countdown);
				form.Show();
				countdown.Initialize();
			}
			return countdown;
		}

		public static void Pump(TimeSpan time)
		{
			var watch = Stopwatch.StartNew();
			// Timers and highlights run on this thread's message loop, so the wait pumps messages
			// every 20 ms instead of sleeping the whole time.
			while(watch.Elapsed < time)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		private class Input : System.IO.TextReader
		{
			private readonly Queue<string> lines = new Queue<string>();
			private bool waiting;

			/// <summary>
			/// Runs on the recognizer's reading thread; an empty queue means the last line was
			/// fully handled.
			/// </summary>
			public override string ReadLine()
			{
				lock(lines)
				{
					while(lines.Count == 0)
					{
						// Marking the reader as waiting and pulsing lets a blocked Say return.
						waiting = true;
						Monitor.PulseAll(lines);
						Monitor.Wait(lines);
					}
					waiting = false;
					return lines.Dequeue();
				}
			}

			/// <summary>
			/// Returns once the line has been heard and handled, when the recognizer reads again.
			/// </summary>
			public void Say(string line)
			{
				lock(lines)
				{
					lines.Enqueue(line);
					// Clears any earlier waiting flag, so a reader that was already idle is not
					// taken as having handled this new line.
					waiting = false;
					Monitor.PulseAll(lines);
					// For example, Say("shoot") enqueues the line and pulses; the reader dequeues
					// and handles it, then calls ReadLine again, finds the queue empty, sets
					// waiting and pulses, and Say returns. Each wait gives up after five seconds.
					while(!waiting || lines.Count > 0)
						if(!Monitor.Wait(lines, 5000))
							throw new TimeoutException("The recognizer did not read " + line);
				}
			}
		}
	}

	/// <summary>
	/// The command titles the listener raises while it lives.
	/// </summary>
	internal class Heard : IDisposable
	{
		private readonly QuariViaCommandListener listener;
		private readonly List<string> titles = new List<string>();

		/// <summary>
		/// Subscribes one handler to all three command events, so Titles holds them in the order
		/// they were raised.
		/// </summary>
		public Heard(QuariViaCommandListener listener)
		{
			this.listener = listener;
			listener.CaptureToTwain += OnCommand;
			listener.CaptureToFile += OnCommand;
			listener.UpdateAeAf += OnCommand;
		}

		public string[] Titles
		{
			get
			{
				lock(titles)
					return titles.ToArray();
			}
		}

		public void Say(params string[] lines)
		{
			foreach(string line in lines)
				Spoken.Say(line);
		}

		private void OnCommand(object sender, Mars.Common.Tools.EventArgs<string> e)
		{
			// Locked because the events can be raised on the thread that reads the input, while
			// Titles is read on the test thread.
			lock(titles)
				titles.Add(e.Data);
		}

		public void Dispose()
		{
			listener.CaptureToTwain -= OnCommand;
			listener.CaptureToFile -= OnCommand;
			listener.UpdateAeAf -= OnCommand;
		}
	}

	/// <summary>
	/// The lines logged while it lives.
	/// </summary>
	internal class LogLines : TraceListener
	{
		private readonly List<string> lines = new List<string>();

		public LogLines()
		{
			// Adds itself to the global Trace listeners, so every trace line is captured until
			// Dispose removes it.
			Trace.Listeners.Add(this);
		}

		public string[] Lines
		{
			get
			{
				lock(lines)
					return lines.ToArray();
			}
		}

		public override void Write(string message)
		{
			// Each Write becomes its own entry, just as WriteLine does.
			WriteLine(message);
		}

		public override void WriteLine(string message)
		{
			lock(lines)
				lines.Add(message);
		}

		protected override void Dispose(bool disposing)
		{
			Trace.Listeners.Remove(this);
			base.Dispose(disposing);
		}
	}
}
