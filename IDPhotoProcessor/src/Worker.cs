/*
 * Runs a batch of image files through a face processor one file at a time. Each source is first
 * copied into a random temporary folder, so the processor and converter only see copies.
 * Recognized faces are converted and placed in the destination folder, and other files may go to
 * an unprocessed folder. Events report progress, errors and completion, and event handlers decide
 * on overwrites and on whether an error stops the batch. After Execute, the three counters hold
 * the outcome, and any file never counted is added to CanceledCount.
 */
using System;
using System.IO;
using ImageProcessorModule;
using Mars.Common.Logging;
using Mars.Common.Tools;

namespace IDPhotoProcessor {
	public class Worker {
		private readonly IImageProcessor imageProcessor;
		private readonly IImageFormatConverter converter;
		private readonly Parameters parameters;

		/// <summary>
		/// These counters are reset at the start of each Execute and are meant to be read after it
		/// returns.
		/// </summary>
		internal int SuccessCount { get; private set; }
		internal int CanceledCount { get; private set; }
		internal int FaceNotFoundCount { get; private set; }

		public class Parameters {
			public string[] Files { get; private set; }
			public string Destination { get; private set; }
			public string UnprocessedDestination { get; private set; }
			public bool RemoveSource { get; private set; }
			public bool RemoveToRecycle { get; private set; }

			/// <summary>
			/// When this is false, files that are not processed stay where they are, but they are
			/// still counted.
			/// </summary>
			public bool MoveUnprocessed => !UnprocessedDestination.IsNullOrEmpty();

			public Parameters(string[] files, string destination, string unprocessedDestination, bool removeSource, bool removeToRecycle) {
				Files = files;
				Destination =  destination;
				UnprocessedDestination = unprocessedDestination;
				RemoveSource = removeSource;
				RemoveToRecycle = removeToRecycle;
			}
		}

		public Worker(Parameters parameters, IImageProcessor imageProcessor, IImageFormatConverter converter) {
			this.parameters = parameters;
			this.converter = converter;
			this.imageProcessor = imageProcessor;
		}

		public void Execute() {
			var success = true;

			SuccessCount = 0;
			FaceNotFoundCount = 0;
			CanceledCount = 0;

			try {
				// A new random folder is made for each run. It is deleted recursively after the
				// loop, and is left behind if an exception reaches the outer catch.
				var tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
				Directory.CreateDirectory(tempDir);

				var fileCount = 1;
				foreach (var sourceFile in parameters.Files) {
					OnFileProcessing(fileCount);
					try {
						success = ProcessFile(tempDir, sourceFile);
					} catch (Exception e) {
						// An error stops the batch only if a FileError handler sets Cancel.
						// Otherwise the next file runs, and the failed file is later counted as
						// canceled.
						if (OnFileError(sourceFile, e)) {
							success = false;
						}
					}

					if (!success) break;

					fileCount++;
					// This is raised after the increment, so after the first file FileProcessed
					// carries 2, while FileProcessing for that file carried 1.
					OnFileProcessed(fileCount);
				}

				Directory.Delete(tempDir, true);
			} catch (Exception e) {
				OnProcessingError(e);
			}

			// Example: with 5 files, 2 successes and 1 without a face, then a cancel on the fourth
			// file, the total is 3, so CanceledCount gains 2.
			CountUnprocessedFiles();
			OnCompleted(success);
		}

		private bool ProcessFile(string tempDir, string sourceFile) {
			var success = true;
			var tempFile = IOUtils.CombinePath(tempDir, Path.GetFileName(sourceFile));
			// Overwrite is allowed because sources from different folders can share a file name
			// inside the one temp folder.
			File.Copy(sourceFile, tempFile, true);

			var result = ProcessImage(tempFile);
			if (ShouldProceedWithResult(result)) {
				// The path returned by the converter, not tempFile, gives the destination file
				// name, so the converter decides the output name and extension.
				var processedFile = converter.Convert(tempFile);
				ProceedWithProcessedFile(sourceFile, processedFile, result);
			} else {
				switch (result) {
					case ImageProcessorResult.NotAFace :
						MoveUnprocessedFile(sourceFile);
						UpdateCounters(result);
						break;
					// Only this case returns false, and that makes Execute stop the whole batch.
					case ImageProcessorResult.Canceled :
						success = false;
						break;
					// Any other result is treated as a failure: the file is moved aside and
					// counted as canceled.
					default :
						MoveUnprocessedFile(sourceFile);
						CanceledCount++;
						break;
				}
				// Only rejected copies are deleted here; files left after conversion are removed
				// along with the temp folder.
				File.Delete(tempFile);
			}
			return success;
		}

		private void MoveUnprocessedFile(string sourceFile) {
			if (!parameters.MoveUnprocessed) return;
			var destFile = IOUtils.CombinePath(parameters.UnprocessedDestination, Path.GetFileName(sourceFile));
			// If the target exists and the overwrite query says no, the source stays where it is.
			if (File.Exists(destFile) && ShouldOverwriteFile(destFile)) {
				DeleteFile(destFile);
				MoveFile(sourceFile, destFile);
			} else if (!File.Exists(destFile)) {
				MoveFile(sourceFile, destFile);
			}
		}

