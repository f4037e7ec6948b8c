using System;
using Mars.Common;

namespace Mars.Tests.SecondStart
{
	/// <summary>
	/// Starts as Program.Main does up to its single-instance check: prints the answer of
	/// IsAppAlreadyRunning for the name given, exits at once when it is true, and otherwise runs
	/// until its standard input closes.
	/// </summary>
	internal static class Program
	{
		private static void Main(string[] args)
		{
			bool running = UnmanagedUtilities.IsAppAlreadyRunning(args[0]);
			Console.WriteLine(running);
			if(!running)
				Console.In.ReadToEnd();
		}
	}
}
