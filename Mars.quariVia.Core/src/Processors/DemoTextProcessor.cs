using System;
using System.Drawing;

namespace Mars.quariVia.Core.Processors
{
	/// <summary>Writes Text in rows across the image, as the demo mode marks its shots.</summary>
	public class DemoTextProcessor<TImageInfo> : BaseProcessor<TImageInfo>
	{
		public string Text { get; set; }

		public override void Process(ProcessorParam<TImageInfo> processorParam)
		{
			lock(SyncRoot)
			{
				if(string.IsNullOrEmpty(Text))
					return;
				ForEachImage(processorParam, image =>
				{
					using(var graphics = Graphics.FromImage(image))
					using(var font = new Font(FontFamily.GenericSansSerif, Math.Max(8, image.Width / 30f), FontStyle.Bold, GraphicsUnit.Pixel))
					using(var brush = new SolidBrush(Color.FromArgb(160, Color.White)))
					using(var shadow = new SolidBrush(Color.FromArgb(160, Color.Black)))
					{
						// Rows down the whole image, so that the text marks all of it.
						var size = graphics.MeasureString(Text, font, image.Width);
						for(var y = size.Height; y < image.Height; y += size.Height * 3)
						{
							var area = new RectangleF((image.Width - size.Width) / 2, y, size.Width + 1, size.Height + 1);
							graphics.DrawString(Text, font, shadow, new RectangleF(area.X + 2, area.Y + 2, area.Width, area.Height));
							graphics.DrawString(Text, font, brush, area);
						}
					}
					return image;
				});
			}
		}
	}
}