		/// <summary>
		/// This copies rather than moves. The source is removed only when RemoveSource is set, and
		/// then through DeleteFile.
		/// </summary>
		private void MoveFile(string sourceFile, string destFile) {
			File.Copy(sourceFile, destFile);
			if (parameters.RemoveSource) {
				DeleteFile(sourceFile);
			}
		}

		private void ProceedWithProcessedFile(string sourceFile, string tempFile, ImageProcessorResult result) {
			var destFile = IOUtils.CombinePath(parameters.Destination, Path.GetFileName(tempFile));
			if (!File.Exists(destFile)) {
				MoveFiles(sourceFile, tempFile, destFile);
				UpdateCounters(result);
			} else {
				// If the overwrite is declined, a recognized face is counted as canceled and its
				// source is sent to the unprocessed folder.
				if (ShouldOverwriteFile(destFile)) {
					DeleteFile(destFile);
					MoveFiles(sourceFile, tempFile, destFile);
					UpdateCounters(result);
				} else {
					File.Delete(tempFile);
					CanceledCount++;
					MoveUnprocessedFile(sourceFile);
				}
			}
		}

		private ImageProcessorResult ProcessImage(string tempFile) {
			return imageProcessor.Process(tempFile);
		}

		private static bool ShouldProceedWithResult(ImageProcessorResult result) {
			return result == ImageProcessorResult.HumanFace || result == ImageProcessorResult.PetFace;
		}

		#region EventHandlers
		public event EventHandler<EventArgs<int>> FileProcessing;
		public event EventHandler<EventArgs<int>> FileProcessed;
		public event EventHandler<FileErrorEventArgs> FileError;
		public event EventHandler<EventArgs<string>> ProcessingError;
		public event EventHandler<EventArgs<bool>> Completed;

		private void OnFileProcessing(int fileCount) {
			FileProcessing.RaiseSafe(this, new EventArgs<int> { Data = fileCount });
		}

		private void OnFileProcessed(int fileCount) {
			FileProcessed.RaiseSafe(this, new EventArgs<int>{ Data = fileCount });
		}

		/// <summary>
		/// The log keeps the full exception, while handlers receive only its message.
		/// </summary>
		private bool OnFileError(string fileName, Exception exception) {
			var message = $"File error: {exception}";
			Log.Error(message);
			var args = new FileErrorEventArgs {
				FileName = fileName, 
				Error = exception.Message,
				Cancel = false
			}; 
			FileError.RaiseSafe(this, args);
			return args.Cancel;
		}

		private void OnProcessingError(Exception exception) {
			var message = $"Processing error: {exception}";
			Log.Error(message);
			ProcessingError.RaiseSafe(this, new EventArgs<string>() { Data = exception.Message });
		}

		private void OnCompleted(bool success) {
			Completed.RaiseSafe(this, new EventArgs<bool> { Data = success });
		}

		public class FileErrorEventArgs : System.EventArgs {
			public string FileName { get; set; }
			public string Error { get; set; }
			public bool Cancel { get; set; }
		}


		public event EventHandler<FileOverwriteEventArgs> QueryFileOverwrite;

		public class FileOverwriteEventArgs : System.EventArgs {
			public string FileName { get; set; }
			public bool ShouldOverwrite { get; set; }
		}

		private bool ShouldOverwriteFile(string destFile) {
			// This defaults to false, so unless a handler answers yes, existing files are never
			// replaced.
			var args = new FileOverwriteEventArgs { FileName = destFile, ShouldOverwrite = false };
			QueryFileOverwrite.RaiseSafe(this, args);
			return args.ShouldOverwrite;
		}

		private void MoveFiles(string sourceFile, string tempFile, string destFile) {
			// The source is removed only once the converted file is in place, and not when it was
			// the replaced destination file itself.
			var removeSource = parameters.RemoveSource && File.Exists(sourceFile);
			File.Move(tempFile, destFile);
			if (removeSource) {
				DeleteFile(sourceFile);
			}
		}

		private void DeleteFile(string path) {
			// Temp copies are removed with File.Delete elsewhere, so only sources and replaced
			// targets can go to the recycle bin.
			if (parameters.RemoveToRecycle) {
				IOUtils.MoveToRecycleBin(path);
			} else {
				File.Delete(path);
			}
		}

		/// <summary>
		/// HumanFace and PetFace both count as success; the PetFace case does the same as the
		/// default case.
		/// </summary>
		private void UpdateCounters(ImageProcessorResult result) {
			switch (result) {
				case ImageProcessorResult.NotAFace :
					FaceNotFoundCount++;
					break;
				case ImageProcessorResult.PetFace:
					SuccessCount++;
					break;
				default :
					SuccessCount++;
					break;
			}
		}

		private void CountUnprocessedFiles() {
			var totalCount = SuccessCount + CanceledCount + FaceNotFoundCount;
			// This catches files skipped after a cancel and files whose errors were not canceled,
			// since neither case updates a counter.
			if (totalCount < parameters.Files.Length) {
				CanceledCount += parameters.Files.Length - totalCount;
			}
		}
		#endregion
	}
}
