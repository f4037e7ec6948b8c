namespace Mars.quariVia.Voice
{
	partial class TestForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private VoiceOptionsControl voiceOptionsControl1;
		private System.Windows.Forms.Button btnCaptureToTwain;
		private System.Windows.Forms.Button btnCaptureToFile;
		private System.Windows.Forms.Button btnUpdateAeAf;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.voiceOptionsControl1 = new VoiceOptionsControl();
			this.btnCaptureToTwain = new System.Windows.Forms.Button();
			this.btnCaptureToFile = new System.Windows.Forms.Button();
			this.btnUpdateAeAf = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// voiceOptionsControl1
			// 
			this.voiceOptionsControl1.Location = new System.Drawing.Point(13, 62);
			this.voiceOptionsControl1.Name = "voiceOptionsControl1";
			this.voiceOptionsControl1.Size = new System.Drawing.Size(522, 309);
			this.voiceOptionsControl1.TabIndex = 1;
			// 
			// btnCaptureToTwain
			// 
			this.btnCaptureToTwain.Location = new System.Drawing.Point(506, 62);
			this.btnCaptureToTwain.Name = "btnCaptureToTwain";
			this.btnCaptureToTwain.Size = new System.Drawing.Size(130, 23);
			this.btnCaptureToTwain.TabIndex = 2;
			this.btnCaptureToTwain.Text = "TWAIN";
			this.btnCaptureToTwain.UseVisualStyleBackColor = true;
			// 
			// btnCaptureToFile
			// 
			this.btnCaptureToFile.Location = new System.Drawing.Point(506, 91);
			this.btnCaptureToFile.Name = "btnCaptureToFile";
			this.btnCaptureToFile.Size = new System.Drawing.Size(130, 23);
			this.btnCaptureToFile.TabIndex = 3;
			this.btnCaptureToFile.Text = "File";
			this.btnCaptureToFile.UseVisualStyleBackColor = true;
			// 
			// btnUpdateAeAf
			// 
			this.btnUpdateAeAf.Location = new System.Drawing.Point(506, 120);
			this.btnUpdateAeAf.Name = "btnUpdateAeAf";
			this.btnUpdateAeAf.Size = new System.Drawing.Size(130, 23);
			this.btnUpdateAeAf.TabIndex = 4;
			this.btnUpdateAeAf.Text = "Update AE/AF";
			this.btnUpdateAeAf.UseVisualStyleBackColor = true;
			// 
			// TestForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(724, 469);
			this.Controls.Add(this.btnUpdateAeAf);
			this.Controls.Add(this.btnCaptureToFile);
			this.Controls.Add(this.btnCaptureToTwain);
			this.Controls.Add(this.voiceOptionsControl1);
			this.Name = "TestForm";
			this.Text = "TestForm";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
