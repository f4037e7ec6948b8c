namespace Mars.quariVia.SLR.Gui.Controls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Mars.quariVia.SLR.Controls;
	using Mars.quariVia.SLR.Gui.Properties;
	
	/// <summary>
	/// Description of CameraSettingsControlId.
	/// </summary>
	public class CameraSettingsControlId : UserControl
	{
		private const string colorTempTextFmt = "{0} K";
		private Camera camera;
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.Label lImageQuality;
		private Mars.quariVia.SLR.Controls.SlrComboBox cbImageQuality;
		private System.Windows.Forms.Label lWhiteBalance;
		private Mars.quariVia.SLR.Controls.SlrComboBox cbWhiteBalance;
		private System.Windows.Forms.Label lMeteringMode;
		private Mars.quariVia.SLR.Controls.SlrComboBox cbMeteringMode;
		#region Constructor

		public CameraSettingsControlId()
		{
			InitializeComponent();
			foreach (Control c in Controls)
			{
				var control = c as ISlrControl;
				if (control != null && string.IsNullOrEmpty(control.NoInfoText))
					control.NoInfoText = Resources.Camera_PropertyNoInfo;
			}
		}
		#endregion
		
		public void SetCamera(Camera newCamera)
		{
			camera = newCamera;
			if (newCamera != null)
			{
				foreach (Control c in Controls)
				{
					var control = c as ISlrControl;
					if (control != null)
						control.SetCamera(newCamera);
				}
				newCamera.StateChanged += CameraOnStateChanged;
			}
			WhiteBalanceSelectionChangeCommitted(null, EventArgs.Empty);
		}

		private void CameraOnStateChanged(StateEvent stateevent, uint parameter)
		{
			// cross thread issues here - have to call BeginInvoke
			if (InvokeRequired)
			{
				BeginInvoke(new StateChangedEventHandler(CameraOnStateChanged), new object[]{stateevent, parameter});
				return;
			}
			
			// when camera struct is changed or camera goes to "Off" state
			// unsubscribe from event here
			switch (stateevent)
			{
				case StateEvent.PropertyChanged:
				case StateEvent.CameraHasShutDown:
					if (camera != null)
						camera.StateChanged -= CameraOnStateChanged;
					return;
			}
		}

		#region Event Processing
		
		private void SaveEvent(object sender, EventArgs e)
		{
			ISlrControl c = sender as ISlrControl;
			if (c == null)
				return;
			c.Save();
		}
		
		private void LensFocusPropertyChanged(object sender, EventArgs e)
		{
			SlrTextBox c = sender as SlrTextBox;
			if (c == null)
				return;
			CameraProperty prop = c.Property;
			if (prop == null)
				return;
			AfMode mode = (AfMode)prop.Value;
			if (mode != AfMode.Manual_Focus)
				c.Text = Mars.quariVia.SLR.Gui.Properties.Resources.AfModeAuto;
		}
		
		private void WhiteBalanceSelectionChangeCommitted(object sender, EventArgs e)
		{
			SaveEvent(sender, e);
		}
		
		private void RenameWBClick(object sender, EventArgs e)
		{
			// rename custom WB1
			using (InputBoxForm form = new InputBoxForm())
			{
				form.Text = string.Format(Resources.Settings_WBUserSettingTitle, "PC1");
				form.Value = string.Empty;
				form.AllowEmpty = true;
				form.ShowDialog(this);
			}
		}
		
		#endregion
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor.
		/// The Forms designer might not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraSettingsControlId));
            this.lImageQuality = new System.Windows.Forms.Label();
            this.lWhiteBalance = new System.Windows.Forms.Label();
            this.lMeteringMode = new System.Windows.Forms.Label();
            this.cbMeteringMode = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.cbWhiteBalance = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.cbImageQuality = new Mars.quariVia.SLR.Controls.SlrComboBox();
            this.SuspendLayout();
            // 
            // lImageQuality
            // 
            resources.ApplyResources(this.lImageQuality, "lImageQuality");
            this.lImageQuality.Name = "lImageQuality";
            // 
            // lWhiteBalance
            // 
            resources.ApplyResources(this.lWhiteBalance, "lWhiteBalance");
            this.lWhiteBalance.Name = "lWhiteBalance";
            // 
            // lMeteringMode
            // 
            resources.ApplyResources(this.lMeteringMode, "lMeteringMode");
            this.lMeteringMode.Name = "lMeteringMode";
            // 
            // cbMeteringMode
            // 
            this.cbMeteringMode.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.MeteringMode;
            this.cbMeteringMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeteringMode.FormattingEnabled = true;
            resources.ApplyResources(this.cbMeteringMode, "cbMeteringMode");
            this.cbMeteringMode.Name = "cbMeteringMode";
            this.cbMeteringMode.NoInfoText = null;
            this.cbMeteringMode.SelectionChangeCommitted += new System.EventHandler(this.SaveEvent);
            // 
            // cbWhiteBalance
            // 
            this.cbWhiteBalance.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.WhiteBalance;
            this.cbWhiteBalance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWhiteBalance.FormattingEnabled = true;
            resources.ApplyResources(this.cbWhiteBalance, "cbWhiteBalance");
            this.cbWhiteBalance.Name = "cbWhiteBalance";
            this.cbWhiteBalance.NoInfoText = null;
            this.cbWhiteBalance.SelectionChangeCommitted += new System.EventHandler(this.WhiteBalanceSelectionChangeCommitted);
            // 
            // cbImageQuality
            // 
            this.cbImageQuality.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.ImageQuality;
            this.cbImageQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbImageQuality.FormattingEnabled = true;
            resources.ApplyResources(this.cbImageQuality, "cbImageQuality");
            this.cbImageQuality.Name = "cbImageQuality";
            this.cbImageQuality.NoInfoText = null;
            this.cbImageQuality.SelectionChangeCommitted += new System.EventHandler(this.SaveEvent);
            // 
            // CameraSettingsControlId
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbMeteringMode);
            this.Controls.Add(this.lMeteringMode);
            this.Controls.Add(this.cbWhiteBalance);
            this.Controls.Add(this.lWhiteBalance);
            this.Controls.Add(this.cbImageQuality);
            this.Controls.Add(this.lImageQuality);
            this.Name = "CameraSettingsControlId";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
