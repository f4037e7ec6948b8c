using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace ImageProcessorModule
{
    /// <summary>
    /// Keeps a picture's file format and EXIF block (a JPEG's APP1 "Exif" segment) while the file
    /// is written anew, and then writes the file back in that format with the block.
    /// </summary>
    public class ExifTagsContainer
    {
        private const int JpegQuality = 95;

        private string fileName;
        private ImageFormat format;
        private byte[] exifSegment;

        public void LoadTags(string file)
        {
            var bytes = File.ReadAllBytes(file);
            using (var stream = new MemoryStream(bytes))
            using (var image = Image.FromStream(stream))
            {
                format = image.RawFormat;
            }
            fileName = file;
            exifSegment = FindExifSegment(bytes);
        }

        public void RestoreTags()
        {
            if (fileName == null)
                return;
            byte[] encoded;
            using (var source = new MemoryStream(File.ReadAllBytes(fileName)))
            using (var image = new Bitmap(source))
            {
                if (image.RawFormat.Equals(format) && exifSegment == null)
                    return;
                using (var target = new MemoryStream())
                {
                    if (format.Equals(ImageFormat.Jpeg))
                    {
                        var encoder = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                        using (var parameters = new EncoderParameters(1))
                        {
                            parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)JpegQuality);
                            image.Save(target, encoder, parameters);
                        }
                    }
                    else
                    {
                        image.Save(target, format);
                    }
                    encoded = target.ToArray();
                }
            }
            if (exifSegment != null && FindExifSegment(encoded) == null)
            {
                // The block goes right after the start-of-image marker.
                encoded = encoded.Take(2).Concat(exifSegment).Concat(encoded.Skip(2)).ToArray();
            }
            File.WriteAllBytes(fileName, encoded);
        }

        /// <summary>The whole APP1 segment holding EXIF data, marker included, or null.</summary>
        private static byte[] FindExifSegment(byte[] jpeg)
        {
            if (jpeg.Length < 4 || jpeg[0] != 0xFF || jpeg[1] != 0xD8)
                return null;
            int position = 2;
            // Segments follow one another up to the start of the scan (0xDA).
            while (position + 4 <= jpeg.Length && jpeg[position] == 0xFF && jpeg[position + 1] != 0xDA)
            {
                int length = (jpeg[position + 2] << 8) | jpeg[position + 3];
                if (jpeg[position + 1] == 0xE1 && length >= 8 && position + 2 + length <= jpeg.Length &&
                    jpeg.Skip(position + 4).Take(6).SequenceEqual(new byte[] { (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0 }))
                {
                    return jpeg.Skip(position).Take(length + 2).ToArray();
                }
                position += 2 + length;
            }
            return null;
        }
    }
}
