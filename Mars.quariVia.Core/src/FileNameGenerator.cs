/*
 * Builds relative image paths from settings: optional date parts, then a prefix, a zero-padded
 * counter and the encoder's extension. Generate uses up a counter value and saves settings, while
 * GetCurrentName previews the same path without advancing it. GetNewFileName then adds a numbered
 * suffix when a path already exists.
 */
using Mars.Common;
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;

namespace Mars.quariVia.Core
{
	internal static class FileNameGenerator
	{
		internal static string Generate(ImageFormat format)
		{
			return Generate(format, true);
		}

		private static string Generate(ImageFormat format, bool advanceCounter)
		{
			string filePathName = string.Empty;
			string prefix = Properties.Settings.Default.ImagePrefix;
			string originalNum = Properties.Settings.Default.ImageCounter.ToString();
			bool flattenDate = Properties.Settings.Default.FlattenDate;
			bool separateYear = Properties.Settings.Default.SeparateYear;
			bool separateMonth = Properties.Settings.Default.SeparateMonth;
			bool separateDay = Properties.Settings.Default.SeparateDay;
			DateTime today = DateTime.Today;
			string day = today.Day.ToString().PadLeft(2, '0');
			string month = today.Month.ToString().PadLeft(2, '0');
			// The year keeps two digits, so 2024 becomes "24"; day and month are padded to two
			// digits.
			string year = today.Year.ToString().Substring(2, 2);

			// Flatten joins the chosen parts with dashes into one folder, while tree nests them;
			// with year 24, day 05 and no month this gives "24-05" or "24\05".
			if (flattenDate)
			{
				// <flatten>
				if (separateYear)
				{
					filePathName += year;
				}

				if (separateMonth)
				{
					if (separateYear)
					{
						filePathName += "-";
					}

					filePathName += month;
				}

				if (separateDay)
				{
					if (separateYear || separateMonth)
					{
						filePathName += "-";
					}

					filePathName += day;
				}
			}
			else
			{
				// <tree>
				if (separateYear)
				{
					filePathName += year;
				}

				if (separateMonth)
				{
					if (separateYear)
					{
						filePathName += @"\";
					}

					filePathName += month;
				}

				if (separateDay)
				{
					if (separateYear || separateMonth)
					{
						filePathName += @"\";
					}

					filePathName += day;
				}
			}

			// Append slash
			if (!(filePathName.EndsWith(@"\")) && (!(string.IsNullOrEmpty(filePathName))))
			{
				// Any date part ends as a folder, so the prefix starts a new segment; with no date
				// parts there is no folder.
				filePathName = filePathName + @"\";
			}

			filePathName += prefix;

			if (Properties.Settings.Default.UseImageCounter)
			{
				// Counter 7 becomes "0007"; values longer than four digits are kept whole.
				string num = originalNum.PadLeft(4, '0');
				filePathName += num;

				if (advanceCounter)
				{
					// The counter is saved at once, so the next Generate call gets a new number.
					Properties.Settings.Default.ImageCounter += 1;
					Properties.Settings.Default.Save();
				}
			}

			string ext = GetTextExtension(format);
			filePathName += ext;
			return filePathName;
		}

		internal static string GetCurrentName(ImageFormat format)
		{
			return Generate(format, false);
		}

		[CanBeNull]
		private static string GetTextExtension(ImageFormat format)
		{
			// Takes the first extension of the matching encoder, lowercased and without its
			// asterisk, so a list starting "*.JPG" gives ".jpg"; formats with no encoder give an
			// empty string.
			foreach (ImageCodecInfo info in ImageCodecInfo.GetImageEncoders())
			{
				if (info.FormatID != format.Guid) continue;
				string[] allExt = info.FilenameExtension.Split(';');
				if (allExt.Length <= 0) { return string.Empty; }
				string ext = allExt[0].ToLowerInvariant();
				return ext.StartsWith("*") ? ext.Remove(0, 1) : ext;
			}

			return string.Empty;
		}

		internal static string GetNewFileName(string filePathName, bool overwrite)
		{
			if (overwrite || (!File.Exists(filePathName)))
			{
				return filePathName;
			}
			// Tries "name (1).ext", "name (2).ext" and so on in the same folder until one is free,
			// so "a (3).png" may become "a (1).png".
			int index = 1;
			string directory = Path.GetDirectoryName(filePathName);
			string originalFileName = GetOriginalFileName(Path.GetFileNameWithoutExtension(filePathName));
			string extension = Path.GetExtension(filePathName);
			string newFilePathName;
			do
			{
				string fileName = Path.Combine(directory, originalFileName);
				newFilePathName = $"{fileName} ({index}){extension}";
				++index;
			} while (File.Exists(newFilePathName));
			return newFilePathName;
		}

		private static string GetOriginalFileName(string fileName)
		{
			// Strips every whitespace-plus-parenthesized-number group, wherever it occurs, leaving
			// the base name to renumber.
			return Regex.Replace(fileName, @"\s\(\d+\)", string.Empty);
		}
	}
}
