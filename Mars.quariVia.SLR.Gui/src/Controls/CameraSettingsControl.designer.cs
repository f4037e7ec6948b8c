namespace Mars.quariVia.SLR.Gui.Controls
{
    partial class CameraSettingsControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lShootingMode;
        private Mars.quariVia.SLR.Controls.SlrTextBox tbAEMode;
        private System.Windows.Forms.Label lApertureValue;
        private Mars.quariVia.SLR.Controls.SlrComboBox cbAV;
        private System.Windows.Forms.Label lDriveMode;
        private System.Windows.Forms.Label lShutterSpeed;
        private Mars.quariVia.SLR.Controls.SlrComboBox cbShutterSpeed;
        private System.Windows.Forms.Label lImageQuality;
        private Mars.quariVia.SLR.Controls.SlrComboBox cbImageQuality;
        private System.Windows.Forms.Label lWhiteBalance;
        private Mars.quariVia.SLR.Controls.SlrComboBox cbWhiteBalance;
        private System.Windows.Forms.Label lIsoSensivity;
        private Mars.quariVia.SLR.Controls.SlrComboBox cbIsoSensivity;
        private System.Windows.Forms.Label lColorTemperature;
        private Mars.quariVia.SLR.Controls.SlrTrackBar tbColorTemperature;
        private System.Windows.Forms.Label lMeteringMode;
        private Mars.quariVia.SLR.Controls.SlrComboBox cbMeteringMode;
        private System.Windows.Forms.Label lExpositionCompensation;
        private Mars.quariVia.SLR.Controls.SlrComboBox cbExpositionCompensation;
        private System.Windows.Forms.Label lAfMode;
        private Mars.quariVia.SLR.Controls.SlrComboBox cbAfMode;
        private System.Windows.Forms.Label lFlashCompensation;
        private Mars.quariVia.SLR.Controls.SlrComboBox cbFlashCompensation;
        private System.Windows.Forms.Label lLensFocus;
        private System.Windows.Forms.Label lAutofocus;
        private Mars.quariVia.SLR.Controls.SlrTextBox tbLensFocus;
        private System.Windows.Forms.ComboBox cbAutofocus;
        private System.Windows.Forms.Label lWhiteBalanceShift;
        private System.Windows.Forms.Button btnSetWBShift;
        private Mars.quariVia.SLR.Controls.SlrTextBox tbColorTemp;
        private Mars.quariVia.SLR.Controls.SlrTextBox tbWBShift;
        private System.Windows.Forms.CheckBox btnDropper;
        private System.Windows.Forms.ComboBox cbDriveMode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnFocusNear3;
        private System.Windows.Forms.Button btnFocusNear2;
        private System.Windows.Forms.Button btnFocusNear1;
        private System.Windows.Forms.Button btnFocusFar1;
        private System.Windows.Forms.Button btnFocusFar2;
        private System.Windows.Forms.Button btnFocusFar3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbFocusZoom;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraSettingsControl));
            this.lShootingMode = new System.Windows.Forms.Label();
            this.lApertureValue = new System.Windows.Forms.Label();
            this.lDriveMode = new System.Windows.Forms.Label();
            this.lShutterSpeed = new System.Windows.Forms.Label();
            this.lImageQuality = new System.Windows.Forms.Label();
            this.lWhiteBalance = new System.Windows.Forms.Label();
            this.lIsoSensivity = new System.Windows.Forms.Label();
            this.lColorTemperature = new System.Windows.Forms.Label();
            this.lMeteringMode = new System.Windows.Forms.Label();
            this.lExpositionCompensation = new System.Windows.Forms.Label();
            this.lAfMode = new System.Windows.Forms.Label();
            this.lFlashCompensation = new System.Windows.Forms.Label();
            this.lLensFocus = new System.Windows.Forms.Label();
            this.lAutofocus = new System.Windows.Forms.Label();
            this.cbAutofocus = new System.Windows.Forms.ComboBox();
            this.lWhiteBalanceShift = new System.Windows.Forms.Label();
            this.btnSetWBShift = new System.Windows.Forms.Button();
            this.btnDropper = new System.Windows.Forms.CheckBox();
            this.tbWBShift = new Mars.quariVia.SLR.Controls.SlrTextBox();
            this.tbColorTemp = new Mars.quariVia.SLR.Controls.SlrTextBox();
            this.tbLensFocus = new Mars.quariVia.SLR.Controls.SlrTextBox();
            this.cbFlashCompensation = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.cbAfMode = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.cbExpositionCompensation = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.cbMeteringMode = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.tbColorTemperature = new Mars.quariVia.SLR.Controls.SlrTrackBar();
            this.cbIsoSensivity = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.cbWhiteBalance = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.cbImageQuality = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.cbShutterSpeed = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.cbAV = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.tbAEMode = new Mars.quariVia.SLR.Controls.SlrTextBox();
            this.cbDriveMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnFocusNear3 = new System.Windows.Forms.Button();
            this.btnFocusNear2 = new System.Windows.Forms.Button();
            this.btnFocusNear1 = new System.Windows.Forms.Button();
            this.btnFocusFar1 = new System.Windows.Forms.Button();
            this.btnFocusFar2 = new System.Windows.Forms.Button();
            this.btnFocusFar3 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cbFocusZoom = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.tbColorTemperature)).BeginInit();
            this.SuspendLayout();
            // 
            // lShootingMode
            // 
            this.lShootingMode.AccessibleDescription = null;
            this.lShootingMode.AccessibleName = null;
            resources.ApplyResources(this.lShootingMode, "lShootingMode");
            this.lShootingMode.Font = null;
            this.lShootingMode.Name = "lShootingMode";
            // 
            // lApertureValue
            // 
            this.lApertureValue.AccessibleDescription = null;
            this.lApertureValue.AccessibleName = null;
            resources.ApplyResources(this.lApertureValue, "lApertureValue");
            this.lApertureValue.Font = null;
            this.lApertureValue.Name = "lApertureValue";
            // 
            // lDriveMode
            // 
            this.lDriveMode.AccessibleDescription = null;
            this.lDriveMode.AccessibleName = null;
            resources.ApplyResources(this.lDriveMode, "lDriveMode");
            this.lDriveMode.Font = null;
            this.lDriveMode.Name = "lDriveMode";
            // 
            // lShutterSpeed
            // 
            this.lShutterSpeed.AccessibleDescription = null;
            this.lShutterSpeed.AccessibleName = null;
            resources.ApplyResources(this.lShutterSpeed, "lShutterSpeed");
            this.lShutterSpeed.Font = null;
            this.lShutterSpeed.Name = "lShutterSpeed";
            // 
            // lImageQuality
            // 
            this.lImageQuality.AccessibleDescription = null;
            this.lImageQuality.AccessibleName = null;
            resources.ApplyResources(this.lImageQuality, "lImageQuality");
            this.lImageQuality.Font = null;
            this.lImageQuality.Name = "lImageQuality";
            // 
            // lWhiteBalance
            // 
            this.lWhiteBalance.AccessibleDescription = null;
            this.lWhiteBalance.AccessibleName = null;
            resources.ApplyResources(this.lWhiteBalance, "lWhiteBalance");
            this.lWhiteBalance.Font = null;
            this.lWhiteBalance.Name = "lWhiteBalance";
            // 
            // lIsoSensivity
            // 
            this.lIsoSensivity.AccessibleDescription = null;
            this.lIsoSensivity.AccessibleName = null;
            resources.ApplyResources(this.lIsoSensivity, "lIsoSensivity");
            this.lIsoSensivity.Font = null;
            this.lIsoSensivity.Name = "lIsoSensivity";
            // 
            // lColorTemperature
            // 
            this.lColorTemperature.AccessibleDescription = null;
            this.lColorTemperature.AccessibleName = null;
            resources.ApplyResources(this.lColorTemperature, "lColorTemperature");
            this.lColorTemperature.Font = null;
            this.lColorTemperature.Name = "lColorTemperature";
            // 
            // lMeteringMode
            // 
            this.lMeteringMode.AccessibleDescription = null;
            this.lMeteringMode.AccessibleName = null;
            resources.ApplyResources(this.lMeteringMode, "lMeteringMode");
            this.lMeteringMode.Font = null;
            this.lMeteringMode.Name = "lMeteringMode";
            // 
            // lExpositionCompensation
            // 
            this.lExpositionCompensation.AccessibleDescription = null;
            this.lExpositionCompensation.AccessibleName = null;
            resources.ApplyResources(this.lExpositionCompensation, "lExpositionCompensation");
            this.lExpositionCompensation.Font = null;
            this.lExpositionCompensation.Name = "lExpositionCompensation";
            // 
            // lAfMode
            // 
            this.lAfMode.AccessibleDescription = null;
            this.lAfMode.AccessibleName = null;
            resources.ApplyResources(this.lAfMode, "lAfMode");
            this.lAfMode.Font = null;
            this.lAfMode.Name = "lAfMode";
            // 
            // lFlashCompensation
            // 
            this.lFlashCompensation.AccessibleDescription = null;
            this.lFlashCompensation.AccessibleName = null;
            resources.ApplyResources(this.lFlashCompensation, "lFlashCompensation");
            this.lFlashCompensation.Font = null;
            this.lFlashCompensation.Name = "lFlashCompensation";
            // 
            // lLensFocus
            // 
            this.lLensFocus.AccessibleDescription = null;
            this.lLensFocus.AccessibleName = null;
            resources.ApplyResources(this.lLensFocus, "lLensFocus");
            this.lLensFocus.Font = null;
            this.lLensFocus.Name = "lLensFocus";
            // 
            // lAutofocus
            // 
            this.lAutofocus.AccessibleDescription = null;
            this.lAutofocus.AccessibleName = null;
            resources.ApplyResources(this.lAutofocus, "lAutofocus");
            this.lAutofocus.Font = null;
            this.lAutofocus.Name = "lAutofocus";
            // 
            // cbAutofocus
            // 
            this.cbAutofocus.AccessibleDescription = null;
            this.cbAutofocus.AccessibleName = null;
            resources.ApplyResources(this.cbAutofocus, "cbAutofocus");
            this.cbAutofocus.BackgroundImage = null;
            this.cbAutofocus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAutofocus.Font = null;
            this.cbAutofocus.FormattingEnabled = true;
            this.cbAutofocus.Name = "cbAutofocus";
            this.cbAutofocus.SelectedIndexChanged += new System.EventHandler(this.AutoFocusSelectedIndexChanged);
            // 
            // lWhiteBalanceShift
            // 
            this.lWhiteBalanceShift.AccessibleDescription = null;
            this.lWhiteBalanceShift.AccessibleName = null;
            resources.ApplyResources(this.lWhiteBalanceShift, "lWhiteBalanceShift");
            this.lWhiteBalanceShift.Font = null;
            this.lWhiteBalanceShift.Name = "lWhiteBalanceShift";
            // 
            // btnSetWBShift
            // 
            this.btnSetWBShift.AccessibleDescription = null;
            this.btnSetWBShift.AccessibleName = null;
            resources.ApplyResources(this.btnSetWBShift, "btnSetWBShift");
            this.btnSetWBShift.BackgroundImage = null;
            this.btnSetWBShift.Font = null;
            this.btnSetWBShift.Name = "btnSetWBShift";
            this.btnSetWBShift.UseVisualStyleBackColor = true;
            this.btnSetWBShift.Click += new System.EventHandler(this.BtnSetWbShiftClick);
            // 
            // btnDropper
            // 
            this.btnDropper.AccessibleDescription = null;
            this.btnDropper.AccessibleName = null;
            resources.ApplyResources(this.btnDropper, "btnDropper");
            this.btnDropper.BackgroundImage = null;
            this.btnDropper.Font = null;
            this.btnDropper.Image = global::Mars.quariVia.SLR.Gui.Properties.Resources.dropper;
            this.btnDropper.Name = "btnDropper";
            this.btnDropper.UseVisualStyleBackColor = true;
            this.btnDropper.CheckedChanged += new System.EventHandler(this.DropperCheckedChanged);
            // 
            // tbWBShift
            // 
            this.tbWBShift.AccessibleDescription = null;
            this.tbWBShift.AccessibleName = null;
            resources.ApplyResources(this.tbWBShift, "tbWBShift");
            this.tbWBShift.BackgroundImage = null;
            this.tbWBShift.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.WbAdjust;
            this.tbWBShift.Font = null;
            this.tbWBShift.Name = "tbWBShift";
            this.tbWBShift.NoInfoText = null;
            this.tbWBShift.ReadOnly = true;
            this.tbWBShift.TabStop = false;
            // 
            // tbColorTemp
            // 
            this.tbColorTemp.AccessibleDescription = null;
            this.tbColorTemp.AccessibleName = null;
            resources.ApplyResources(this.tbColorTemp, "tbColorTemp");
            this.tbColorTemp.BackgroundImage = null;
            this.tbColorTemp.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.ColorTemperature;
            this.tbColorTemp.Font = null;
            this.tbColorTemp.Name = "tbColorTemp";
            this.tbColorTemp.NoInfoText = null;
            this.tbColorTemp.ReadOnly = true;
            this.tbColorTemp.TabStop = false;
            // 
            // tbLensFocus
            // 
            this.tbLensFocus.AccessibleDescription = null;
            this.tbLensFocus.AccessibleName = null;
            resources.ApplyResources(this.tbLensFocus, "tbLensFocus");
            this.tbLensFocus.BackgroundImage = null;
            this.tbLensFocus.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.AfMode;
            this.tbLensFocus.Font = null;
            this.tbLensFocus.Name = "tbLensFocus";
            this.tbLensFocus.NoInfoText = null;
            this.tbLensFocus.TabStop = false;
            this.tbLensFocus.PropertyChanged += new System.EventHandler(this.LensFocusPropertyChanged);
            // 
            // cbFlashCompensation
            // 
            this.cbFlashCompensation.AccessibleDescription = null;
            this.cbFlashCompensation.AccessibleName = null;
            resources.ApplyResources(this.cbFlashCompensation, "cbFlashCompensation");
            this.cbFlashCompensation.BackgroundImage = null;
            this.cbFlashCompensation.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.FlashExposureComp;
            this.cbFlashCompensation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFlashCompensation.Font = null;
            this.cbFlashCompensation.FormattingEnabled = true;
            this.cbFlashCompensation.Name = "cbFlashCompensation";
            this.cbFlashCompensation.NoInfoText = null;
            this.cbFlashCompensation.SelectionChangeCommitted += new System.EventHandler(this.SaveEvent);
            // 
            // cbAfMode
            // 
            this.cbAfMode.AccessibleDescription = null;
            this.cbAfMode.AccessibleName = null;
            resources.ApplyResources(this.cbAfMode, "cbAfMode");
            this.cbAfMode.BackgroundImage = null;
            this.cbAfMode.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.AfMode;
            this.cbAfMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAfMode.Font = null;
            this.cbAfMode.FormattingEnabled = true;
            this.cbAfMode.Name = "cbAfMode";
            this.cbAfMode.NoInfoText = null;
            this.cbAfMode.SelectionChangeCommitted += new System.EventHandler(this.SaveEvent);
            // 
            // cbExpositionCompensation
            // 
            this.cbExpositionCompensation.AccessibleDescription = null;
            this.cbExpositionCompensation.AccessibleName = null;
            resources.ApplyResources(this.cbExpositionCompensation, "cbExpositionCompensation");
            this.cbExpositionCompensation.BackgroundImage = null;
            this.cbExpositionCompensation.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.ExposureCompensation;
            this.cbExpositionCompensation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExpositionCompensation.Font = null;
            this.cbExpositionCompensation.FormattingEnabled = true;
            this.cbExpositionCompensation.Name = "cbExpositionCompensation";
            this.cbExpositionCompensation.NoInfoText = null;
            this.cbExpositionCompensation.SelectionChangeCommitted += new System.EventHandler(this.SaveEvent);
            // 
            // cbMeteringMode
            // 
            this.cbMeteringMode.AccessibleDescription = null;
            this.cbMeteringMode.AccessibleName = null;
            resources.ApplyResources(this.cbMeteringMode, "cbMeteringMode");
            this.cbMeteringMode.BackgroundImage = null;
            this.cbMeteringMode.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.MeteringMode;
            this.cbMeteringMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeteringMode.Font = null;
            this.cbMeteringMode.FormattingEnabled = true;
            this.cbMeteringMode.Name = "cbMeteringMode";
            this.cbMeteringMode.NoInfoText = null;
            this.cbMeteringMode.SelectionChangeCommitted += new System.EventHandler(this.SaveEvent);
            // 
            // tbColorTemperature
            // 
            this.tbColorTemperature.AccessibleDescription = null;
            this.tbColorTemperature.AccessibleName = null;
            resources.ApplyResources(this.tbColorTemperature, "tbColorTemperature");
            this.tbColorTemperature.BackgroundImage = null;
            this.tbColorTemperature.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.ColorTemperature;
            this.tbColorTemperature.DefaultValue = 5200;
            this.tbColorTemperature.Font = null;
            this.tbColorTemperature.LargeChange = 1000;
            this.tbColorTemperature.Maximum = 10000;
            this.tbColorTemperature.Minimum = 2800;
            this.tbColorTemperature.Name = "tbColorTemperature";
            this.tbColorTemperature.NoInfoText = null;
            this.tbColorTemperature.SmallChange = 100;
            this.tbColorTemperature.TickFrequency = 1000;
            this.tbColorTemperature.Value = 5200;
            this.tbColorTemperature.MouseCaptureChanged += new System.EventHandler(this.ColorTemperatureMouseCaptureChanged);
            this.tbColorTemperature.ValueChanged += new System.EventHandler(this.ColorTemperatureValueChanged);
            // 
            // cbIsoSensivity
            // 
            this.cbIsoSensivity.AccessibleDescription = null;
            this.cbIsoSensivity.AccessibleName = null;
            resources.ApplyResources(this.cbIsoSensivity, "cbIsoSensivity");
            this.cbIsoSensivity.BackgroundImage = null;
            this.cbIsoSensivity.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.Iso;
            this.cbIsoSensivity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIsoSensivity.Font = null;
            this.cbIsoSensivity.FormattingEnabled = true;
            this.cbIsoSensivity.Name = "cbIsoSensivity";
            this.cbIsoSensivity.NoInfoText = null;
            this.cbIsoSensivity.SelectionChangeCommitted += new System.EventHandler(this.SaveEvent);
            // 
            // cbWhiteBalance
            // 
            this.cbWhiteBalance.AccessibleDescription = null;
            this.cbWhiteBalance.AccessibleName = null;
            resources.ApplyResources(this.cbWhiteBalance, "cbWhiteBalance");
            this.cbWhiteBalance.BackgroundImage = null;
            this.cbWhiteBalance.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.WhiteBalance;
            this.cbWhiteBalance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWhiteBalance.Font = null;
            this.cbWhiteBalance.FormattingEnabled = true;
            this.cbWhiteBalance.Name = "cbWhiteBalance";
            this.cbWhiteBalance.NoInfoText = null;
            this.cbWhiteBalance.SelectionChangeCommitted += new System.EventHandler(this.WhiteBalanceSelectionChangeCommitted);
            // 
            // cbImageQuality
            // 
            this.cbImageQuality.AccessibleDescription = null;
            this.cbImageQuality.AccessibleName = null;
            resources.ApplyResources(this.cbImageQuality, "cbImageQuality");
            this.cbImageQuality.BackgroundImage = null;
            this.cbImageQuality.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.ImageQuality;
            this.cbImageQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbImageQuality.Font = null;
            this.cbImageQuality.FormattingEnabled = true;
            this.cbImageQuality.Name = "cbImageQuality";
            this.cbImageQuality.NoInfoText = null;
            this.cbImageQuality.SelectionChangeCommitted += new System.EventHandler(this.SaveEvent);
            // 
            // cbShutterSpeed
            // 
            this.cbShutterSpeed.AccessibleDescription = null;
            this.cbShutterSpeed.AccessibleName = null;
            resources.ApplyResources(this.cbShutterSpeed, "cbShutterSpeed");
            this.cbShutterSpeed.BackgroundImage = null;
            this.cbShutterSpeed.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.TV;
            this.cbShutterSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbShutterSpeed.Font = null;
            this.cbShutterSpeed.FormattingEnabled = true;
            this.cbShutterSpeed.Name = "cbShutterSpeed";
            this.cbShutterSpeed.NoInfoText = null;
            this.cbShutterSpeed.SelectionChangeCommitted += new System.EventHandler(this.SaveEvent);
            // 
            // cbAV
            // 
            this.cbAV.AccessibleDescription = null;
            this.cbAV.AccessibleName = null;
            resources.ApplyResources(this.cbAV, "cbAV");
            this.cbAV.BackgroundImage = null;
            this.cbAV.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.Av;
            this.cbAV.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAV.Font = null;
            this.cbAV.FormattingEnabled = true;
            this.cbAV.Name = "cbAV";
            this.cbAV.NoInfoText = null;
            this.cbAV.SelectionChangeCommitted += new System.EventHandler(this.SaveEvent);
            // 
            // tbAEMode
            // 
            this.tbAEMode.AccessibleDescription = null;
            this.tbAEMode.AccessibleName = null;
            resources.ApplyResources(this.tbAEMode, "tbAEMode");
            this.tbAEMode.BackgroundImage = null;
            this.tbAEMode.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.AeMode;
            this.tbAEMode.Font = null;
            this.tbAEMode.Name = "tbAEMode";
            this.tbAEMode.NoInfoText = null;
            this.tbAEMode.TabStop = false;
            // 
            // cbDriveMode
            // 
            this.cbDriveMode.AccessibleDescription = null;
            this.cbDriveMode.AccessibleName = null;
            resources.ApplyResources(this.cbDriveMode, "cbDriveMode");
            this.cbDriveMode.BackgroundImage = null;
            this.cbDriveMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDriveMode.Font = null;
            this.cbDriveMode.FormattingEnabled = true;
            this.cbDriveMode.Name = "cbDriveMode";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // btnFocusNear3
            // 
            this.btnFocusNear3.AccessibleDescription = null;
            this.btnFocusNear3.AccessibleName = null;
            resources.ApplyResources(this.btnFocusNear3, "btnFocusNear3");
            this.btnFocusNear3.BackgroundImage = null;
            this.btnFocusNear3.Name = "btnFocusNear3";
            this.btnFocusNear3.UseVisualStyleBackColor = true;
            this.btnFocusNear3.Click += new System.EventHandler(this.btnFocusNear3_Click);
            // 
            // btnFocusNear2
            // 
            this.btnFocusNear2.AccessibleDescription = null;
            this.btnFocusNear2.AccessibleName = null;
            resources.ApplyResources(this.btnFocusNear2, "btnFocusNear2");
            this.btnFocusNear2.BackgroundImage = null;
            this.btnFocusNear2.Name = "btnFocusNear2";
            this.btnFocusNear2.UseVisualStyleBackColor = true;
            this.btnFocusNear2.Click += new System.EventHandler(this.btnFocusNear2_Click);
            // 
            // btnFocusNear1
            // 
            this.btnFocusNear1.AccessibleDescription = null;
            this.btnFocusNear1.AccessibleName = null;
            resources.ApplyResources(this.btnFocusNear1, "btnFocusNear1");
            this.btnFocusNear1.BackgroundImage = null;
            this.btnFocusNear1.Name = "btnFocusNear1";
            this.btnFocusNear1.UseVisualStyleBackColor = true;
            this.btnFocusNear1.Click += new System.EventHandler(this.btnFocusNear1_Click);
            // 
            // btnFocusFar1
            // 
            this.btnFocusFar1.AccessibleDescription = null;
            this.btnFocusFar1.AccessibleName = null;
            resources.ApplyResources(this.btnFocusFar1, "btnFocusFar1");
            this.btnFocusFar1.BackgroundImage = null;
            this.btnFocusFar1.Name = "btnFocusFar1";
            this.btnFocusFar1.UseVisualStyleBackColor = true;
            this.btnFocusFar1.Click += new System.EventHandler(this.btnFocusFar1_Click);
            // 
            // btnFocusFar2
            // 
            this.btnFocusFar2.AccessibleDescription = null;
            this.btnFocusFar2.AccessibleName = null;
            resources.ApplyResources(this.btnFocusFar2, "btnFocusFar2");
            this.btnFocusFar2.BackgroundImage = null;
            this.btnFocusFar2.Name = "btnFocusFar2";
            this.btnFocusFar2.UseVisualStyleBackColor = true;
            this.btnFocusFar2.Click += new System.EventHandler(this.btnFocusFar2_Click);
            // 
            // btnFocusFar3
            // 
            this.btnFocusFar3.AccessibleDescription = null;
            this.btnFocusFar3.AccessibleName = null;
            resources.ApplyResources(this.btnFocusFar3, "btnFocusFar3");
            this.btnFocusFar3.BackgroundImage = null;
            this.btnFocusFar3.Name = "btnFocusFar3";
            this.btnFocusFar3.UseVisualStyleBackColor = true;
            this.btnFocusFar3.Click += new System.EventHandler(this.btnFocusFar3_Click);
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // cbFocusZoom
            // 
            this.cbFocusZoom.AccessibleDescription = null;
            this.cbFocusZoom.AccessibleName = null;
            resources.ApplyResources(this.cbFocusZoom, "cbFocusZoom");
            this.cbFocusZoom.BackgroundImage = null;
            this.cbFocusZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFocusZoom.Font = null;
            this.cbFocusZoom.FormattingEnabled = true;
            this.cbFocusZoom.Items.AddRange(new object[] {
            resources.GetString("cbFocusZoom.Items"),
            resources.GetString("cbFocusZoom.Items1")});
            this.cbFocusZoom.Name = "cbFocusZoom";
            this.cbFocusZoom.SelectedIndexChanged += new System.EventHandler(this.cbFocusZoom_SelectedIndexChanged);
            // 
            // CameraSettingsControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.cbFocusZoom);
            this.Controls.Add(this.btnFocusFar1);
            this.Controls.Add(this.btnFocusNear1);
            this.Controls.Add(this.btnFocusFar2);
            this.Controls.Add(this.btnFocusNear2);
            this.Controls.Add(this.btnFocusFar3);
            this.Controls.Add(this.btnFocusNear3);
            this.Controls.Add(this.cbDriveMode);
            this.Controls.Add(this.btnDropper);
            this.Controls.Add(this.tbWBShift);
            this.Controls.Add(this.tbColorTemp);
            this.Controls.Add(this.btnSetWBShift);
            this.Controls.Add(this.lWhiteBalanceShift);
            this.Controls.Add(this.cbAutofocus);
            this.Controls.Add(this.tbLensFocus);
            this.Controls.Add(this.lAutofocus);
            this.Controls.Add(this.lLensFocus);
            this.Controls.Add(this.cbFlashCompensation);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lFlashCompensation);
            this.Controls.Add(this.cbAfMode);
            this.Controls.Add(this.lAfMode);
            this.Controls.Add(this.cbExpositionCompensation);
            this.Controls.Add(this.lExpositionCompensation);
            this.Controls.Add(this.cbMeteringMode);
            this.Controls.Add(this.lMeteringMode);
            this.Controls.Add(this.tbColorTemperature);
            this.Controls.Add(this.lColorTemperature);
            this.Controls.Add(this.cbIsoSensivity);
            this.Controls.Add(this.lIsoSensivity);
            this.Controls.Add(this.cbWhiteBalance);
            this.Controls.Add(this.lWhiteBalance);
            this.Controls.Add(this.cbImageQuality);
            this.Controls.Add(this.lImageQuality);
            this.Controls.Add(this.cbShutterSpeed);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lShutterSpeed);
            this.Controls.Add(this.lDriveMode);
            this.Controls.Add(this.cbAV);
            this.Controls.Add(this.lApertureValue);
            this.Controls.Add(this.tbAEMode);
            this.Controls.Add(this.lShootingMode);
            this.Font = null;
            this.Name = "CameraSettingsControl";
            ((System.ComponentModel.ISupportInitialize)(this.tbColorTemperature)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
