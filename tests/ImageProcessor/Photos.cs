using System;
using System.IO;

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
}
