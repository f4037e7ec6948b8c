/*
 * Supplies one fixed still image as both preview and source for each processed frame. The image is
 * loaded once, from a file whose path is read from the application's registry key. If the path is
 * absent, the file is missing or loading throws, the error is logged and Process leaves the
 * parameters untouched.
 */
using System;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using Mars.Common;
using Mars.Common.Logging;

namespace Mars.quariVia.Core.Processors {
	public class StillPreviewProcessor<TImageInfo> : BaseProcessor<TImageInfo> {
		private const string StillPreview = "StillPreview";
		private readonly Bitmap image;
		public StillPreviewProcessor()
		{
			try {
				using (RegistryKey key = AppInfo.OpenAppRootKey()) {

					string filename = (string)key.GetValue(StillPreview);
					if (File.Exists(filename)) {
						try {
							// GDI+ may read the stream lazily, so the decoded picture is copied
							// into a bitmap of its own before the stream closes.
							using(FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
							using(Bitmap decoded = new Bitmap(fs)){
								image = new Bitmap(decoded);
							}
							Log.DebugFormat("Using still preview image from {0}", filename);
						} catch (Exception ex) {
							Log.Error(string.Format("Cann't load still preview image from {0} : {1}", filename, ex));
						}
					}
				}
			} catch (Exception ex) {
				Log.Error(string.Format("StillPreviewProcessor initialization failed: {0}", ex));
			}
		}

		private Bitmap CreateFrame() {
			return new Bitmap(image);
		}

		public override void Process(ProcessorParam<TImageInfo> processorParam) {
			lock (SyncRoot) {
				if(null != image) {
					// Each call makes a separate copy, so preview and source never share one
					// bitmap, and the cached image is never handed out.
					processorParam.Preview = CreateFrame();
					processorParam.Source = CreateFrame();
				}
			}
		}
	}
}
