/*
 * Lets the user turn voice control on or off and choose its command options. On load it takes the
 * shared listener, fills the four combo boxes from the listener's and CommandInfo's choice lists,
 * binds each control to a saved setting and restores its value, then disables everything and shows
 * the warning if speech recognition is unavailable. Each combo change passes the selected item to
 * the listener, and the check box sets the listener's Running state and enables the combos to
 * match.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Mars.Common.Tools;


namespace Mars.quariVia.Voice
{
	public partial class VoiceOptionsControl : UserControl
	{
		private QuariViaCommandListener listener;


		public VoiceOptionsControl()
		{
			InitializeComponent();
		}


		protected override void OnLoad(EventArgs e)
		{
			InitListener();
			// Items must be present before BindToSettings assigns each SelectedIndex, because an
			// index past the item count throws. InitListener runs first because those assignments
			// raise SelectedIndexChanged, which passes the restored choices to the listener.
			InitControls();
			BindToSettings();
			// Runs last so that a missing recognizer overrides whatever the saved settings just
			// enabled.
			CheckSupported();
		}


		private void InitListener()
		{
			// In the designer the listener stays null, and the handlers below leave it alone.
			if (DesignMode)
				return;

			listener = QuariViaCommandListener.Instance;
		}


		private void InitControls()
		{
			cmbControlSwitch.Items.AddRange(QuariViaCommandListener.ControlSwitches);

			cmbCaptureToTwain.Items.AddRange(CommandInfo.CaptureToTwainChoices.Select(c => c.Name).ToArray());
			cmbCaptureToFile.Items.AddRange(CommandInfo.CaptureToFileChoices.Select(c => c.Name).ToArray());
			cmbUpdateAeAf.Items.AddRange(CommandInfo.UpdateAeAfChoices.Select(c => c.Name).ToArray());
		}


		private void BindToSettings()
		{
			var binder = new SettingsBinder(Settings.Default);

			binder.AddBinging(chkRunning, "Checked", "VoiceControlEnabled");
			chkRunning.Checked = Settings.Default.VoiceControlEnabled;
			// Called directly because assigning Checked raises CheckedChanged only when the value
			// actually changes.
			EnableControls(Settings.Default.VoiceControlEnabled);
			
			binder.AddBinging(cmbControlSwitch, "SelectedIndex", "ControlSwitch");
			cmbControlSwitch.SelectedIndex = Settings.Default.ControlSwitch;

			binder.AddBinging(cmbCaptureToTwain, "SelectedIndex", "CaptureToTwain");
			cmbCaptureToTwain.SelectedIndex = Settings.Default.CaptureToTwain;

			binder.AddBinging(cmbCaptureToFile, "SelectedIndex", "CaptureToFile");
			cmbCaptureToFile.SelectedIndex = Settings.Default.CaptureToFile;

			binder.AddBinging(cmbUpdateAeAf, "SelectedIndex", "UpdateAeAf");
			cmbUpdateAeAf.SelectedIndex = Settings.Default.UpdateAeAf;
		}


		private void CheckSupported()
		{
			if (!QuariViaCommandListener.SpeechRecognitionAvailable)
			{
				Settings.Default.VoiceControlEnabled = false;
				
				EnableControls(false);
				chkRunning.Enabled = false;
				lblWarning.Visible = true;
			}
		}


		private void chkRunning_CheckedChanged(object sender, EventArgs e)
		{
			if (listener == null)
				return;
			listener.Running = chkRunning.Checked;
			// Reads Running back from the listener rather than the check box, so the combos follow
			// the listener's value after the assignment.
			EnableControls(listener.Running);
		}


		private void EnableControls(bool enabled)
		{
			cmbControlSwitch.Enabled =
			cmbCaptureToTwain.Enabled =
			cmbCaptureToFile.Enabled =
			cmbUpdateAeAf.Enabled = enabled;
		}


		private void cmbControlSwitch_SelectedIndexChanged(object sender, EventArgs e)
		{
			listener?.SetControlSwitch((string) cmbControlSwitch.SelectedItem);
		}


		private void cmbCaptureToTwain_SelectedIndexChanged(object sender, EventArgs e)
		{
			listener?.SetCaptureToTwainChoices((string) cmbCaptureToTwain.SelectedItem);
		}


		private void cmbCaptureToFile_SelectedIndexChanged(object sender, EventArgs e)
		{
			listener?.SetCaptureToFileChoices((string) cmbCaptureToFile.SelectedItem);
		}


		private void cmbUpdateAeAf_SelectedIndexChanged(object sender, EventArgs e)
		{
			listener?.SetUpdateAeAfChoices((string) cmbUpdateAeAf.SelectedItem);
		}


		private void linkOpenCpl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OSUtils.OpenSapiCpl();
		}
	}
}
