using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Mars.Common.Logging;
using Mars.Common.Tools;

namespace Mars.Common
{
	/// <summary>
	/// What the program shares with other processes: the single-instance lock and the TWAIN link.
	/// <para>
	/// The TWAIN link is a TCP connection on the loopback port of the TwainPort setting, one text
	/// line (UTF-8) per message.
	/// Client to program: "OPEN" opens the data source (OnOpenDS, then OnGoToForeground);
	/// "CLOSE" closes it (OnCloseDS).
	/// Program to client: "IMAGE &lt;base64 of the file&gt; &lt;file name&gt;" hands a captured file
	/// to each client whose source is open; "CLOSED" tells every client that the program closed
	/// the source (NotifyDSClose).
	/// </para>
	/// </summary>
	public static class UnmanagedUtilities
	{
		private static readonly object syncRoot = new object();
		private static readonly List<TwainConnection> connections = new List<TwainConnection>();
		private static FileStream instanceLock;
		private static TcpListener listener;

		public static event EventHandler OnOpenDS;
		public static event EventHandler OnCloseDS;
		public static event EventHandler OnGoToForeground;

		/// <summary>
		/// True when another process already holds the lock named so; otherwise this process takes
		/// it and keeps it until it ends. The lock is a byte range lock on a file in the temp
		/// folder, which the system releases with the process, however it ends.
		/// </summary>
		public static bool IsAppAlreadyRunning(string name)
		{
			var stream = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			try
			{
				stream.Lock(0, 1);
			}
			catch(IOException)
			{
				stream.Dispose();
				return true;
			}
			instanceLock = stream;
			return false;
		}

		public static void BringAppToFront(IntPtr handle)
		{
			var form = Control.FromHandle(handle) as Form;
			if(form == null)
				return;
			if(form.WindowState == FormWindowState.Minimized)
				form.WindowState = FormWindowState.Normal;
			form.BringToFront();
			form.Activate();
		}

		/// <summary>
		/// Waits for TWAIN clients on the loopback port of the TwainPort setting. The events are
		/// raised on the link's own threads. When the port cannot be taken, the program runs on
		/// without the link and the log says why.
		/// </summary>
		public static void StartTWAINListener()
		{
			lock(syncRoot)
			{
				if(listener != null)
					return;
				int port = Properties.Settings.Default.TwainPort;
				try
				{
					listener = new TcpListener(IPAddress.Loopback, port);
					listener.Start();
				}
				catch(SocketException ex)
				{
					Log.Error(string.Format("TWAIN listener cannot use port {0}: {1}", port, ex.Message));
					listener = null;
					return;
				}
				var thread = new Thread(Accept) { IsBackground = true, Name = "TWAIN listener" };
				thread.Start(listener);
			}
		}

		public static void StopTWAINListener()
		{
			lock(syncRoot)
			{
				if(listener != null)
					listener.Stop();
				listener = null;
				foreach(var connection in connections)
					connection.Client.Close();
				connections.Clear();
			}
		}

		/// <summary>
		/// Tells the clients that the program closed the data source (the window closed or hid).
		/// </summary>
		public static void NotifyDSClose()
		{
			foreach(var connection in Connections(false))
			{
				connection.IsOpen = false;
				connection.Send("CLOSED");
			}
		}

		/// <summary>
		/// Hands a captured file to the TWAIN clients whose source is open; true when one got it.
		/// </summary>
		public static bool SendFileToTWAIN(string fileName)
		{
			string line = "IMAGE " + Convert.ToBase64String(File.ReadAllBytes(fileName)) + " " + Path.GetFileName(fileName);
			bool sent = false;
			foreach(var connection in Connections(true))
				sent |= connection.Send(line);
			return sent;
		}

		private static List<TwainConnection> Connections(bool openOnly)
		{
			lock(syncRoot)
				return connections.FindAll(c => c.IsOpen || !openOnly);
		}

		private static void Accept(object state)
		{
			var server = (TcpListener)state;
			while(true)
			{
				TcpClient client;
				try
				{
					client = server.AcceptTcpClient();
				}
				catch(Exception)
				{
					return; // stopped
				}
				var connection = new TwainConnection(client);
				lock(syncRoot)
				{
					if(listener != server)
					{
						client.Close();
						return;
					}
					connections.Add(connection);
				}
				new Thread(Read) { IsBackground = true, Name = "TWAIN client" }.Start(connection);
			}
		}

		private static void Read(object state)
		{
			var connection = (TwainConnection)state;
			try
			{
				var reader = new StreamReader(connection.Client.GetStream(), new UTF8Encoding(false));
				string line;
				while((line = reader.ReadLine()) != null)
				{
					Log.Info("TWAIN client: " + line);
					switch(line.Trim())
					{
						case "OPEN":
							connection.IsOpen = true;
							OnOpenDS.RaiseSafe(null, EventArgs.Empty);
							OnGoToForeground.RaiseSafe(null, EventArgs.Empty);
							break;
						case "CLOSE":
							connection.IsOpen = false;
							OnCloseDS.RaiseSafe(null, EventArgs.Empty);
							break;
					}
				}
			}
			catch(IOException)
			{
			}
			catch(ObjectDisposedException)
			{
			}
			lock(syncRoot)
				connections.Remove(connection);
			connection.Client.Close();
		}

		private sealed class TwainConnection
		{
			public TwainConnection(TcpClient client)
			{
				Client = client;
			}

			public TcpClient Client { get; private set; }

			public volatile bool IsOpen;

			public bool Send(string line)
			{
				var bytes = Encoding.UTF8.GetBytes(line + "\n");
				try
				{
					lock(this)
						Client.GetStream().Write(bytes, 0, bytes.Length);
					return true;
				}
				catch(Exception ex)
				{
					Log.Warn("TWAIN client cannot be reached: " + ex.Message);
					return false;
				}
			}
		}
	}
}
