using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mars.quariVia.Core
{
	/// <summary>A second window that shows the frames of the live view, scaled to fit.</summary>
	public class SecondaryViewForm : Form
	{
		private readonly PictureBox picture;

		public SecondaryViewForm()
		{
			picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Black };
			Controls.Add(picture);
			ClientSize = new Size(480, 360);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.WindowsDefaultLocation;
			Text = "quariVia";
		}

		/// <summary>Shows a copy of the frame; may be called from any thread.</summary>
		public void ShowFrame(Bitmap frame)
		{
			if(IsDisposed || !IsHandleCreated)
				return;
			var copy = new Bitmap(frame);
			BeginInvoke(new Action(() =>
			{
				var old = picture.Image;
				picture.Image = copy;
				if(old != null)
					old.Dispose();
			}));
		}
	}
}
