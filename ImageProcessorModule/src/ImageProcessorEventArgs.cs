/*
 * Carries an ImageProcessor to event handlers; InstantProcessImage's handler calls SaveSettings on
 * it.
 */
using System;

namespace ImageProcessorModule
{
    public class ImageProcessorEventArgs : EventArgs
    {
        public ImageProcessor ImageProcessor { get; private set; }

        public ImageProcessorEventArgs(ImageProcessor imageProcessor)
        {
            this.ImageProcessor = imageProcessor;
        }
    }
}
