/*
 * Tests start-up pieces by running helper programs built beside the tests: SecondStart for the
 * single-instance check and TwainClient for the TWAIN link, with the language list checked
 * in-process. Run redirects input and output, so a test reads each program's answer and ends it by
 * closing its input. The TWAIN test pairs an in-process listener, its open, foreground and close
 * events and Worker.ProcessCaptured with the client process, waiting on each event for at most ten
 * seconds.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Mars.Common;
using Mars.quariVia;
using Mars.quariVia.Core;
using Mars.quariVia.Core.Processors;
using Mars.Tests.Core;
using Xunit;

namespace Mars.Tests.Startup
{
	public class StartupTests
	{
		private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

		/// <summary>Starts one of the programs built beside the tests, under Mono where it runs.</summary>
		private static Process Run(string exe, string arguments)
		{
			var path = Path.Combine(BaseDirectory, exe);
			// The Mono.Runtime type exists only under Mono; there the exe goes to mono as a quoted
			// first argument, otherwise it is started directly.
			bool mono = Type.GetType("Mono.Runtime") != null;
			var info = new ProcessStartInfo(mono ? "mono" : path, mono ? "\"" + path + "\" " + arguments : arguments)
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true
			};
			return Process.Start(info);
		}

		[Fact]
		public void ASecondStartIsRefusedOnlyWhileTheFirstRuns()
		{
			// A unique name, so the check does not meet other runs on the machine.
			var name = "quariViaTest" + Guid.NewGuid().ToString("N");
			using(var first = Run("SecondStart.exe", name))
			{
				// Reading the line waits until the check is made; the first start finds nothing
				// running and stays on its open input.
				Assert.Equal("False", first.StandardOutput.ReadLine());
				using(var second = Run("SecondStart.exe", name))
				{
					Assert.Equal("True", second.StandardOutput.ReadLine());
					Assert.True(second.WaitForExit(10000));
				}
				// Closing input ends the ReadToEnd, so the first instance exits and frees the
				// name, which the third start then finds free.
				first.StandardInput.Close();
				Assert.True(first.WaitForExit(10000));
			}
			using(var third = Run("SecondStart.exe", name))
			{
				Assert.Equal("False", third.StandardOutput.ReadLine());
				third.StandardInput.Close();
				third.WaitForExit(10000);
			}
		}

		[Fact]
		public void TheTwainClientOpensTheSourceGetsTheCaptureAndHearsTheClose()
		{
			// Port 0 lets the system choose a free port; the listener is stopped at once and the
			// port number goes to the settings.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Mars.Common.Properties.Settings.Default.TwainPort = port;

			var folder = Path.Combine(Path.GetTempPath(), "twain" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			var shot = Path.Combine(folder, "shot 1.png");
			// A blank 64 by 48 PNG whose size the received file must keep.
			new System.Drawing.Bitmap(64, 48).Save(shot, System.Drawing.Imaging.ImageFormat.Png);
			var worker = new Worker<object, object>();
			// The shot as taken, not cropped, so that its size tells that it came whole.
			var core = Mars.quariVia.Core.Properties.Settings.Default;
			var processing = core.EnableImageProcessing;
			// Saved first and put back in finally.
			core.EnableImageProcessing = false;
			var received = Path.Combine(folder, "received");
			Directory.CreateDirectory(received);

			var opened = new ManualResetEventSlim();
			var foreground = new ManualResetEventSlim();
			var closed = new ManualResetEventSlim();
			// Kept in variables so that the same delegates can be removed from the static events
			// afterwards.
			EventHandler onOpen = (s, e) => opened.Set();
			EventHandler onForeground = (s, e) => foreground.Set();
			EventHandler onClose = (s, e) => closed.Set();
			UnmanagedUtilities.OnOpenDS += onOpen;
			UnmanagedUtilities.OnGoToForeground += onForeground;
			UnmanagedUtilities.OnCloseDS += onClose;
			UnmanagedUtilities.StartTWAINListener();
			try
			{
				using(var client = Run("TwainClient.exe", string.Format("--port {0} --out \"{1}\"", port, received)))
				{
					// The client opens the source and asks for the foreground before the capture
					// is sent, and the source closes after it.
					Assert.True(opened.Wait(10000));
					Assert.True(foreground.Wait(10000));
					Assert.True(worker.ProcessCaptured(shot, ApplicationMode.TwainCapture, new FakeForm()));
					Assert.True(closed.Wait(10000));
					using(var image = System.Drawing.Image.FromFile(Directory.GetFiles(received).Single()))
						Assert.Equal(new System.Drawing.Size(64, 48), image.Size);
					// The source is closed: a capture now reaches no client.
					Assert.False(worker.ProcessCaptured(shot, ApplicationMode.TwainCapture, new FakeForm()));

					// Tells the client the source closed, after which it prints CLOSED and exits.
					UnmanagedUtilities.NotifyDSClose();
					Assert.True(client.WaitForExit(10000));
					Assert.Contains("CLOSED", client.StandardOutput.ReadToEnd());
				}
			}
			finally
			{
				UnmanagedUtilities.StopTWAINListener();
				UnmanagedUtilities.OnOpenDS -= onOpen;
				UnmanagedUtilities.OnGoToForeground -= onForeground;
				UnmanagedUtilities.OnCloseDS -= onClose;
				core.EnableImageProcessing = processing;
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ChoosingALanguageTheProgramHasSetsTheUICulture()
		{
			var culture = Thread.CurrentThread.CurrentUICulture;
			try
			{
				// Beside the tests, fr holds their satellite (French.fr.resx); de holds only
				// satellites of the test platform.
				Languages.LoadList();
				// Sorted, so the list order does not matter.
				Assert.Equal(new[] { "en", "fr" }, Languages.List.Select(l => l.Id).OrderBy(id => id));

				Languages.SelectedId = "fr";
				Assert.Equal("fr", Thread.CurrentThread.CurrentUICulture.Name);
				Assert.Equal("fr", Languages.SelectedLanguage.Id);

				Languages.SelectedId = "de";
				// A language outside the list falls back to en.
				Assert.Equal("en", Thread.CurrentThread.CurrentUICulture.Name);
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = culture;
				// The default for new threads is cleared too, since selecting a language may have
				// set it.
				CultureInfo.DefaultThreadCurrentUICulture = null;
			}
		}
	}
}
