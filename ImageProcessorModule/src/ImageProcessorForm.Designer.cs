namespace ImageProcessorModule
{
    partial class ImageProcessorForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.zoomUpDown = new System.Windows.Forms.NumericUpDown();
            this.zoomLabel = new System.Windows.Forms.Label();
            this.verticalOffsetUpDown = new System.Windows.Forms.NumericUpDown();
            this.verticalOffsetLabel = new System.Windows.Forms.Label();
            this.horizontalOffsetUpDown = new System.Windows.Forms.NumericUpDown();
            this.horizontalOffsetLabel = new System.Windows.Forms.Label();
            this.widthRatioUpDown = new System.Windows.Forms.NumericUpDown();
            this.widthRatioLabel = new System.Windows.Forms.Label();
            this.heightRatioUpDown = new System.Windows.Forms.NumericUpDown();
            this.brightnessUpDown = new System.Windows.Forms.NumericUpDown();
            this.brightnessLabel = new System.Windows.Forms.Label();
            this.contrastUpDown = new System.Windows.Forms.NumericUpDown();
            this.contrastLabel = new System.Windows.Forms.Label();
            this.gammaUpDown = new System.Windows.Forms.NumericUpDown();
            this.gammaLabel = new System.Windows.Forms.Label();
            this.sharpnessUpDown = new System.Windows.Forms.NumericUpDown();
            this.sharpnessLabel = new System.Windows.Forms.Label();
            this.resultWidthUpDown = new System.Windows.Forms.NumericUpDown();
            this.resultHeightUpDown = new System.Windows.Forms.NumericUpDown();
            this.cornerRadiusUpDown = new System.Windows.Forms.NumericUpDown();
            this.cornerRadiusLabel = new System.Windows.Forms.Label();
            this.applyCropCheckBox = new System.Windows.Forms.CheckBox();
            this.resizeCheckBox = new System.Windows.Forms.CheckBox();
            this.enlargeCheckBox = new System.Windows.Forms.CheckBox();
            this.cornerColorButton = new System.Windows.Forms.Button();
            this.setAsDefaultButton = new System.Windows.Forms.Button();
            this.resetButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.skipButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.frameEffectLabel = new System.Windows.Forms.Label();
            this.frameEffectComboBox = new System.Windows.Forms.ComboBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.sourceBox = new System.Windows.Forms.PictureBox();
            this.resultBox = new System.Windows.Forms.PictureBox();
            this.faceHintLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // zoomUpDown
            // 
            this.zoomUpDown.Location = new System.Drawing.Point(860, 40);
            this.zoomUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.zoomUpDown.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.zoomUpDown.DecimalPlaces = 0;
            this.zoomUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.zoomUpDown.Name = "zoomUpDown";
            this.zoomUpDown.Size = new System.Drawing.Size(120, 20);
            this.zoomUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // zoomLabel
            // 
            this.zoomLabel.AutoSize = true;
            this.zoomLabel.Location = new System.Drawing.Point(730, 43);
            this.zoomLabel.Name = "zoomLabel";
            this.zoomLabel.Text = "Zoom, %:";
            // 
            // verticalOffsetUpDown
            // 
            this.verticalOffsetUpDown.Location = new System.Drawing.Point(860, 68);
            this.verticalOffsetUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.verticalOffsetUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.verticalOffsetUpDown.DecimalPlaces = 0;
            this.verticalOffsetUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.verticalOffsetUpDown.Name = "verticalOffsetUpDown";
            this.verticalOffsetUpDown.Size = new System.Drawing.Size(120, 20);
            this.verticalOffsetUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // verticalOffsetLabel
            // 
            this.verticalOffsetLabel.AutoSize = true;
            this.verticalOffsetLabel.Location = new System.Drawing.Point(730, 71);
            this.verticalOffsetLabel.Name = "verticalOffsetLabel";
            this.verticalOffsetLabel.Text = "Vertical offset:";
            // 
            // horizontalOffsetUpDown
            // 
            this.horizontalOffsetUpDown.Location = new System.Drawing.Point(860, 96);
            this.horizontalOffsetUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.horizontalOffsetUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.horizontalOffsetUpDown.DecimalPlaces = 0;
            this.horizontalOffsetUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.horizontalOffsetUpDown.Name = "horizontalOffsetUpDown";
            this.horizontalOffsetUpDown.Size = new System.Drawing.Size(120, 20);
            this.horizontalOffsetUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // horizontalOffsetLabel
            // 
            this.horizontalOffsetLabel.AutoSize = true;
            this.horizontalOffsetLabel.Location = new System.Drawing.Point(730, 99);
            this.horizontalOffsetLabel.Name = "horizontalOffsetLabel";
            this.horizontalOffsetLabel.Text = "Horizontal offset:";
            // 
            // widthRatioUpDown
            // 
            this.widthRatioUpDown.Location = new System.Drawing.Point(860, 124);
            this.widthRatioUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.widthRatioUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.widthRatioUpDown.DecimalPlaces = 1;
            this.widthRatioUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.widthRatioUpDown.Name = "widthRatioUpDown";
            this.widthRatioUpDown.Size = new System.Drawing.Size(56, 20);
            this.widthRatioUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // widthRatioLabel
            // 
            this.widthRatioLabel.AutoSize = true;
            this.widthRatioLabel.Location = new System.Drawing.Point(730, 127);
            this.widthRatioLabel.Name = "widthRatioLabel";
            this.widthRatioLabel.Text = "Width : height:";
            // 
            // heightRatioUpDown
            // 
            this.heightRatioUpDown.Location = new System.Drawing.Point(924, 124);
            this.heightRatioUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.heightRatioUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.heightRatioUpDown.DecimalPlaces = 1;
            this.heightRatioUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.heightRatioUpDown.Name = "heightRatioUpDown";
            this.heightRatioUpDown.Size = new System.Drawing.Size(56, 20);
            this.heightRatioUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // brightnessUpDown
            // 
            this.brightnessUpDown.Location = new System.Drawing.Point(860, 152);
            this.brightnessUpDown.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.brightnessUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.brightnessUpDown.DecimalPlaces = 0;
            this.brightnessUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.brightnessUpDown.Name = "brightnessUpDown";
            this.brightnessUpDown.Size = new System.Drawing.Size(120, 20);
            this.brightnessUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // brightnessLabel
            // 
            this.brightnessLabel.AutoSize = true;
            this.brightnessLabel.Location = new System.Drawing.Point(730, 155);
            this.brightnessLabel.Name = "brightnessLabel";
            this.brightnessLabel.Text = "Brightness:";
            // 
            // contrastUpDown
            // 
            this.contrastUpDown.Location = new System.Drawing.Point(860, 180);
            this.contrastUpDown.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.contrastUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.contrastUpDown.DecimalPlaces = 0;
            this.contrastUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.contrastUpDown.Name = "contrastUpDown";
            this.contrastUpDown.Size = new System.Drawing.Size(120, 20);
            this.contrastUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // contrastLabel
            // 
            this.contrastLabel.AutoSize = true;
            this.contrastLabel.Location = new System.Drawing.Point(730, 183);
            this.contrastLabel.Name = "contrastLabel";
            this.contrastLabel.Text = "Contrast:";
            // 
            // gammaUpDown
            // 
            this.gammaUpDown.Location = new System.Drawing.Point(860, 208);
            this.gammaUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.gammaUpDown.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.gammaUpDown.DecimalPlaces = 2;
            this.gammaUpDown.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.gammaUpDown.Name = "gammaUpDown";
            this.gammaUpDown.Size = new System.Drawing.Size(120, 20);
            this.gammaUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // gammaLabel
            // 
            this.gammaLabel.AutoSize = true;
            this.gammaLabel.Location = new System.Drawing.Point(730, 211);
            this.gammaLabel.Name = "gammaLabel";
            this.gammaLabel.Text = "Gamma:";
            // 
            // sharpnessUpDown
            // 
            this.sharpnessUpDown.Location = new System.Drawing.Point(860, 236);
            this.sharpnessUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.sharpnessUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.sharpnessUpDown.DecimalPlaces = 0;
            this.sharpnessUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.sharpnessUpDown.Name = "sharpnessUpDown";
            this.sharpnessUpDown.Size = new System.Drawing.Size(120, 20);
            this.sharpnessUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // sharpnessLabel
            // 
            this.sharpnessLabel.AutoSize = true;
            this.sharpnessLabel.Location = new System.Drawing.Point(730, 239);
            this.sharpnessLabel.Name = "sharpnessLabel";
            this.sharpnessLabel.Text = "Sharpness:";
            // 
            // resultWidthUpDown
            // 
            this.resultWidthUpDown.Location = new System.Drawing.Point(860, 264);
            this.resultWidthUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.resultWidthUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.resultWidthUpDown.DecimalPlaces = 0;
            this.resultWidthUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.resultWidthUpDown.Name = "resultWidthUpDown";
            this.resultWidthUpDown.Size = new System.Drawing.Size(56, 20);
            this.resultWidthUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // resultHeightUpDown
            // 
            this.resultHeightUpDown.Location = new System.Drawing.Point(924, 264);
            this.resultHeightUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.resultHeightUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.resultHeightUpDown.DecimalPlaces = 0;
            this.resultHeightUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.resultHeightUpDown.Name = "resultHeightUpDown";
            this.resultHeightUpDown.Size = new System.Drawing.Size(56, 20);
            this.resultHeightUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // cornerRadiusUpDown
            // 
            this.cornerRadiusUpDown.Location = new System.Drawing.Point(860, 348);
            this.cornerRadiusUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.cornerRadiusUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.cornerRadiusUpDown.DecimalPlaces = 0;
            this.cornerRadiusUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.cornerRadiusUpDown.Name = "cornerRadiusUpDown";
            this.cornerRadiusUpDown.Size = new System.Drawing.Size(120, 20);
            this.cornerRadiusUpDown.ValueChanged += new System.EventHandler(this.ControlChanged);
            // 
            // cornerRadiusLabel
            // 
            this.cornerRadiusLabel.AutoSize = true;
            this.cornerRadiusLabel.Location = new System.Drawing.Point(730, 351);
            this.cornerRadiusLabel.Name = "cornerRadiusLabel";
            this.cornerRadiusLabel.Text = "Corner radius, %:";
            // 
            // applyCropCheckBox
            // 
            this.applyCropCheckBox.AutoSize = true;
            this.applyCropCheckBox.Location = new System.Drawing.Point(730, 12);
            this.applyCropCheckBox.Name = "applyCropCheckBox";
            this.applyCropCheckBox.Text = "Crop";
            this.applyCropCheckBox.CheckedChanged += new System.EventHandler(this.ControlChanged);
            // 
            // resizeCheckBox
            // 
            this.resizeCheckBox.AutoSize = true;
            this.resizeCheckBox.Location = new System.Drawing.Point(730, 264);
            this.resizeCheckBox.Name = "resizeCheckBox";
            this.resizeCheckBox.Text = "Resize to:";
            this.resizeCheckBox.CheckedChanged += new System.EventHandler(this.ControlChanged);
            // 
            // enlargeCheckBox
            // 
            this.enlargeCheckBox.AutoSize = true;
            this.enlargeCheckBox.Location = new System.Drawing.Point(730, 292);
            this.enlargeCheckBox.Name = "enlargeCheckBox";
            this.enlargeCheckBox.Text = "Enlarge smaller crops";
            this.enlargeCheckBox.CheckedChanged += new System.EventHandler(this.ControlChanged);
            // 
            // cornerColorButton
            // 
            this.cornerColorButton.Location = new System.Drawing.Point(860, 374);
            this.cornerColorButton.Name = "cornerColorButton";
            this.cornerColorButton.Size = new System.Drawing.Size(120, 28);
            this.cornerColorButton.Text = "Corner background";
            this.cornerColorButton.Click += new System.EventHandler(this.CornerColorButtonClick);
            // 
            // setAsDefaultButton
            // 
            this.setAsDefaultButton.Location = new System.Drawing.Point(730, 540);
            this.setAsDefaultButton.Name = "setAsDefaultButton";
            this.setAsDefaultButton.Size = new System.Drawing.Size(120, 28);
            this.setAsDefaultButton.Text = "Set as default";
            this.setAsDefaultButton.Click += new System.EventHandler(this.SetAsDefaultButtonClick);
            // 
            // resetButton
            // 
            this.resetButton.Location = new System.Drawing.Point(860, 540);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(120, 28);
            this.resetButton.Text = "Reset";
            this.resetButton.Click += new System.EventHandler(this.ResetButtonClick);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(730, 580);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 28);
            this.okButton.Text = "OK";
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // skipButton
            // 
            this.skipButton.Location = new System.Drawing.Point(815, 580);
            this.skipButton.Name = "skipButton";
            this.skipButton.Size = new System.Drawing.Size(80, 28);
            this.skipButton.Text = "Skip";
            this.skipButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(900, 580);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 28);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // frameEffectLabel
            // 
            this.frameEffectLabel.AutoSize = true;
            this.frameEffectLabel.Location = new System.Drawing.Point(730, 323);
            this.frameEffectLabel.Name = "frameEffectLabel";
            this.frameEffectLabel.Text = "Frame:";
            // 
            // frameEffectComboBox
            // 
            this.frameEffectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.frameEffectComboBox.Items.AddRange(new object[] { "None", "Rounded corners" });
            this.frameEffectComboBox.Location = new System.Drawing.Point(860, 320);
            this.frameEffectComboBox.Name = "frameEffectComboBox";
            this.frameEffectComboBox.Size = new System.Drawing.Size(120, 21);
            this.frameEffectComboBox.SelectedIndexChanged += new System.EventHandler(this.ControlChanged);
            // 
            // statusLabel
            // 
            this.statusLabel.ForeColor = System.Drawing.Color.Red;
            this.statusLabel.Location = new System.Drawing.Point(730, 410);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(250, 40);
            // 
            // sourceBox
            // 
            this.sourceBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sourceBox.Cursor = System.Windows.Forms.Cursors.Cross;
            this.sourceBox.Location = new System.Drawing.Point(12, 12);
            this.sourceBox.Name = "sourceBox";
            this.sourceBox.Size = new System.Drawing.Size(400, 560);
            this.sourceBox.Paint += new System.Windows.Forms.PaintEventHandler(this.SourceBoxPaint);
            this.sourceBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SourceBoxMouseDown);
            this.sourceBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SourceBoxMouseMove);
            this.sourceBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SourceBoxMouseUp);
            // 
            // resultBox
            // 
            this.resultBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.resultBox.Location = new System.Drawing.Point(420, 12);
            this.resultBox.Name = "resultBox";
            this.resultBox.Size = new System.Drawing.Size(300, 560);
            this.resultBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // faceHintLabel
            // 
            this.faceHintLabel.AutoSize = true;
            this.faceHintLabel.Location = new System.Drawing.Point(12, 585);
            this.faceHintLabel.Name = "faceHintLabel";
            // 
            // ImageProcessorForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(1000, 620);
            this.Controls.Add(this.zoomUpDown);
            this.Controls.Add(this.zoomLabel);
            this.Controls.Add(this.verticalOffsetUpDown);
            this.Controls.Add(this.verticalOffsetLabel);
            this.Controls.Add(this.horizontalOffsetUpDown);
            this.Controls.Add(this.horizontalOffsetLabel);
            this.Controls.Add(this.widthRatioUpDown);
            this.Controls.Add(this.widthRatioLabel);
            this.Controls.Add(this.heightRatioUpDown);
            this.Controls.Add(this.brightnessUpDown);
            this.Controls.Add(this.brightnessLabel);
            this.Controls.Add(this.contrastUpDown);
            this.Controls.Add(this.contrastLabel);
            this.Controls.Add(this.gammaUpDown);
            this.Controls.Add(this.gammaLabel);
            this.Controls.Add(this.sharpnessUpDown);
            this.Controls.Add(this.sharpnessLabel);
            this.Controls.Add(this.resultWidthUpDown);
            this.Controls.Add(this.resultHeightUpDown);
            this.Controls.Add(this.cornerRadiusUpDown);
            this.Controls.Add(this.cornerRadiusLabel);
            this.Controls.Add(this.applyCropCheckBox);
            this.Controls.Add(this.resizeCheckBox);
            this.Controls.Add(this.enlargeCheckBox);
            this.Controls.Add(this.cornerColorButton);
            this.Controls.Add(this.setAsDefaultButton);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.skipButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.frameEffectLabel);
            this.Controls.Add(this.frameEffectComboBox);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.sourceBox);
            this.Controls.Add(this.resultBox);
            this.Controls.Add(this.faceHintLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImageProcessorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormClosedHandler);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.NumericUpDown zoomUpDown;
        private System.Windows.Forms.Label zoomLabel;
        private System.Windows.Forms.NumericUpDown verticalOffsetUpDown;
        private System.Windows.Forms.Label verticalOffsetLabel;
        private System.Windows.Forms.NumericUpDown horizontalOffsetUpDown;
        private System.Windows.Forms.Label horizontalOffsetLabel;
        private System.Windows.Forms.NumericUpDown widthRatioUpDown;
        private System.Windows.Forms.Label widthRatioLabel;
        private System.Windows.Forms.NumericUpDown heightRatioUpDown;
        private System.Windows.Forms.NumericUpDown brightnessUpDown;
        private System.Windows.Forms.Label brightnessLabel;
        private System.Windows.Forms.NumericUpDown contrastUpDown;
        private System.Windows.Forms.Label contrastLabel;
        private System.Windows.Forms.NumericUpDown gammaUpDown;
        private System.Windows.Forms.Label gammaLabel;
        private System.Windows.Forms.NumericUpDown sharpnessUpDown;
        private System.Windows.Forms.Label sharpnessLabel;
        private System.Windows.Forms.NumericUpDown resultWidthUpDown;
        private System.Windows.Forms.NumericUpDown resultHeightUpDown;
        private System.Windows.Forms.NumericUpDown cornerRadiusUpDown;
        private System.Windows.Forms.Label cornerRadiusLabel;
        private System.Windows.Forms.CheckBox applyCropCheckBox;
        private System.Windows.Forms.CheckBox resizeCheckBox;
        private System.Windows.Forms.CheckBox enlargeCheckBox;
        private System.Windows.Forms.Button cornerColorButton;
        private System.Windows.Forms.Button setAsDefaultButton;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button skipButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label frameEffectLabel;
        private System.Windows.Forms.ComboBox frameEffectComboBox;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.PictureBox sourceBox;
        private System.Windows.Forms.PictureBox resultBox;
        private System.Windows.Forms.Label faceHintLabel;
    }
}
