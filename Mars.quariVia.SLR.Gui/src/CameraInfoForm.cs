/*
 * Shows camera details in a fixed dialog holding one CameraInfoControl and passes camera and lock
 * state to it. Its Location is bound to the CameraInfoLocation setting, so moving the form updates
 * that setting right away.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Mars.quariVia.SLR.Gui.Properties;

namespace Mars.quariVia.SLR.Gui
{
    public class CameraInfoForm : Form
    {
        private IContainer components;
        private Controls.CameraInfoControl cameraInfoControl;

        public CameraInfoForm()
        {
            InitializeComponent();
        }

        public void SetCamera(Camera camera)
        {
            cameraInfoControl.SetCamera(camera);
        }

        internal void SetLocked(Boolean locked)
        {
            // Disabling the hosted control stops input to all of its child fields at once.
            cameraInfoControl.Enabled = !locked;
        }

        #region Overrides

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Overrides

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraInfoForm));
            this.cameraInfoControl = new Mars.quariVia.SLR.Gui.Controls.CameraInfoControl();
            this.SuspendLayout();
            // 
            // cameraInfoControl
            // 
            resources.ApplyResources(this.cameraInfoControl, "cameraInfoControl");
            this.cameraInfoControl.Name = "cameraInfoControl";
            // 
            // CameraInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cameraInfoControl);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::Mars.quariVia.SLR.Gui.Properties.Settings.Default, "CameraInfoLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = global::Mars.quariVia.SLR.Gui.Properties.Settings.Default.CameraInfoLocation;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CameraInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
