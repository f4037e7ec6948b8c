using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mars.Common;
using Mars.quariVia.Core.Protection;
using Mars.quariVia.SLR.Gui;
using Mars.Tests.Processing;

namespace Mars.Tests.Gui
{
	/// <summary>
	/// The main window as Program.Main builds it after the licence check, in demo mode, on a
	/// thread of its own, with the camera stand-in showing astronaut.png.
	/// </summary>
	public class MainWindow : IDisposable
	{
		public static readonly string ImageFolder = Path.Combine(Path.GetTempPath(), "quariVia" + Guid.NewGuid().ToString("N"));
		private readonly Thread thread;

		private static readonly Type program = typeof(FormMain).Assembly.GetType("Mars.quariVia.SLR.Gui.Program");
		private static readonly string[] handlers = { "TWAINOnGoToForeground", "TWAINOnOpenDs", "TWAINOnCloseDs" };
		private static readonly string[] events = { "OnGoToForeground", "OnOpenDS", "OnCloseDS" };

		public MainWindow()
		{
			Environment.SetEnvironmentVariable("CAMERA_BODY_PICTURE", Path.Combine(Photos.Folder, "astronaut.png"));
			Mars.quariVia.SLR.Gui.Program.LoadSettings();
			var core = Mars.quariVia.Core.Properties.Settings.Default;
			core.Reset();
			core.ImageFolder = ImageFolder;
			core.Save();
			AppInfo.Init("quariVia", "2.0.0.0", DeviceType.SLR, ProductType.Application, new string[0]);
			ProtectionStatus.AppCode = 254;
			ProtectionStatus.DemoMode = true;
			Languages.LoadList();
			Languages.SelectedId = core.Language;

			// The TWAIN link as Program.Main starts it, on a free port of this machine.
			var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			Mars.Common.Properties.Settings.Default.TwainPort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			WireTwain(true);
			// The voice commands come from the lines the tests say, as from standard input.
			Mars.Tests.Voice.Spoken.Listener();
			UnmanagedUtilities.StartTWAINListener();

			thread = new Thread(() =>
			{
				try
				{
					Form = new FormMain();
					program.GetProperty("MainForm", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Form);
					Application.Run(Form);
				}
				catch(Exception e)
				{
					failure = e;
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			Until(() => Failed() || Form != null && Form.IsHandleCreated && On(() => Form.IsCameraConnected && Field<Mars.Common.Controls.LiveViewSurface>("liveViewSurface").Image != null), 60);
		}

		private Exception failure;

		public FormMain Form { get; private set; }

		private bool Failed()
		{
			if(failure != null)
				throw new InvalidOperationException("The window failed", failure);
			return false;
		}

		public bool Closed
		{
			get { return !thread.IsAlive; }
		}

		/// <summary>Runs on the window's thread.</summary>
		public T On<T>(Func<T> func)
		{
			return (T)Form.Invoke(func);
		}

		public void On(Action action)
		{
			Form.Invoke(action);
		}

		public T Field<T>(string name)
		{
			return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		/// <summary>Clicks a button or menu item of the window without waiting for what it opens.</summary>
		public void Click(string name)
		{
			var item = Field<object>(name);
			Form.BeginInvoke(new Action(() =>
			{
				if(item is ToolStripItem)
					((ToolStripItem)item).PerformClick();
				else
					((Button)item).PerformClick();
			}));
		}

		/// <summary>Waits for an open window of type T.</summary>
		public T Opened<T>() where T : Form
		{
			T result = null;
			Until(() => (result = On(() => Application.OpenForms.OfType<T>().FirstOrDefault())) != null);
			return result;
		}

		/// <summary>Waits for an open message box and returns its text after closing it.</summary>
		public string MessageBoxText()
		{
			Form box = null;
			Until(() => (box = On(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"))) != null);
			return On(() =>
			{
				var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
				box.Close();
				return text;
			});
		}

		public static void Until(Func<bool> condition, int seconds = 20)
		{
			var watch = Stopwatch.StartNew();
			while(!condition())
			{
				if(watch.Elapsed > TimeSpan.FromSeconds(seconds))
					throw new TimeoutException();
				Thread.Sleep(50);
			}
		}

		/// <summary>What read gives once it gives expected, or at the end of the time limit.</summary>
		public static T Eventually<T>(Func<T> read, T expected, int seconds = 20)
		{
			var watch = Stopwatch.StartNew();
			T value;
			while(!Equals(value = read(), expected) && watch.Elapsed < TimeSpan.FromSeconds(seconds))
				Thread.Sleep(50);
			return value;
		}

		private static void WireTwain(bool on)
		{
			for(int i = 0; i < handlers.Length; i++)
			{
				var handler = Delegate.CreateDelegate(typeof(EventHandler), program.GetMethod(handlers[i], BindingFlags.Static | BindingFlags.NonPublic));
				var e = typeof(UnmanagedUtilities).GetEvent(events[i]);
				if(on)
					e.AddEventHandler(null, handler);
				else
					e.RemoveEventHandler(null, handler);
			}
		}

		public void Dispose()
		{
			if(!Closed)
			{
				Form.BeginInvoke(new Action(() => typeof(FormMain).GetMethod("ExitClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { null, EventArgs.Empty })));
				thread.Join(20000);
			}
			UnmanagedUtilities.StopTWAINListener();
			WireTwain(false);
		}
	}
}
