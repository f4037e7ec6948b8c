using System;
using System.Windows.Forms;
using System.Drawing;
using Mars.Common.Tools;

namespace Mars.quariVia.Voice
{
	public partial class TestForm : Form
	{
		/// <summary>
		/// Test window that flashes a button whenever the listener raises the matching voice
		/// command event.
		/// </summary>
		public TestForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad(System.EventArgs e)
		{
			QuariViaCommandListener.Instance.CaptureToTwain += OnCaptureToTwain;
			QuariViaCommandListener.Instance.CaptureToFile += OnCaptureToFile;
			QuariViaCommandListener.Instance.UpdateAeAf += OnUpdateAeAf;
		}

		protected override void OnClosed(System.EventArgs e)
		{
			QuariViaCommandListener.Instance.CaptureToTwain -= OnCaptureToTwain;
			QuariViaCommandListener.Instance.CaptureToFile -= OnCaptureToFile;
			QuariViaCommandListener.Instance.UpdateAeAf -= OnUpdateAeAf;
		}

		private void OnCaptureToTwain(object sender, EventArgs<string> e)
		{
			BeginInvoke(new Action<Button>(EmulateCommand), btnCaptureToTwain);
		}

		private void OnCaptureToFile(object sender, EventArgs<string> e)
		{
			BeginInvoke(new Action<Button>(EmulateCommand), btnCaptureToFile);
		}

		private void OnUpdateAeAf(object sender, EventArgs<string> e)
		{
			BeginInvoke(new Action<Button>(EmulateCommand), btnUpdateAeAf);
		}

		/// <summary>
		/// Runs on the window's thread, which the handlers above hand it to so the listener is not
		/// held up. Keeps the original color so the button goes back to it after the five-second
		/// highlight; a command that arrives while its button is lit leaves it as it is.
		/// </summary>
		private void EmulateCommand(Button button)
		{
			Color c = button.BackColor;
			if (c == Color.ForestGreen)
				return;
			button.BackColor = Color.ForestGreen;
			var timer = new Timer { Interval = 5000 };
			timer.Tick += (s, e) => { timer.Dispose(); button.BackColor = c; };
			timer.Start();
		}
	}
}
