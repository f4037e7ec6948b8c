/*
 * Built like the settings dialog but hosting a CameraSettingsControlId. SetCamera and SetLocked
 * pass through to that control. The explicit ICameraSettingsForm members pass through to the
 * form's own Location, Close, FormClosed and Show, so callers holding only the interface can use
 * this dialog the same way as the other.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Mars.quariVia.SLR.Gui
{
    public class CameraSettingsFormId : Form, ICameraSettingsForm
    {
        private IContainer components;
        private Controls.CameraSettingsControlId cameraSettingsControlId;

        public CameraSettingsFormId()
        {
            InitializeComponent();
        }

        public void SetCamera(Camera newCamera)
        {
            cameraSettingsControlId.SetCamera(newCamera);
        }

        public void SetLocked(Boolean locked)
        {
            // When locked, the whole control is disabled and none of its fields take input until
            // it is unlocked.
            cameraSettingsControlId.Enabled = !locked;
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraSettingsFormId));
            this.cameraSettingsControlId = new Mars.quariVia.SLR.Gui.Controls.CameraSettingsControlId();
            this.SuspendLayout();
            // 
            // cameraSettingsControlId
            // 
            resources.ApplyResources(this.cameraSettingsControlId, "cameraSettingsControlId");
            this.cameraSettingsControlId.Name = "cameraSettingsControlId";
            // 
            // CameraSettingsFormId
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cameraSettingsControlId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CameraSettingsFormId";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
        #endregion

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

        /// <summary>
        /// Shows the dialog modeless with the given window as owner, so it stays above that window
        /// and the call returns at once.
        /// </summary>
        void ICameraSettingsForm.Show(IWin32Window e)
        {
            Show(e);
        }

    }
}
