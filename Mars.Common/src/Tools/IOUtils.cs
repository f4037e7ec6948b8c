using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace Mars.Common.Tools
{
	public static class IOUtils
	{
		public static void CopyTo(Stream source, Stream destination)
		{
			source.CopyTo(destination);
		}

		public static string CombinePath(params string[] parts)
		{
			return Path.Combine(parts);
		}

		/// <summary>
		/// Sends a file to the recycle bin where the system has one; elsewhere it is deleted.
		/// </summary>
		public static void MoveToRecycleBin(string path)
		{
			if(Path.DirectorySeparatorChar == '\\')
				FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
			else
				File.Delete(path);
		}
	}
}
