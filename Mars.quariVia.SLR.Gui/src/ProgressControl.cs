/*
 * Keeps one ProgressForm as a child of a parent form and keeps it centred on that parent. Init
 * must run before ShowProgressMessage or CloseProgressMessage, and DeInit unhooks the handlers and
 * disposes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mars.quariVia.SLR.Gui.Controls;


namespace Mars.quariVia.SLR.Gui
{
	internal static class ProgressControl
	{
		#region Form
		private static ProgressForm form;
		
		private static Form parent;

		internal static void Init (Form parentForm)
		{
			if (parentForm == null)
				throw new ArgumentNullException("parentForm");
			
			form = new ProgressForm {
				Parent = parentForm,
				Text = string.Empty,
				TabStop= false };
			form.Hide();
			form.SizeChanged += OnSizeChanged;
			parentForm.SizeChanged += OnSizeChanged;
			parent = parentForm;
		}
		
		internal static void DeInit()
		{
			if (parent != null) {
				parent.SizeChanged -= OnSizeChanged;
				parent = null;
			}

			if (form != null)
			{
				form.SizeChanged -= OnSizeChanged;
				form.Dispose();
				form = null;
			}
		}

		private static void OnSizeChanged(object sender, EventArgs e)
		{
			// Centring uses integer division: a parent 800 wide and 600 high with a 209x30 form
			// gives (295, 285).
			form.Location = new Point((parent.Width - form.Width)/2, (parent.Height - form.Height)/2);
		}
		#endregion
		
		#region Progress Message
		
		public static void ShowProgressMessage(string message)
		{
			form.Text = message;
			form.BringToFront();
			form.Show();
			// DoEvents processes queued messages so the message is painted before the caller's
			// work goes on.
			Application.DoEvents();
		}
		
		public static void CloseProgressMessage()
		{
			form.Hide();
			form.Text = string.Empty;
			form.SendToBack();
			Application.DoEvents();
		}
		#endregion
	}
}
