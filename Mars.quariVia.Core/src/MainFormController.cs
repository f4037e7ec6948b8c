using System;
using System.Drawing;
using System.Windows.Forms;
using ImageProcessorModule;
using Mars.quariVia.Core.Interfaces;
using Mars.quariVia.Voice;

namespace Mars.quariVia.Core
{
	/// <summary>
	/// What the main window does beside the camera: capturing with the password check and the
	/// spoken countdown, the status bar, the processing settings, the secondary view, the update
	/// check, the voice commands, the overlays and the window's place.
	/// </summary>
	public class MainFormController
	{
		private readonly IMainForm form;
		private readonly OverlayController overlays;
		private SecondaryViewForm secondaryView;
		private bool capturing;

		public event Action<bool> SecondaryViewStateChanged = _ => { };

		public MainFormController(IMainForm form)
		{
			this.form = form;
			overlays = new OverlayController(form);
			form.LiveViewUpdated += frame =>
			{
				var view = secondaryView;
				if(view != null)
					view.ShowFrame(frame);
			};
		}

		/// <summary>
		/// Asks for the password when the settings are locked, counts down aloud when the
		/// informant is on, then lets the window capture. A second call while one runs is ignored.
		/// </summary>
		public void CaptureImage(ApplicationMode mode)
		{
			if(capturing || !form.CheckPassword())
				return;
			capturing = true;
			if(Informant.Enabled && Informant.Available)
				Informant.Instance.Execute();
			if(form.CaptureImage(mode))
				CommandCompleted();
		}

		public void CommandCompleted()
		{
			capturing = false;
			if(Informant.Available)
				Informant.Instance.Reset();
		}

		public void UpdateCommonStatusBar()
		{
			var statusBar = form as ICommonStatusBarForm;
			if(statusBar == null)
				return;
			var processing = ImageProcessorModule.Properties.Settings.Default;
			statusBar.ShotSizeStatus.Text = processing.ResizingEnabled ? SizeText(processing.ResultSize) : Properties.Resources.StatusBar_ShotSize;
			statusBar.ShotSizeStatus.ToolTipText = Properties.Resources.StatusBar_ShotSizeToolTip;

			var preview = form.LastPreviewFrameSize;
			var known = form.IsCameraConnected && preview.Width > 0 && preview.Height > 0;
			statusBar.PreviewSizeStatus.Text = known ? SizeText(preview) : Properties.Resources.StatusBar_PreviewSize;
			statusBar.PreviewSizeStatus.ToolTipText = Properties.Resources.StatusBar_PreviewSizeToolTip;
			statusBar.PreviewScaleStatus.Text = known ? string.Format("{0}%", Math.Round(100.0 * Math.Min(form.LiveViewSize.Width / (double)preview.Width, form.LiveViewSize.Height / (double)preview.Height))) : Properties.Resources.StatusBar_PreviewScale;
			statusBar.PreviewScaleStatus.ToolTipText = Properties.Resources.StatusBar_PreviewScaleToolTip;
		}

		private static string SizeText(Size size)
		{
			return string.Format("{0} x {1}", size.Width, size.Height);
		}

		/// <summary>Opens the processing dialog on its test image.</summary>
		public void ConfigureImageProcessor()
		{
			ImageProcessor.Configure();
		}

		public void ShowSecondaryView()
		{
			if(secondaryView == null)
			{
				secondaryView = new SecondaryViewForm();
				secondaryView.FormClosed += (s, e) =>
				{
					// Closed by the user: remembered as hidden.
					if(secondaryView != null)
						CloseSecondaryView(true);
				};
				secondaryView.Show(form);
			}
			Properties.Settings.Default.SecondaryViewVisible = true;
			Properties.Settings.Default.Save();
			SecondaryViewStateChanged(true);
		}

		/// <summary>Closes the secondary view; remembers it as hidden only when rememberHidden.</summary>
		public void CloseSecondaryView(bool rememberHidden)
		{
			var view = secondaryView;
			secondaryView = null;
			if(view != null && !view.IsDisposed)
				view.Close();
			if(rememberHidden)
			{
				Properties.Settings.Default.SecondaryViewVisible = false;
				Properties.Settings.Default.Save();
			}
			SecondaryViewStateChanged(false);
		}

		/// <summary>The update check; at start-up it speaks only when an update is there.</summary>
		public void CheckUpdate(bool atStartup)
		{
			UpdateChecker.Check(form, atStartup);
		}

		/// <summary>The voice commands act on the window when its matching button is enabled.</summary>
		public void SubscribeToVoiceEvents()
		{
			if(!QuariViaCommandListener.SpeechRecognitionAvailable)
				return;
			var listener = QuariViaCommandListener.Instance;
			listener.CaptureToTwain += (s, e) => OnWindowThread(() =>
			{
				if(form.IsCaptureToTwainEnabled)
					CaptureImage(ApplicationMode.TwainCapture);
			});
			listener.CaptureToFile += (s, e) => OnWindowThread(() =>
			{
				if(form.IsCaptureToFileEnabled)
					CaptureImage(ApplicationMode.File);
			});
			listener.UpdateAeAf += (s, e) => OnWindowThread(() =>
			{
				if(form.IsUpdateAeAfEnabled)
					form.UpdateAeAf();
			});
		}

		private void OnWindowThread(Action action)
		{
			if(form.InvokeRequired)
				form.BeginInvoke(action, null);
			else
				action();
		}

		/// <summary>Once the window is on screen: the overlays of the settings are drawn.</summary>
		public void FormShown()
		{
			overlays.Apply();
		}

		/// <summary>Keeps the window's state, and its place and size while it is neither minimised nor maximised.</summary>
		public void StoreWindowProperties()
		{
			var settings = form.Settings;
			if(form.WindowState == FormWindowState.Normal)
			{
				settings.MainFormLocation = form.Location;
				settings.MainFormSize = form.Size;
			}
			if(form.WindowState != FormWindowState.Minimized)
				settings.MainFormWindowState = form.WindowState;
		}
	}
}
