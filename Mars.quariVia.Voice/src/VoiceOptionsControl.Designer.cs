namespace Mars.quariVia.Voice
{
	partial class VoiceOptionsControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VoiceOptionsControl));
			this.lblWarning = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.cmbUpdateAeAf = new System.Windows.Forms.ComboBox();
			this.cmbCaptureToFile = new System.Windows.Forms.ComboBox();
			this.cmbCaptureToTwain = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbControlSwitch = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.chkRunning = new System.Windows.Forms.CheckBox();
			this.linkOpenCpl = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// lblWarning
			// 
			this.lblWarning.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			resources.ApplyResources(this.lblWarning, "lblWarning");
			this.lblWarning.Name = "lblWarning";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// cmbUpdateAeAf
			// 
			this.cmbUpdateAeAf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUpdateAeAf.FormattingEnabled = true;
			resources.ApplyResources(this.cmbUpdateAeAf, "cmbUpdateAeAf");
			this.cmbUpdateAeAf.Name = "cmbUpdateAeAf";
			this.cmbUpdateAeAf.SelectedIndexChanged += new System.EventHandler(this.cmbUpdateAeAf_SelectedIndexChanged);
			// 
			// cmbCaptureToFile
			// 
			this.cmbCaptureToFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCaptureToFile.FormattingEnabled = true;
			resources.ApplyResources(this.cmbCaptureToFile, "cmbCaptureToFile");
			this.cmbCaptureToFile.Name = "cmbCaptureToFile";
			this.cmbCaptureToFile.SelectedIndexChanged += new System.EventHandler(this.cmbCaptureToFile_SelectedIndexChanged);
			// 
			// cmbCaptureToTwain
			// 
			this.cmbCaptureToTwain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCaptureToTwain.FormattingEnabled = true;
			resources.ApplyResources(this.cmbCaptureToTwain, "cmbCaptureToTwain");
			this.cmbCaptureToTwain.Name = "cmbCaptureToTwain";
			this.cmbCaptureToTwain.SelectedIndexChanged += new System.EventHandler(this.cmbCaptureToTwain_SelectedIndexChanged);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// cmbControlSwitch
			// 
			this.cmbControlSwitch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbControlSwitch.FormattingEnabled = true;
			resources.ApplyResources(this.cmbControlSwitch, "cmbControlSwitch");
			this.cmbControlSwitch.Name = "cmbControlSwitch";
			this.cmbControlSwitch.SelectedIndexChanged += new System.EventHandler(this.cmbControlSwitch_SelectedIndexChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// chkRunning
			// 
			resources.ApplyResources(this.chkRunning, "chkRunning");
			this.chkRunning.Name = "chkRunning";
			this.chkRunning.UseVisualStyleBackColor = true;
			this.chkRunning.CheckedChanged += new System.EventHandler(this.chkRunning_CheckedChanged);
			// 
			// linkOpenCpl
			// 
			resources.ApplyResources(this.linkOpenCpl, "linkOpenCpl");
			this.linkOpenCpl.Name = "linkOpenCpl";
			this.linkOpenCpl.TabStop = true;
			this.linkOpenCpl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOpenCpl_LinkClicked);
			// 
			// VoiceOptionsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.linkOpenCpl);
			this.Controls.Add(this.lblWarning);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.cmbUpdateAeAf);
			this.Controls.Add(this.cmbCaptureToFile);
			this.Controls.Add(this.cmbCaptureToTwain);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cmbControlSwitch);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.chkRunning);
			this.Name = "VoiceOptionsControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblWarning;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cmbUpdateAeAf;
		private System.Windows.Forms.ComboBox cmbCaptureToFile;
		private System.Windows.Forms.ComboBox cmbCaptureToTwain;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbControlSwitch;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkRunning;
		private System.Windows.Forms.LinkLabel linkOpenCpl;
	}
}
