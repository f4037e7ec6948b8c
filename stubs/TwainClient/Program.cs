// Stand-in for a TWAIN client (a scanning or imaging application that opens the program as its
// TWAIN data source). It talks the program's TWAIN link: a loopback TCP connection, one line a
// message. It sends "OPEN", waits for "IMAGE <base64> <file name>" and saves the file, sends
// "CLOSE", and prints "CLOSED" (the program's NotifyDSClose) when it arrives.
//
//     mono TwainClient.exe [--port N] [--out FOLDER]
//
// The port defaults to TwainPort in TwainClient.exe.config, the folder to the current one.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace TwainClient
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			string portText = ConfigurationManager.AppSettings["TwainPort"];
			string outFolder = Directory.GetCurrentDirectory();
			for(int i = 0; i + 1 < args.Length; i += 2)
			{
				if(args[i] == "--port")
					portText = args[i + 1];
				else if(args[i] == "--out")
					outFolder = args[i + 1];
			}
			int port = int.Parse(portText);

			using(var client = new TcpClient())
			{
				try
				{
					client.Connect(IPAddress.Loopback, port);
				}
				catch(SocketException ex)
				{
					Console.WriteLine("No TWAIN source on port {0}: {1}", port, ex.Message);
					return 1;
				}
				var encoding = new UTF8Encoding(false);
				var reader = new StreamReader(client.GetStream(), encoding);
				var writer = new StreamWriter(client.GetStream(), encoding) { AutoFlush = true, NewLine = "\n" };

				writer.WriteLine("OPEN");
				Console.WriteLine("Source opened on port {0}; waiting for a capture", port);
				string line;
				while((line = reader.ReadLine()) != null)
				{
					if(line.StartsWith("IMAGE "))
					{
						string[] parts = line.Split(new[] { ' ' }, 3);
						string path = Path.Combine(outFolder, Path.GetFileName(parts[2]));
						File.WriteAllBytes(path, Convert.FromBase64String(parts[1]));
						Console.WriteLine("IMAGE {0}", path);
						try
						{
							writer.WriteLine("CLOSE");
							Console.WriteLine("Source closed");
						}
						catch(IOException)
						{
						}
					}
					else if(line == "CLOSED")
					{
						Console.WriteLine("CLOSED: the program closed the source (NotifyDSClose)");
						return 0;
					}
				}
				Console.WriteLine("The program ended the link");
				return 0;
			}
		}
	}
}
