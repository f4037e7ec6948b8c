/*
 * Tests the ID photo batch worker with a scripted processor in place of face detection, then once
 * through the example program on real photos. Each source file in the in folder is named after the
 * result the scripted processor returns for it, so a test's expectations can be read from the
 * names. The worker sends converted results to out and other sources to rest, and reports through
 * its Completed, FileError and QueryFileOverwrite events and its counters. Each test instance
 * works under its own random temporary root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IDPhotoProcessor;
using ImageProcessorModule;
using Mars.Tests.Processing;
using Xunit;

namespace Mars.Tests.IDPhotos
{
	public class WorkerTests
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>
		/// Handed to Worker.Parameters by Create, so it must be set before Create is called.
		/// </summary>
		private bool removeSource;

		/// <summary>
		/// Given to the Worker as both its processor and its converter.
		/// </summary>
		private class Scripted : IImageProcessor, IImageFormatConverter
		{
			/// <summary>
			/// Maps a file name without extension to a result; Create supplies a parsing default
			/// when this is still null.
			/// </summary>
			public Func<string, ImageProcessorResult> Result;
			public int Calls;

			public ImageProcessorResult Process(string fileName)
			{
				Calls++;
				return Result(Path.GetFileNameWithoutExtension(fileName));
			}

			public string Convert(string fileName)
			{
				// Appends to the text and renames the file with .out, so HumanFace.png becomes
				// HumanFace.png.out holding "HumanFace.png converted".
				File.AppendAllText(fileName, " converted");
				File.Move(fileName, fileName + ".out");
				return fileName + ".out";
			}
		}

		/// <summary>Source files named after the result the processor gives for them.</summary>
		private Worker Create(Scripted scripted, params string[] names)
		{
			foreach(var folder in new[] { "in", "out", "rest" })
				Directory.CreateDirectory(Path.Combine(root, folder));
			var files = names.Select(n => Path.Combine(root, "in", n + ".png")).ToArray();
			foreach(var file in files)
				File.WriteAllText(file, Path.GetFileName(file));
			// The default parses the name as an ImageProcessorResult; trimming a trailing 2 lets
			// HumanFace2 parse as HumanFace, so a name can appear twice. A result set before
			// Create is kept.
			scripted.Result = scripted.Result ?? (name => (ImageProcessorResult)Enum.Parse(typeof(ImageProcessorResult), name.TrimEnd('2')));
			return new Worker(new Worker.Parameters(files, Path.Combine(root, "out"), Path.Combine(root, "rest"), removeSource, false), scripted, scripted);
		}

		private string[] Names(string folder)
		{
			// Sorted, so the assertions do not depend on the order in which the file system lists
			// files.
			return Directory.GetFiles(Path.Combine(root, folder)).Select(Path.GetFileName).OrderBy(n => n).ToArray();
		}

		[Fact]
		public void FacesAreConvertedAndTheRestMovedAndCounted()
		{
			var worker = Create(new Scripted(), "HumanFace", "PetFace", "NotAFace", "Skip");
			bool? completed = null;
			worker.Completed += (s, e) => completed = e.Data;

			worker.Execute();

			Assert.True(completed);
			// Skip is counted with the canceled files, as the third counter shows.
			Assert.Equal(new[] { 2, 1, 1 }, new[] { worker.SuccessCount, worker.FaceNotFoundCount, worker.CanceledCount });
			Assert.Equal(new[] { "HumanFace.png.out", "PetFace.png.out" }, Names("out"));
			Assert.Equal(new[] { "NotAFace.png", "Skip.png" }, Names("rest"));
		}

		/// <summary>
		/// result: Canceled parses to the Canceled result and stops the batch, so HumanFace2 is
		/// never processed and there are two calls. error: the processor throws for Canceled and
		/// the handler sets Cancel, with the same outcome. error-ignored: Cancel stays false, all
		/// three files are processed, the failing one counts as canceled and Completed reports
		/// true.
		/// </summary>
		[Theory]
		[InlineData("result", 1, 2, false, 2)]
		[InlineData("error", 1, 2, false, 2)]
		[InlineData("error-ignored", 2, 1, true, 3)]
		public void CanceledResultOrCanceledErrorStopsTheBatch(string how, int success, int canceled, bool completed, int calls)
		{
			var scripted = new Scripted();
			var worker = Create(scripted, "HumanFace", "Canceled", "HumanFace2");
			if(how != "result")
			{
				// Replaces the parsing default after Create, so reading Canceled fails with an
				// IOException that the FileError handler receives.
				scripted.Result = name =>
				{
					if(name == "Canceled")
						throw new IOException("unreadable");
					return ImageProcessorResult.HumanFace;
				};
				worker.FileError += (s, e) => e.Cancel = how == "error";
			}
			bool? done = null;
			worker.Completed += (s, e) => done = e.Data;

			worker.Execute();

			Assert.Equal(completed, done);
			Assert.Equal(new[] { success, canceled, calls }, new[] { worker.SuccessCount, worker.CanceledCount, scripted.Calls });
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void AnExistingResultIsReplacedOnlyWhenTheHandlerAgrees(bool overwrite)
		{
			var worker = Create(new Scripted(), "HumanFace");
			// The name the converter will produce for HumanFace.png, written in advance so that
			// the worker meets an existing result.
			var existing = Path.Combine(root, "out", "HumanFace.png.out");
			File.WriteAllText(existing, "old");
			worker.QueryFileOverwrite += (s, e) => e.ShouldOverwrite = overwrite;

			worker.Execute();

			Assert.Equal(overwrite ? "HumanFace.png converted" : "old", File.ReadAllText(existing));
			Assert.Equal(overwrite ? 1 : 0, worker.SuccessCount);
			Assert.Equal(overwrite ? 0 : 1, worker.CanceledCount);
			// When replacement is declined, the old file stays, the source moves to rest and is
			// counted as canceled.
			Assert.Equal(overwrite ? new string[0] : new[] { "HumanFace.png" }, Names("rest"));
		}

		[Fact]
		public void AFileThatCannotTakeItsPlaceStaysWhereItWas()
		{
			removeSource = true;
			var worker = Create(new Scripted(), "HumanFace", "NotAFace");
			var existing = Path.Combine(root, "rest", "NotAFace.png");
			File.WriteAllText(existing, "old");
			// Without the out folder, the converted HumanFace result has nowhere to go and raises
			// a FileError, while NotAFace meets an existing file in rest; both sources must stay
			// in in although removeSource is set.
			Directory.Delete(Path.Combine(root, "out"));
			var errors = new List<string>();
			worker.FileError += (s, e) => errors.Add(Path.GetFileName(e.FileName));

			worker.Execute();

			Assert.Equal(new[] { "HumanFace.png" }, errors);
			Assert.Equal(new[] { "HumanFace.png", "NotAFace.png" }, Names("in"));
			Assert.Equal("old", File.ReadAllText(existing));
			Assert.Equal(1, worker.FaceNotFoundCount);
		}

		[Fact]
		public void ExampleCropsTwoPortraitsAndSetsTheFacelessPictureAside()
		{
			Directory.CreateDirectory(Path.Combine(root, "in"));
			File.Copy(Path.Combine(Photos.Folder, "astronaut.png"), Path.Combine(root, "in", "first.png"));
			File.Copy(Path.Combine(Photos.Folder, "astronaut.png"), Path.Combine(root, "in", "second.png"));
			File.Copy(Path.Combine(Photos.Folder, "hubble_deep_field.jpg"), Path.Combine(root, "in", "sky.jpg"));
			var example = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IDPhotoExample.exe");
			// Each path is quoted, since the temporary root could contain spaces.
			var arguments = string.Join(" ", new[] { example, "in", "out", "rest" }.Select(a => "\"" + Path.Combine(root, a) + "\""));

			using(var process = Process.Start(new ProcessStartInfo("mono", arguments) { UseShellExecute = false }))
				process.WaitForExit();

			// The portraits come out as .jpg though their sources were .png, and the faceless
			// picture keeps its name in rest.
			Assert.Equal(new[] { "first.jpg", "second.jpg" }, Names("out"));
			Assert.Equal(new[] { "sky.jpg" }, Names("rest"));
		}
	}
}
