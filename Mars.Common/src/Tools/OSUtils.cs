using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Mars.Common.Logging;

namespace Mars.Common.Tools
{
	public static class OSUtils
	{
		/// <summary>
		/// Loaded by name, so that this library does not depend on the speech assembly.
		/// </summary>
		private const string SynthesizerType = "System.Speech.Synthesis.SpeechSynthesizer, System.Speech";

		/// <summary>
		/// True where a speech synthesizer can be made.
		/// </summary>
		public static bool IsTtsSupportedByOS()
		{
			try
			{
				Type type = Type.GetType(SynthesizerType, true);
				((IDisposable)Activator.CreateInstance(type)).Dispose();
				return true;
			}
			catch(Exception e)
			{
				Log.Info("No speech synthesizer: " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Opens the system's speech control panel (microphone, recognition training). Where the
		/// system has none, says so.
		/// </summary>
		public static void OpenSapiCpl()
		{
			string cpl = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "Speech", "SpeechUX", "sapi.cpl");
			if(Path.DirectorySeparatorChar == '\\' && File.Exists(cpl))
				Process.Start("control.exe", "\"" + cpl + "\"");
			else
				MessageBox.Show("This system has no speech control panel.", "Speech", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
