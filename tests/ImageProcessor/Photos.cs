using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImageProcessorModule;
using ImageProcessorModule.Properties;

namespace Mars.Tests.Processing
{
	/// <summary>
	/// The photos of Debian's python3-skimage: the folder named by MARS_TEST_PHOTOS (.ci/run sets
	/// it), or the installed package's.
	/// </summary>
	internal static class Photos
	{
		public static string Folder
		{
			get { return Environment.GetEnvironmentVariable("MARS_TEST_PHOTOS") ?? "/usr/lib/python3/dist-packages/skimage/data"; }
		}

		/// <summary>A copy of the photo in a new temporary folder.</summary>
		public static string Copy(string name)
		{
			var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			var copy = Path.Combine(folder, name);
			File.Copy(Path.Combine(Folder, name), copy);
			return copy;
		}
	}

	/// <summary>Drives the processing dialog that a call opens.</summary>
	internal static class Dialog
	{
		/// <summary>Runs act on the dialog once it shows while run works; tells whether it showed.</summary>
		public static bool Drive(Action run, Action<ImageProcessorForm> act)
		{
			var shown = false;
			EventHandler idle = null;
			idle = (s, e) =>
			{
				var form = Application.OpenForms.OfType<ImageProcessorForm>().FirstOrDefault();
				if(form == null || shown)
					return;
				shown = true;
				Application.Idle -= idle;
				act(form);
			};
			Application.Idle += idle;
			try
			{
				run();
			}
			finally
			{
				Application.Idle -= idle;
			}
			return shown;
		}

		public static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true).Single();
		}
	}

	/// <summary>Tests that change the processor's settings put the defaults back afterwards.</summary>
	public abstract class SettingsTest : IDisposable
	{
		protected SettingsTest()
		{
			Dispose();
		}

		public void Dispose()
		{
			Settings.Default.Reset();
			Settings.Default.Save();
		}
	}
}
