/*
 * Hosts a CameraSettingsControl in a fixed dialog. SetCamera and SetLocked pass through to that
 * control. The explicit ICameraSettingsForm members pass through to the form's own Location,
 * Close, FormClosed and Show, so a caller holding only the interface can place, show, watch and
 * close it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Mars.quariVia.SLR.Gui
{
    public class CameraSettingsForm : Form, ICameraSettingsForm
    {
        private IContainer components;
        private Controls.CameraSettingsControl cameraSettingsControl;

        public CameraSettingsForm()
        {
            InitializeComponent();
        }

        public void SetCamera(Camera newCamera)
        {
            cameraSettingsControl.SetCamera(newCamera);
        }

        public void SetLocked(Boolean locked)
        {
            cameraSettingsControl.Enabled = !locked;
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraSettingsForm));
            this.cameraSettingsControl = new Mars.quariVia.SLR.Gui.Controls.CameraSettingsControl();
            this.SuspendLayout();
            // 
            // cameraSettingsControl
            // 
            resources.ApplyResources(this.cameraSettingsControl, "cameraSettingsControl");
            this.cameraSettingsControl.Name = "cameraSettingsControl";
            // 
            // CameraSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cameraSettingsControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CameraSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// This property is reachable only through an ICameraSettingsForm reference and reads and
        /// writes the inherited Form.Location.
        /// </summary>
        System.Drawing.Point ICameraSettingsForm.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }

        void ICameraSettingsForm.Close()
        {
            Close();
        }

        /// <summary>
        /// Handlers attach directly to the form's FormClosed event, so removing one through the
        /// interface detaches that same delegate.
        /// </summary>
        event FormClosedEventHandler ICameraSettingsForm.FormClosed
        {
            add
            {
                FormClosed += value;
            }
            remove
            {
                FormClosed -= value;
            }
        }

        void ICameraSettingsForm.Show(IWin32Window e)
        {
            Show(e);
        }
    }
}
