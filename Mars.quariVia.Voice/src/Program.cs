using System;
using System.Windows.Forms;
using Mars.Common.Logging;

namespace Mars.quariVia.Voice
{
	class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Logging is set up before the form is created, so log calls made during its creation
			// have somewhere to go.
			Log.Init();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new TestForm());
		}
	}
}
