/*
 * Edits the BackgroundCorrection library's settings in a modal dialog. The constructor copies the
 * stored values into the controls, and only the OK handler writes them back and saves; Cancel just
 * closes through its DialogResult. The mode combo's index is the stored Mode value, and the preset
 * combo holds CorrectionPreset objects whose Name is what gets stored.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BackgroundCorrection;

using CorrectionSettings = BackgroundCorrection.Properties.Settings;
using Resources = Mars.quariVia.Core.Properties.Resources;

namespace Mars.quariVia.Core
{
	/// <summary>
	/// The background correction's settings: on or off, its mode, its preset and whether the live
	/// view is corrected too. OK stores and saves them; Cancel leaves them as they were.
	/// </summary>
	public class BackgroundCorrectionForm : Form
	{
		private CheckBox chkEnabled;
		private ComboBox cmbMode;
		private ComboBox cmbPreset;
		private CheckBox chkProcessPreview;
		private Button btnOk;
		private Button btnCancel;

		public BackgroundCorrectionForm()
		{
			InitializeComponent();
			var settings = CorrectionSettings.Default;
			chkEnabled.Checked = settings.Enabled;
			// Clamps a stored Mode that lies outside the two items, so 5 selects index 1 and -1
			// selects index 0.
			cmbMode.SelectedIndex = Math.Min(Math.Max(settings.Mode, 0), cmbMode.Items.Count - 1);
			cmbPreset.Items.AddRange(CorrectionPreset.Presets.Cast<object>().ToArray());
			// The preset is found as the chain finds it; an unknown name shows the first.
			cmbPreset.SelectedIndex = Math.Max(0, cmbPreset.Items.IndexOf(CorrectionPreset.FindByName(settings.Preset)));
			chkProcessPreview.Checked = settings.ProcessPreview;
		}

		private void BtnOkClick(object sender, EventArgs e)
		{
			var settings = CorrectionSettings.Default;
			settings.Enabled = chkEnabled.Checked;
			settings.Mode = cmbMode.SelectedIndex;
			settings.Preset = ((CorrectionPreset)cmbPreset.SelectedItem).Name;
			settings.ProcessPreview = chkProcessPreview.Checked;
			settings.Save();
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.chkEnabled = new CheckBox { Name = "chkEnabled", Location = new Point(12, 12), Size = new Size(300, 22), Text = Resources.BackgroundCorrection_Enabled, TabIndex = 0 };
			var lblMode = new Label { AutoSize = true, Location = new Point(12, 47), Text = Resources.BackgroundCorrection_Mode };
			this.cmbMode = new ComboBox { Name = "cmbMode", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 44), Size = new Size(212, 21), TabIndex = 1 };
			// In the order of BackgroundCorrectionMode, whose value is the index.
			this.cmbMode.Items.AddRange(new object[] { Resources.BackgroundCorrection_AutomatedNormalization, Resources.BackgroundCorrection_GainedWhitebalance });
			var lblPreset = new Label { AutoSize = true, Location = new Point(12, 77), Text = Resources.BackgroundCorrection_Preset };
			this.cmbPreset = new ComboBox { Name = "cmbPreset", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 74), Size = new Size(212, 21), TabIndex = 2 };
			this.chkProcessPreview = new CheckBox { Name = "chkProcessPreview", Location = new Point(12, 104), Size = new Size(300, 22), Text = Resources.BackgroundCorrection_ProcessPreview, TabIndex = 3 };
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(156, 140);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(237, 140);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// BackgroundCorrectionForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(324, 177);
			this.Controls.AddRange(new Control[] { this.chkEnabled, lblMode, this.cmbMode, lblPreset, this.cmbPreset, this.chkProcessPreview, this.btnOk, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BackgroundCorrectionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Resources.BackgroundCorrection_Title;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
