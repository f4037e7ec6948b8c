namespace Mars.quariVia.SLR.Gui
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.txtStatusbar = new System.Windows.Forms.ToolStripStatusLabel();
            this.shotSizeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.previewSizeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.previewScaleStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblBattery = new System.Windows.Forms.ToolStripStatusLabel();
            this.gradientPanel = new System.Windows.Forms.Panel();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.systrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.liveViewSurface = new Mars.Common.Controls.LiveViewSurface();
            this.btnProcessingSettings = new Mars.Common.Controls.CommandLink();
            this.btnCaptureFile = new Mars.Common.Controls.CommandLink();
            this.btnCameraSettings = new Mars.Common.Controls.CommandLink();
            this.btnRotateLeft = new Mars.Common.Controls.CommandLink();
            this.btnRotateRight = new Mars.Common.Controls.CommandLink();
            this.btnCaptureTWAIN = new Mars.Common.Controls.CommandLink();
            this.btnUpdateAeAf = new Mars.Common.Controls.CommandLink();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProcessingSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBackgroundCorrection = new System.Windows.Forms.ToolStripMenuItem();
            this.miFileFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCameraSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCameraInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.miSecondaryView = new System.Windows.Forms.ToolStripMenuItem();
            this.fakeToolStripSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.miViewScale10 = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewScale25 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewActualSize = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCamera = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCameraCaptureToTWAIN = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCaptureTWAIN = new System.Windows.Forms.ToolStripMenuItem();
            this.miCameraFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.mnuSelectCamera = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.miCameraFakeSeparator2 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.mnuPopUpBuiltInFlash = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCameraBodyControl = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAdmin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLockSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAdminPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.miFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpContent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.miCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLiveView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRotateRight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRotateLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRotationReset = new System.Windows.Forms.ToolStripMenuItem();
            this.fakeToolStripSeparator2 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.gridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crossHairToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exposureControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.informantCountdown = new Mars.quariVia.Voice.InformantCountdownControl();
            this.statusStrip.SuspendLayout();
            this.systrayMenu.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtStatusbar,
            this.shotSizeStatusLabel,
            this.previewSizeStatusLabel,
            this.previewScaleStatusLabel,
            this.lblBattery});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.ShowItemToolTips = true;
            this.statusStrip.TabStop = true;
            // 
            // txtStatusbar
            // 
            resources.ApplyResources(this.txtStatusbar, "txtStatusbar");
            this.txtStatusbar.BackColor = System.Drawing.Color.Transparent;
            this.txtStatusbar.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.txtStatusbar.Name = "txtStatusbar";
            this.txtStatusbar.Spring = true;
            // 
            // shotSizeStatusLabel
            // 
            resources.ApplyResources(this.shotSizeStatusLabel, "shotSizeStatusLabel");
            this.shotSizeStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.shotSizeStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.shotSizeStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.shotSizeStatusLabel.Name = "shotSizeStatusLabel";
            // 
            // previewSizeStatusLabel
            // 
            resources.ApplyResources(this.previewSizeStatusLabel, "previewSizeStatusLabel");
            this.previewSizeStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.previewSizeStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.previewSizeStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.previewSizeStatusLabel.Name = "previewSizeStatusLabel";
            // 
            // previewScaleStatusLabel
            // 
            resources.ApplyResources(this.previewScaleStatusLabel, "previewScaleStatusLabel");
            this.previewScaleStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.previewScaleStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.previewScaleStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.previewScaleStatusLabel.Name = "previewScaleStatusLabel";
            // 
            // lblBattery
            // 
            resources.ApplyResources(this.lblBattery, "lblBattery");
            this.lblBattery.BackColor = System.Drawing.Color.Transparent;
            this.lblBattery.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.lblBattery.Name = "lblBattery";
            // 
            // gradientPanel
            // 
            resources.ApplyResources(this.gradientPanel, "gradientPanel");
            this.gradientPanel.Name = "gradientPanel";
            // 
            // trayIcon
            // 
            resources.ApplyResources(this.trayIcon, "trayIcon");
            this.trayIcon.ContextMenuStrip = this.systrayMenu;
            this.trayIcon.DoubleClick += new System.EventHandler(this.RestoreToolStripMenuItemClick);
            // 
            // systrayMenu
            // 
            this.systrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreToolStripMenuItem,
            this.toolStripMenuItem1,
            this.closeToolStripMenuItem});
            this.systrayMenu.Name = "systrayMenu";
            resources.ApplyResources(this.systrayMenu, "systrayMenu");
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            resources.ApplyResources(this.restoreToolStripMenuItem, "restoreToolStripMenuItem");
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.RestoreToolStripMenuItemClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.ExitClick);
            // 
            // dlgSaveFile
            // 
            resources.ApplyResources(this.dlgSaveFile, "dlgSaveFile");
            // 
            // liveViewSurface
            // 
            resources.ApplyResources(this.liveViewSurface, "liveViewSurface");
            this.liveViewSurface.BackColor = System.Drawing.Color.Black;
            this.liveViewSurface.Image = null;
            this.liveViewSurface.IsAutoresizable = false;
            this.liveViewSurface.Name = "liveViewSurface";
            // 
            // btnProcessingSettings
            // 
            resources.ApplyResources(this.btnProcessingSettings, "btnProcessingSettings");
            this.btnProcessingSettings.Checked = false;
            this.btnProcessingSettings.DescriptionText = "";
            this.btnProcessingSettings.HeaderText = "Processing Settings";
            this.btnProcessingSettings.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnProcessingSettings.Name = "btnProcessingSettings";
            this.btnProcessingSettings.Click += new System.EventHandler(this.FaceSettingsClick);
            // 
            // btnCaptureFile
            // 
            resources.ApplyResources(this.btnCaptureFile, "btnCaptureFile");
            this.btnCaptureFile.Checked = false;
            this.btnCaptureFile.DescriptionText = "";
            this.btnCaptureFile.HeaderText = "Capture to File";
            this.btnCaptureFile.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnCaptureFile.Name = "btnCaptureFile";
            this.btnCaptureFile.Click += new System.EventHandler(this.CaptureToFileClick);
            // 
            // btnCameraSettings
            // 
            resources.ApplyResources(this.btnCameraSettings, "btnCameraSettings");
            this.btnCameraSettings.Checked = false;
            this.btnCameraSettings.DescriptionText = "";
            this.btnCameraSettings.HeaderText = "Camera Settings";
            this.btnCameraSettings.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnCameraSettings.Name = "btnCameraSettings";
            this.btnCameraSettings.Click += new System.EventHandler(this.CameraSettingsClick);
            // 
            // btnRotateLeft
            // 
            resources.ApplyResources(this.btnRotateLeft, "btnRotateLeft");
            this.btnRotateLeft.Checked = false;
            this.btnRotateLeft.DescriptionText = "";
            this.btnRotateLeft.HeaderText = "Rotate Left";
            this.btnRotateLeft.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnRotateLeft.Name = "btnRotateLeft";
            this.btnRotateLeft.Click += new System.EventHandler(this.RotateLeftClick);
            // 
            // btnRotateRight
            // 
            resources.ApplyResources(this.btnRotateRight, "btnRotateRight");
            this.btnRotateRight.Checked = false;
            this.btnRotateRight.DescriptionText = "";
            this.btnRotateRight.HeaderText = "Rotate Right";
            this.btnRotateRight.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnRotateRight.Name = "btnRotateRight";
            this.btnRotateRight.Click += new System.EventHandler(this.RotateRightClick);
            // 
            // btnCaptureTWAIN
            // 
            resources.ApplyResources(this.btnCaptureTWAIN, "btnCaptureTWAIN");
            this.btnCaptureTWAIN.Checked = false;
            this.btnCaptureTWAIN.DescriptionText = "";
            this.btnCaptureTWAIN.HeaderText = "Capture to TWAIN";
            this.btnCaptureTWAIN.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnCaptureTWAIN.Name = "btnCaptureTWAIN";
            this.btnCaptureTWAIN.Click += new System.EventHandler(this.CaptureToTwainClick);
            // 
            // btnUpdateAeAf
            // 
            resources.ApplyResources(this.btnUpdateAeAf, "btnUpdateAeAf");
            this.btnUpdateAeAf.Checked = false;
            this.btnUpdateAeAf.DescriptionText = "";
            this.btnUpdateAeAf.HeaderText = "Update AE/AF";
            this.btnUpdateAeAf.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnUpdateAeAf.Name = "btnUpdateAeAf";
            this.btnUpdateAeAf.Click += new System.EventHandler(this.UpdateAeAfClick);
            // 
            // mainMenu
            // 
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuView,
            this.mnuCamera,
            this.mnuAdmin,
            this.miFakeSeparator1,
            this.mnuHelp,
            this.mnuLiveView});
            this.mainMenu.Name = "mainMenu";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOptions,
            this.mnuProcessingSettings,
            this.mnuBackgroundCorrection,
            this.miFileFakeSeparator1,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            resources.ApplyResources(this.mnuFile, "mnuFile");
            // 
            // mnuOptions
            // 
            this.mnuOptions.Name = "mnuOptions";
            resources.ApplyResources(this.mnuOptions, "mnuOptions");
            this.mnuOptions.Click += new System.EventHandler(this.OptionsClick);
            // 
            // mnuProcessingSettings
            // 
            this.mnuProcessingSettings.Name = "mnuProcessingSettings";
            resources.ApplyResources(this.mnuProcessingSettings, "mnuProcessingSettings");
            this.mnuProcessingSettings.Click += new System.EventHandler(this.ProcessingSettingsClick);
            // 
            // mnuBackgroundCorrection
            // 
            this.mnuBackgroundCorrection.Name = "mnuBackgroundCorrection";
            resources.ApplyResources(this.mnuBackgroundCorrection, "mnuBackgroundCorrection");
            this.mnuBackgroundCorrection.Click += new System.EventHandler(this.mnuBackgroundCorrection_Click);
            // 
            // miFileFakeSeparator1
            // 
            this.miFileFakeSeparator1.Name = "miFileFakeSeparator1";
            resources.ApplyResources(this.miFileFakeSeparator1, "miFileFakeSeparator1");
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            resources.ApplyResources(this.mnuExit, "mnuExit");
            this.mnuExit.Click += new System.EventHandler(this.ExitClick);
            // 
            // mnuView
            // 
            this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCameraSettings,
            this.mnuCameraInfo,
            this.miSecondaryView,
            this.fakeToolStripSeparator1,
            this.miViewScale10,
            this.miViewScale25,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.miViewActualSize,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11});
            this.mnuView.Name = "mnuView";
            resources.ApplyResources(this.mnuView, "mnuView");
            // 
            // mnuCameraSettings
            // 
            this.mnuCameraSettings.Name = "mnuCameraSettings";
            resources.ApplyResources(this.mnuCameraSettings, "mnuCameraSettings");
            this.mnuCameraSettings.Click += new System.EventHandler(this.CameraSettingsClick);
            // 
            // mnuCameraInfo
            // 
            this.mnuCameraInfo.Name = "mnuCameraInfo";
            resources.ApplyResources(this.mnuCameraInfo, "mnuCameraInfo");
            this.mnuCameraInfo.Click += new System.EventHandler(this.CameraInfoClick);
            // 
            // miSecondaryView
            // 
            this.miSecondaryView.Name = "miSecondaryView";
            resources.ApplyResources(this.miSecondaryView, "miSecondaryView");
            this.miSecondaryView.Click += new System.EventHandler(this.miSecondaryView_Click);
            // 
            // fakeToolStripSeparator1
            // 
            this.fakeToolStripSeparator1.Name = "fakeToolStripSeparator1";
            resources.ApplyResources(this.fakeToolStripSeparator1, "fakeToolStripSeparator1");
            // 
            // miViewScale10
            // 
            this.miViewScale10.Name = "miViewScale10";
            resources.ApplyResources(this.miViewScale10, "miViewScale10");
            this.miViewScale10.Tag = "10";
            this.miViewScale10.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // miViewScale25
            // 
            this.miViewScale25.Name = "miViewScale25";
            resources.ApplyResources(this.miViewScale25, "miViewScale25");
            this.miViewScale25.Tag = "25";
            this.miViewScale25.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Tag = "33";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Tag = "50";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Tag = "75";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // miViewActualSize
            // 
            this.miViewActualSize.Name = "miViewActualSize";
            resources.ApplyResources(this.miViewActualSize, "miViewActualSize");
            this.miViewActualSize.Tag = "100";
            this.miViewActualSize.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            this.toolStripMenuItem7.Tag = "150";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            this.toolStripMenuItem8.Tag = "200";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            this.toolStripMenuItem9.Tag = "250";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            this.toolStripMenuItem10.Tag = "300";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            this.toolStripMenuItem11.Tag = "400";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // mnuCamera
            // 
            this.mnuCamera.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCameraCaptureToTWAIN,
            this.mnuCaptureTWAIN,
            this.miCameraFakeSeparator1,
            this.mnuSelectCamera,
            this.mnuReconnect,
            this.miCameraFakeSeparator2,
            this.mnuPopUpBuiltInFlash,
            this.mnuCameraBodyControl});
            this.mnuCamera.Name = "mnuCamera";
            resources.ApplyResources(this.mnuCamera, "mnuCamera");
            // 
            // mnuCameraCaptureToTWAIN
            // 
            resources.ApplyResources(this.mnuCameraCaptureToTWAIN, "mnuCameraCaptureToTWAIN");
            this.mnuCameraCaptureToTWAIN.Name = "mnuCameraCaptureToTWAIN";
            this.mnuCameraCaptureToTWAIN.Click += new System.EventHandler(this.CaptureToTwainClick);
            // 
            // mnuCaptureTWAIN
            // 
            resources.ApplyResources(this.mnuCaptureTWAIN, "mnuCaptureTWAIN");
            this.mnuCaptureTWAIN.Name = "mnuCaptureTWAIN";
            this.mnuCaptureTWAIN.Click += new System.EventHandler(this.CaptureToTwainClick);
            // 
            // miCameraFakeSeparator1
            // 
            this.miCameraFakeSeparator1.Name = "miCameraFakeSeparator1";
            resources.ApplyResources(this.miCameraFakeSeparator1, "miCameraFakeSeparator1");
            // 
            // mnuSelectCamera
            // 
            this.mnuSelectCamera.Name = "mnuSelectCamera";
            resources.ApplyResources(this.mnuSelectCamera, "mnuSelectCamera");
            this.mnuSelectCamera.Click += new System.EventHandler(this.SelectCameraClick);
            // 
            // mnuReconnect
            // 
            this.mnuReconnect.Name = "mnuReconnect";
            resources.ApplyResources(this.mnuReconnect, "mnuReconnect");
            this.mnuReconnect.Click += new System.EventHandler(this.ReconnectClick);
            // 
            // miCameraFakeSeparator2
            // 
            this.miCameraFakeSeparator2.Name = "miCameraFakeSeparator2";
            resources.ApplyResources(this.miCameraFakeSeparator2, "miCameraFakeSeparator2");
            // 
            // mnuPopUpBuiltInFlash
            // 
            this.mnuPopUpBuiltInFlash.Name = "mnuPopUpBuiltInFlash";
            resources.ApplyResources(this.mnuPopUpBuiltInFlash, "mnuPopUpBuiltInFlash");
            this.mnuPopUpBuiltInFlash.Click += new System.EventHandler(this.mnuPopUpBuiltInFlash_Click);
            // 
            // mnuCameraBodyControl
            // 
            this.mnuCameraBodyControl.CheckOnClick = true;
            this.mnuCameraBodyControl.Name = "mnuCameraBodyControl";
            resources.ApplyResources(this.mnuCameraBodyControl, "mnuCameraBodyControl");
            this.mnuCameraBodyControl.Click += new System.EventHandler(this.mnuCameraBodyControl_Click);
            // 
            // mnuAdmin
            // 
            this.mnuAdmin.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuAdmin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLockSettings,
            this.mnuAdminPassword});
            this.mnuAdmin.Name = "mnuAdmin";
            resources.ApplyResources(this.mnuAdmin, "mnuAdmin");
            this.mnuAdmin.Click += new System.EventHandler(this.AdminClick);
            // 
            // mnuLockSettings
            // 
            this.mnuLockSettings.Name = "mnuLockSettings";
            resources.ApplyResources(this.mnuLockSettings, "mnuLockSettings");
            this.mnuLockSettings.Click += new System.EventHandler(this.LockSettingsClick);
            // 
            // mnuAdminPassword
            // 
            resources.ApplyResources(this.mnuAdminPassword, "mnuAdminPassword");
            this.mnuAdminPassword.Name = "mnuAdminPassword";
            this.mnuAdminPassword.Click += new System.EventHandler(this.AdminPasswordClick);
            // 
            // miFakeSeparator1
            // 
            this.miFakeSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.miFakeSeparator1.Name = "miFakeSeparator1";
            resources.ApplyResources(this.miFakeSeparator1, "miFakeSeparator1");
            // 
            // mnuHelp
            // 
            this.mnuHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.mnuHelpContent,
            this.mnuFakeSeparator1,
            this.miCheckForUpdates,
            this.mnuAbout});
            resources.ApplyResources(this.mnuHelp, "mnuHelp");
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Padding = new System.Windows.Forms.Padding(30, 10, 10, 10);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.HelpContentClick);
            // 
            // mnuHelpContent
            // 
            this.mnuHelpContent.Name = "mnuHelpContent";
            resources.ApplyResources(this.mnuHelpContent, "mnuHelpContent");
            this.mnuHelpContent.Click += new System.EventHandler(this.ErrorReportClick);
            // 
            // mnuFakeSeparator1
            // 
            this.mnuFakeSeparator1.Name = "mnuFakeSeparator1";
            resources.ApplyResources(this.mnuFakeSeparator1, "mnuFakeSeparator1");
            // 
            // miCheckForUpdates
            // 
            this.miCheckForUpdates.Name = "miCheckForUpdates";
            resources.ApplyResources(this.miCheckForUpdates, "miCheckForUpdates");
            this.miCheckForUpdates.Click += new System.EventHandler(this.CheckForUpdatesClick);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Name = "mnuAbout";
            resources.ApplyResources(this.mnuAbout, "mnuAbout");
            this.mnuAbout.Click += new System.EventHandler(this.AboutClick);
            // 
            // mnuLiveView
            // 
            this.mnuLiveView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRotateRight,
            this.mnuRotateLeft,
            this.mnuRotationReset,
            this.fakeToolStripSeparator2,
            this.gridToolStripMenuItem,
            this.crossHairToolStripMenuItem,
            this.exposureControlToolStripMenuItem});
            this.mnuLiveView.Name = "mnuLiveView";
            resources.ApplyResources(this.mnuLiveView, "mnuLiveView");
            // 
            // mnuRotateRight
            // 
            this.mnuRotateRight.Name = "mnuRotateRight";
            resources.ApplyResources(this.mnuRotateRight, "mnuRotateRight");
            this.mnuRotateRight.Click += new System.EventHandler(this.RotateRightClick);
            // 
            // mnuRotateLeft
            // 
            this.mnuRotateLeft.Name = "mnuRotateLeft";
            resources.ApplyResources(this.mnuRotateLeft, "mnuRotateLeft");
            this.mnuRotateLeft.Click += new System.EventHandler(this.RotateLeftClick);
            // 
            // mnuRotationReset
            // 
            this.mnuRotationReset.Name = "mnuRotationReset";
            resources.ApplyResources(this.mnuRotationReset, "mnuRotationReset");
            this.mnuRotationReset.Click += new System.EventHandler(this.RotationResetClick);
            // 
            // fakeToolStripSeparator2
            // 
            this.fakeToolStripSeparator2.Name = "fakeToolStripSeparator2";
            resources.ApplyResources(this.fakeToolStripSeparator2, "fakeToolStripSeparator2");
            // 
            // gridToolStripMenuItem
            // 
            this.gridToolStripMenuItem.Name = "gridToolStripMenuItem";
            resources.ApplyResources(this.gridToolStripMenuItem, "gridToolStripMenuItem");
            // 
            // crossHairToolStripMenuItem
            // 
            this.crossHairToolStripMenuItem.Name = "crossHairToolStripMenuItem";
            resources.ApplyResources(this.crossHairToolStripMenuItem, "crossHairToolStripMenuItem");
            // 
            // exposureControlToolStripMenuItem
            // 
            this.exposureControlToolStripMenuItem.CheckOnClick = true;
            this.exposureControlToolStripMenuItem.Name = "exposureControlToolStripMenuItem";
            resources.ApplyResources(this.exposureControlToolStripMenuItem, "exposureControlToolStripMenuItem");
            // 
            // informantCountdown
            // 
            resources.ApplyResources(this.informantCountdown, "informantCountdown");
            this.informantCountdown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.informantCountdown.Name = "informantCountdown";
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.informantCountdown);
            this.Controls.Add(this.btnUpdateAeAf);
            this.Controls.Add(this.liveViewSurface);
            this.Controls.Add(this.gradientPanel);
            this.Controls.Add(this.btnProcessingSettings);
            this.Controls.Add(this.btnCaptureFile);
            this.Controls.Add(this.btnCameraSettings);
            this.Controls.Add(this.btnRotateLeft);
            this.Controls.Add(this.btnRotateRight);
            this.Controls.Add(this.btnCaptureTWAIN);
            this.Controls.Add(this.mainMenu);
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.systrayMenu.ResumeLayout(false);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip;
        private Mars.Common.Controls.CommandLink btnCaptureTWAIN;
        private Mars.Common.Controls.CommandLink btnRotateRight;
        private Mars.Common.Controls.CommandLink btnRotateLeft;
        private Mars.Common.Controls.CommandLink btnCameraSettings;
        private System.Windows.Forms.Panel gradientPanel;
        private System.Windows.Forms.ToolStripStatusLabel txtStatusbar;
        private Mars.Common.Controls.CommandLink btnCaptureFile;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.ContextMenuStrip systrayMenu;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel lblBattery;
        private System.Windows.Forms.SaveFileDialog dlgSaveFile;
        private Mars.Common.Controls.CommandLink btnProcessingSettings;
        private Mars.Common.Controls.LiveViewSurface liveViewSurface;
        private Mars.Common.Controls.CommandLink btnUpdateAeAf;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuOptions;
        private System.Windows.Forms.ToolStripMenuItem mnuProcessingSettings;
        private Mars.Common.Controls.FakeToolStripSeparator miFileFakeSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuView;
        private System.Windows.Forms.ToolStripMenuItem mnuCameraSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuCamera;
        private System.Windows.Forms.ToolStripMenuItem mnuCaptureTWAIN;
        private System.Windows.Forms.ToolStripMenuItem mnuCameraCaptureToTWAIN;
        private Mars.Common.Controls.FakeToolStripSeparator miCameraFakeSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectCamera;
        private System.Windows.Forms.ToolStripMenuItem mnuAdmin;
        private System.Windows.Forms.ToolStripMenuItem mnuLockSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuAdminPassword;
        private Mars.Common.Controls.FakeToolStripSeparator miFakeSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpContent;
        private System.Windows.Forms.ToolStripMenuItem mnuCameraInfo;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private Mars.Common.Controls.FakeToolStripSeparator mnuFakeSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miCheckForUpdates;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        private System.Windows.Forms.ToolStripMenuItem mnuLiveView;
        private System.Windows.Forms.ToolStripMenuItem mnuRotateRight;
        private System.Windows.Forms.ToolStripMenuItem mnuRotateLeft;
        private System.Windows.Forms.ToolStripMenuItem mnuRotationReset;
        private System.Windows.Forms.ToolStripMenuItem mnuReconnect;
        private Mars.Common.Controls.FakeToolStripSeparator miCameraFakeSeparator2;
        private Mars.quariVia.Voice.InformantCountdownControl informantCountdown;
        private Mars.Common.Controls.FakeToolStripSeparator fakeToolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miViewScale10;
        private System.Windows.Forms.ToolStripMenuItem miViewScale25;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem miViewActualSize;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripStatusLabel shotSizeStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel previewSizeStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel previewScaleStatusLabel;
        private Mars.Common.Controls.FakeToolStripSeparator fakeToolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem gridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem crossHairToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exposureControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuPopUpBuiltInFlash;
        private System.Windows.Forms.ToolStripMenuItem mnuBackgroundCorrection;
        private System.Windows.Forms.ToolStripMenuItem mnuCameraBodyControl;
        private System.Windows.Forms.ToolStripMenuItem miSecondaryView;
    }
}
