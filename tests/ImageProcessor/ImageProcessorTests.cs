/*
 * Tests the face-crop image processor in two groups that both reset Settings.Default through
 * SettingsTest. The job tests run real photos through InstantProcessImage in Auto, SemiAuto and
 * Manual modes and work the modal dialog through Modal. The rule tests check crop geometry, level
 * tables and the rounded frame on synthetic bitmaps with known numbers. Settings are changed
 * before a processor is built, and a fresh processor after Reload shows what was saved.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImageProcessorModule;
using ImageProcessorModule.Properties;
using Mars.Tests.Dialogs;
using Xunit;
using Processor = ImageProcessorModule.ImageProcessor;

namespace Mars.Tests.Processing
{
	public class ImageProcessorJobTests : SettingsTest
	{
		/// <summary>
		/// Each test starts from the saved defaults and leaves them in place after it.
		/// </summary>
		public ImageProcessorJobTests()
			: base(Settings.Default)
		{
		}

		[Fact]
		public void AutoModeRewritesThePortraitAsTheCropAroundTheFace()
		{
			// Result size, rounded frame and blue background, so the written file's size and
			// corner pixel show that all three were applied.
			Settings.Default.ResultSize = new Size(150, 200);
			Settings.Default.FrameEffect = 1;
			Settings.Default.RoundedCornerBackground = Color.Blue;
			var file = Photos.Copy("astronaut.png");
			using(var probe = new Processor(file))
			{
				// The face must contain the point 225,115 and be narrower than 160 pixels; the
				// rectangle goes into the failure message.
				Assert.True(probe.FaceRectangle.Contains(225, 115) && probe.FaceRectangle.Width < 160, probe.FaceRectangle.ToString());
				Assert.True(probe.CropRectangle.Contains(probe.FaceRectangle));
			}

			// The result is written over the source path, which is then reopened.
			Assert.Equal(ImageProcessorResult.Save, Processor.InstantProcessImage(file, ImageProcessorMode.Auto, false));

			using(var written = new Bitmap(file))
			{
				Assert.Equal(new Size(150, 200), written.Size);
				Assert.Equal(Color.Blue.ToArgb(), written.GetPixel(0, 0).ToArgb());
			}
		}

		[Fact]
		public void AutoModeWithoutAFaceCropsTheCentreAndKeepsFormatAndExif()
		{
			// With resizing off, the written size equals the crop rectangle read from the probe.
			Settings.Default.ResizingEnabled = false;
			var file = Photos.Copy("hubble_deep_field.jpg");
			PropertyItem[] tags;
			using(var original = new Bitmap(file))
				tags = original.PropertyItems;
			Rectangle crop;
			using(var probe = new Processor(file))
			{
				// With no face found, the face rectangle is the fixed square this assertion names.
				Assert.Equal(new Rectangle(400, 348, 200, 200), probe.FaceRectangle);
				crop = probe.CropRectangle;
			}

			Assert.Equal(ImageProcessorResult.FaceNotFound, Processor.InstantProcessImage(file, ImageProcessorMode.Auto, false));

			using(var written = new Bitmap(file))
			{
				Assert.Equal(crop.Size, written.Size);
				Assert.Equal(ImageFormat.Jpeg, written.RawFormat);
				Assert.NotEmpty(tags);
				// Each EXIF item must keep its id and bytes, in order; NotEmpty keeps the
				// comparison from passing on two empty lists.
				Assert.Equal(tags.Select(t => t.Id + ":" + string.Join(",", t.Value)), written.PropertyItems.Select(t => t.Id + ":" + string.Join(",", t.Value)));
			}
		}

		[Theory]
		[InlineData("astronaut.png", false)]
		[InlineData("hubble_deep_field.jpg", true)]
		public void SemiAutoModeShowsTheDialogOnlyWhenTheFaceIsInDoubt(string photo, bool shown)
		{
			var file = Photos.Copy(photo);
			// A count from Modal.Answer above zero is taken as the dialog having appeared: it does
			// for the sky picture but not for the clear portrait.
			Assert.Equal(shown, Modal.Answer(() => Processor.InstantProcessImage(file, ImageProcessorMode.SemiAuto, true),
				form => Modal.Find<Button>(form, "okButton").PerformClick()) > 0);
		}

		[Fact]
		public void ManualDialogPreviewFollowsTheControlsAndOkWritesTheFile()
		{
			var file = Photos.Copy("astronaut.png");
			Size before = Size.Empty, after = Size.Empty;
			var result = ImageProcessorResult.Canceled;
			Assert.True(Modal.Answer(() => result = Processor.InstantProcessImage(file, ImageProcessorMode.Manual, true), form =>
			{
				var preview = Modal.Find<PictureBox>(form, "resultBox");
				before = preview.Image.Size;
				// Zoom 100 must make the preview shorter than before, and OK writes a file of
				// exactly the new preview size.
				Modal.Find<NumericUpDown>(form, "zoomUpDown").Value = 100;
				after = preview.Image.Size;
				Modal.Find<Button>(form, "okButton").PerformClick();
			}) > 0);

			Assert.Equal(ImageProcessorResult.Save, result);
			Assert.True(after.Height < before.Height, before + " " + after);
			using(var written = new Bitmap(file))
				Assert.Equal(after, written.Size);
		}

		[Theory]
		[InlineData("cancelButton", ImageProcessorResult.Canceled)]
		[InlineData("skipButton", ImageProcessorResult.Skip)]
		public void CancelAndSkipSetTheirResults(string button, ImageProcessorResult expected)
		{
			var file = Photos.Copy("astronaut.png");
			// Starts as Save, so the assertion shows the button changed the result.
			var result = ImageProcessorResult.Save;
			Modal.Answer(() => result = Processor.InstantProcessImage(file, ImageProcessorMode.Manual, true),
				form => Modal.Find<Button>(form, button).PerformClick());
			Assert.Equal(expected, result);
		}

		[Fact]
		public void SetAsDefaultSavesTheSettingsThatTheNextProcessorLoads()
		{
			var file = Photos.Copy("astronaut.png");
			Modal.Answer(() => Processor.InstantProcessImage(file, ImageProcessorMode.Manual, true), form =>
			{
				Modal.Find<NumericUpDown>(form, "brightnessUpDown").Value = 25;
				Modal.Find<Button>(form, "setAsDefaultButton").PerformClick();
				// Set as default has already saved the brightness, even though Cancel then closes
				// the dialog.
				Modal.Find<Button>(form, "cancelButton").PerformClick();
			});

			Settings.Default.Reload();
			// A processor on a bare bitmap still takes its brightness from the saved settings.
			using(var next = new Processor(new Bitmap(20, 20)))
				Assert.Equal(25, next.Brightness);
		}

		[Fact]
		public void ConfigureOpensTheDialogOnTheTestImageAndOkSavesTheSettings()
		{
			string title = null;
			Size picture = Size.Empty;
			Assert.True(Modal.Answer(Processor.Configure, form =>
			{
				title = form.Text;
				picture = Modal.Find<PictureBox>(form, "resultBox").Image.Size;
				Modal.Find<NumericUpDown>(form, "zoomUpDown").Value = 80;
				Modal.Find<Button>(form, "okButton").PerformClick();
			}) > 0);

			Assert.Equal("Face crop", title);
			Assert.False(picture.IsEmpty);
			Settings.Default.Reload();
			// The zoom chosen in the dialog is stored as ZoomV2.
			Assert.Equal(80, Settings.Default.ZoomV2);
		}

		[Fact]
		public void PetAlgorithmFindsTheCatWhereTheHumanOneFindsNoFace()
		{
			var file = Photos.Copy("chelsea.png");
			using(var human = new Processor(file))
				Assert.Equal(ImageProcessorResult.FaceNotFound, human.ProcessingResult);

			// Changing the type before building the next processor selects the pet algorithm,
			// which finds the face inside the given box and carries the pet title.
			Settings.Default.ImageProcessingType = ImageProcessingType.PetFace;
			using(var pet = new Processor(file))
			{
				Assert.NotEqual(ImageProcessorResult.FaceNotFound, pet.ProcessingResult);
				Assert.True(new Rectangle(150, 100, 250, 200).Contains(pet.FaceRectangle), pet.FaceRectangle.ToString());
				Assert.Equal("Pet face crop", pet.Title);
			}
		}
	}

	public class ImageProcessorRuleTests : SettingsTest
	{
		public ImageProcessorRuleTests()
			: base(Settings.Default)
		{
		}

		/// <summary>
		/// On a 1000-pixel square every crop keeps width to height at 3 to 4. A face well inside
		/// gives 225 by 300 at 360,270 and fits; a face at the corner is pushed to 0,0 and flagged
		/// NotFit; a face of 400 asks for 750 by 1000, fills the height, lands at 225,0 and is
		/// flagged too.
		/// </summary>
		[Theory]
		[InlineData(400, 400, 100, 50, 60, 60, 360, 270, 225, 300, false)]
		[InlineData(0, 0, 100, 50, 50, 50, 0, 0, 225, 300, true)]
		[InlineData(400, 400, 400, 50, 50, 50, 225, 0, 750, 1000, true)]
		public void CropFrameFollowsZoomRatioAndOffsetsAndIsPushedInside(int x, int y, int side, int zoom, int vertical, int horizontal,
			int cropX, int cropY, int cropWidth, int cropHeight, bool notFit)
		{
			var face = new Rectangle(x, y, side, side);
			using(var processor = new Processor(new Bitmap(1000, 1000), face))
			{
				processor.Zoom = zoom;
				processor.VerticalOffset = vertical;
				processor.HorizontalOffset = horizontal;
				// Assigned again after zoom and offsets, so the crop is taken with those values.
				processor.FaceRectangle = face;

				Assert.Equal(new Rectangle(cropX, cropY, cropWidth, cropHeight), processor.CropRectangle);
				Assert.Equal(notFit, processor.NotFit);
			}
		}

		/// <summary>
		/// Brightness 20 lifts 100 to 120 and clips 250 to 255; gamma 2 lifts 64 to 128, as 255
		/// times the square root of 64/255 is 127.7; contrast 50 pushes 64 down to 1.
		/// </summary>
		[Theory]
		[InlineData(0, 0, 1f, 128, 128)]
		[InlineData(0, 0, 2f, 64, 128)]
		[InlineData(20, 0, 1f, 100, 120)]
		[InlineData(20, 0, 1f, 250, 255)]
		[InlineData(0, 50, 1f, 64, 1)]
		public void BrightnessContrastAndGammaTablesMapTheLevels(int brightness, int contrast, float gamma, int level, int expected)
		{
			// A ramp where pixel x has grey level x, so the red channel at a level reads the
			// mapped value.
			var ramp = new Bitmap(256, 2);
			for(int i = 0; i < 256; i++)
				ramp.SetPixel(i, 0, Color.FromArgb(i, i, i));
			using(var processor = Plain(ramp))
			{
				processor.Brightness = brightness;
				processor.Contrast = contrast;
				processor.Gamma = gamma;

				Assert.Equal(expected, processor.ProcessedImage.Bitmap.GetPixel(level, 0).R);
			}
		}

		[Theory]
		[InlineData(0, false)]
		[InlineData(1, true)]
		public void OnlyFrameEffectOneRoundsTheCorners(int effect, bool rounded)
		{
			var red = Filled(200, 200, Color.Red);
			using(var processor = Plain(red))
			{
				processor.FrameEffect = effect;
				// A radius of 100 on a 200-pixel square puts the corner pixel outside the arc and
				// the centre inside it.
				processor.RoundedCornerRad = 100;
				processor.RoundedCornerBackground = Color.Blue;

				var result = processor.ProcessedImage.Bitmap;
				Assert.Equal(rounded ? Color.Blue.ToArgb() : Color.Red.ToArgb(), result.GetPixel(0, 0).ToArgb());
				Assert.Equal(Color.Red.ToArgb(), result.GetPixel(100, 100).ToArgb());
			}
		}

		/// <summary>A processor over the whole picture: no crop, no resizing.</summary>
		private static Processor Plain(Bitmap picture)
		{
			// No crop and no resizing, so output coordinates match input ones.
			var processor = new Processor(picture) { ApplyCropRectangle = false, ResizingEnabled = false };
			// The rectangle is assigned to itself after the flags are set, so its setter runs with
			// them in place.
			processor.FaceRectangle = processor.FaceRectangle;
			return processor;
		}
	}
}
