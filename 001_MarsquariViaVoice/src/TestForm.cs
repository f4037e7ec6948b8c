using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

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
			QuariViaCommandListener.Instance.CaptureToTwain += (s, ea) => EmulateCommand(btnCaptureToTwain);
			QuariViaCommandListener.Instance.CaptureToFile += (s, ea) => EmulateCommand(btnCaptureToFile);
			QuariViaCommandListener.Instance.UpdateAeAf += (s, ea) => EmulateCommand(btnUpdateAeAf);
		}

		protected override void OnClosed(System.EventArgs e)
		{
		}

		/// <summary>
		/// Keeps the original color so the button goes back to it after the five-second highlight.
		/// </summary>
		private void EmulateCommand(Button button)
		{
			Color c = button.BackColor;
			button.BackColor = Color.ForestGreen;
			Thread.Sleep(5000);
			button.BackColor = c;
		}
	}
}
