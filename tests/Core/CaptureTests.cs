/*
 * Checks how captured shots are saved: generated names and counters, collisions and overwrite, the
 * size limit, demo-mode cropping and marking, and resource-based enum texts. Each test uses a
 * fresh random temp folder. The constructor makes the first generated name "id0007", and image
 * processing stays off unless a test turns it on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ImageProcessorModule;
using Mars.quariVia;
using Mars.quariVia.Core;
using Mars.quariVia.Core.Controls;
using Mars.quariVia.Core.Processors;
using Mars.quariVia.Core.Protection;
using Mars.Tests.Processing;
using Xunit;

namespace Mars.Tests.Core
{
	public class CaptureTests : CoreSettingsTest
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public CaptureTests()
		{
			Settings.ImageFolder = folder;
			Settings.ImagePrefix = "id";
			Settings.ImageCounter = 7;
			Settings.EnableImageProcessing = false;
		}

		/// <summary>
		/// Runs the shot through a worker's capture path in File mode, where ProcessCaptured must
		/// return false. It returns the file names in the folder, sorted so the comparisons do not
		/// depend on listing order.
		/// </summary>
		private string[] Capture(string shot, Worker<object, object> worker = null)
		{
			Assert.False((worker ?? new Worker<object, object>()).ProcessCaptured(shot, ApplicationMode.File, new FakeForm()));
			return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray();
		}

		[Fact]
		public void AShotIsSavedUnderTheGeneratedNameAndAnExistingOneIsKeptUnlessOverwriting()
		{
			var shot = Shot(Filled(64, 48, Color.Teal));

			// The counter moves to 8 after saving. Resetting it to 7 makes the next name collide,
			// giving "id0007 (1).jpg". With overwrite on, the existing file is replaced, so the
			// folder still holds two files.
			Assert.Equal(new[] { "id0007.jpg" }, Capture(shot));
			Assert.Equal(8, Settings.ImageCounter);
			Assert.Equal(ImageFormat.Jpeg.Guid, Image.FromFile(Path.Combine(folder, "id0007.jpg")).RawFormat.Guid);

			Settings.ImageCounter = 7;
			Assert.Equal(new[] { "id0007 (1).jpg", "id0007.jpg" }, Capture(shot));

			Settings.ImageCounter = 7;
			Settings.OverwriteExistingImage = true;
			Assert.Equal(new[] { "id0007 (1).jpg", "id0007.jpg" }, Capture(shot));
		}

		[Fact]
		public void TheSizeLimitHolds()
		{
			// Random noise compresses poorly as JPEG, so the 40000-byte limit has real work to do.
			// The file must land between 20000 and 40000 bytes.
			var noise = new Bitmap(300, 200);
			var random = new Random(1);
			for(int y = 0; y < noise.Height; y++)
				for(int x = 0; x < noise.Width; x++)
					noise.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
			Settings.LimitImageSize = true;
			Settings.ImageSizeLimit = 40000;

			Capture(Shot(noise));

			var length = new FileInfo(Path.Combine(folder, "id0007.jpg")).Length;
			Assert.InRange(length, 20000, 40000);
		}

		[Fact]
		public void InDemoModeTheShotIsCroppedAroundTheFaceOfTheCleanPictureAndThenMarked()
		{
			Settings.EnableImageProcessing = true;
			Settings.ProcessingWindowMode = (int)ImageProcessorMode.Auto;
			// The crop is taken from a processor run on the clean picture. The saved shot must
			// have that size and a ratio near 0.75. Pixels within a summed channel difference of
			// 60 count as unchanged, and must be at least 80%; brighter changed pixels count as
			// marked, and must be at least 2%.
			var shot = Photos.Copy("astronaut.png");
			Rectangle crop;
			using(var clean = new ImageProcessor(shot))
				crop = clean.CropRectangle;
			// The demo text as the main window adds it in demo mode.
			var worker = new Worker<object, object>();
			worker.AddProcessor(new DemoTextProcessor<object> { Mode = ProcessorMode.Full, Text = string.Format(TxtRes.DemoText, "quariVia") });

			Capture(shot, worker);

			// The crop frame found on the picture without the text, at the settings' 3:4 ratio; a crop
			// smaller than ResultSize is not enlarged by default. Only the text's pixels differ.
			using(var saved = new Bitmap(Path.Combine(folder, "id0007.jpg")))
			using(var picture = new Bitmap(shot))
			{
				Assert.Equal(crop.Size, saved.Size);
				Assert.InRange(saved.Width / (double)saved.Height, 0.72, 0.78);
				int same = 0, marked = 0;
				for(int y = 0; y < saved.Height; y++)
					for(int x = 0; x < saved.Width; x++)
					{
						Color a = saved.GetPixel(x, y), b = picture.GetPixel(crop.X + x, crop.Y + y);
						var difference = Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B);
						if(difference < 60)
							same++;
						else if(a.GetBrightness() > b.GetBrightness())
							marked++;
					}
				Assert.InRange(same, saved.Width * saved.Height * 8 / 10, saved.Width * saved.Height);
				Assert.InRange(marked, saved.Width * saved.Height / 50, saved.Width * saved.Height);
			}
		}

		[Theory]
		[InlineData(true, true, true, true, "{0:yy}-{0:MM}-{0:dd}/id0007.jpg")]
		[InlineData(false, true, true, true, "{0:yy}/{0:MM}/{0:dd}/id0007.jpg")]
		[InlineData(true, false, true, true, "{0:MM}-{0:dd}/id0007.jpg")]
		[InlineData(false, true, false, true, "{0:yy}/{0:dd}/id0007.jpg")]
		[InlineData(false, false, false, false, "id0007.jpg")]
		public void GeneratedNamesFollowTheDateFolderSettings(bool flatten, bool year, bool month, bool day, string expected)
		{
			// The expected path is formatted with today's date and its slashes turned into
			// backslashes. Generating a name also advances the counter from 7 to 8.
			Settings.FlattenDate = flatten;
			Settings.SeparateYear = year;
			Settings.SeparateMonth = month;
			Settings.SeparateDay = day;

			var name = FileNameGenerator.Generate(ImageFormat.Jpeg);

			Assert.Equal(string.Format(expected, DateTime.Today).Replace('/', '\\'), name);
			Assert.Equal(8, Settings.ImageCounter);
		}

		[Fact]
		public void TheCounterIsPaddedToFourDigitsOnlyAndAFormatWithoutEncoderHasNoExtension()
		{
			// The counter 123456 is kept in full rather than cut to four digits. Without the
			// counter the name is the prefix alone, and WMF gets no extension. GetCurrentName
			// leaves the counter unchanged.
			Settings.ImageCounter = 123456;
			Assert.Equal("id123456.jpg", FileNameGenerator.GetCurrentName(ImageFormat.Jpeg));
			Settings.UseImageCounter = false;
			Assert.Equal("id", FileNameGenerator.GetCurrentName(ImageFormat.Wmf));
			Assert.Equal(123456, Settings.ImageCounter);
		}

		[Fact]
		public void ANewFileNameSkipsTheNamesTaken()
		{
			// Both "a.jpg" and "a (1).jpg" exist, so asking from either name gives "a (2).jpg".
			// With overwrite, the given name comes back as it is.
			Directory.CreateDirectory(folder);
			var first = Path.Combine(folder, "a.jpg");
			File.WriteAllText(first, "");
			File.WriteAllText(Path.Combine(folder, "a (1).jpg"), "");

			Assert.Equal(Path.Combine(folder, "a (2).jpg"), FileNameGenerator.GetNewFileName(first, false));
			Assert.Equal(Path.Combine(folder, "a (2).jpg"), FileNameGenerator.GetNewFileName(Path.Combine(folder, "a (1).jpg"), false));
			Assert.Equal(first, FileNameGenerator.GetNewFileName(first, true));
		}

		/// <summary>
		/// None's description is a key in the core resources, Other's description is not, and Plain
		/// has no description at all.
		/// </summary>
		private enum Overlay
		{
			[Description("NoneOverlay")] None,
			[Description("Not a resource")] Other,
			Plain
		}

		[Fact]
		public void EnumListTakesTheTextsFromTheResourcesWhenGivenAManager()
		{
			// With the resource manager, None takes the resource text, Other keeps its description
			// and Plain its name. With null, the raw descriptions and names are the titles.
			var localized = EnumList<Overlay>.GetEnumItemList(Mars.quariVia.Core.Properties.Resources.ResourceManager);
			var raw = EnumList<Overlay>.GetEnumItemList(null);

			Assert.Equal(new[] { Mars.quariVia.Core.Properties.Resources.NoneOverlay, "Not a resource", "Plain" }, localized.Select(i => i.ToString()));
			Assert.Equal(new[] { "NoneOverlay", "Not a resource", "Plain" }, raw.Select(i => i.Title));
			Assert.Equal(Overlay.Plain, raw[2].Value);
		}
	}
}
