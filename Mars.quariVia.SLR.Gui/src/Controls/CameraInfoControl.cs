/*
 * Lays out four labelled SlrTextBox fields for a camera's product name, body id, owner and
 * firmware version. The constructor gives each ISlrControl child that lacks NoInfoText the shared
 * no-info resource text. SetCamera then hands the camera to each such child. Only the owner field,
 * the one not set read-only, saves when focus leaves it.
 */
using System;
using System.ComponentModel;
using Mars.quariVia.SLR.Gui.Properties;

namespace Mars.quariVia.SLR.Gui.Controls
{
    public class CameraInfoControl : System.Windows.Forms.UserControl
    {
        private IContainer components;

        private System.Windows.Forms.Label lProductName;
        private SLR.Controls.SlrTextBox tbProductName;

        private System.Windows.Forms.Label lBodyId;
        private SLR.Controls.SlrTextBox tbBodyId;

        private System.Windows.Forms.Label lOwner;
        private SLR.Controls.SlrTextBox tbOwner;

        private System.Windows.Forms.Label lFirmwareVersion;
        private SLR.Controls.SlrTextBox tbFirmwareVersion;

        #region Constructors

        public CameraInfoControl()
        {
            // This call must run first, because Controls stays empty until it does and the loop
            // below would find nothing to fill.
            InitializeComponent();

            // Only direct children are scanned, and labels fail the ISlrControl cast and are
            // skipped.
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                var asSlrControl = control as SLR.Controls.ISlrControl;
                if (asSlrControl == null)
                {
                    continue;
                }

                // The designer sets NoInfoText to null on all four text boxes, so each of them
                // receives the resource text here.
                if (String.IsNullOrEmpty(asSlrControl.NoInfoText))
                {
                    asSlrControl.NoInfoText = Mars.quariVia.SLR.Gui.Properties.Resources.Camera_PropertyNoInfo;
                }
            }
        }

        #endregion Constructors

        #region Action methods

        public void SetCamera(Camera newCamera)
        {
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                var asSlrControl = control as SLR.Controls.ISlrControl;
                if (asSlrControl == null)
                {
                    continue;
                }

                asSlrControl.SetCamera(newCamera);
            }

        }

        /// <summary>
        /// This handler is wired to the owner box's Leave event, and any sender that is not an
        /// ISlrControl is ignored.
        /// </summary>
        private void SaveEvent(Object sender, EventArgs e)
        {
            var asSlrControl = sender as SLR.Controls.ISlrControl;
            if (asSlrControl == null)
            {
                return;
            }
            asSlrControl.Save();
        }

        #endregion Action methods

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraInfoControl));
            this.lProductName = new System.Windows.Forms.Label();
            this.tbProductName = new Mars.quariVia.SLR.Controls.SlrTextBox();
            this.lBodyId = new System.Windows.Forms.Label();
            this.tbBodyId = new Mars.quariVia.SLR.Controls.SlrTextBox();
            this.lOwner = new System.Windows.Forms.Label();
            this.tbOwner = new Mars.quariVia.SLR.Controls.SlrTextBox();
            this.lFirmwareVersion = new System.Windows.Forms.Label();
            this.tbFirmwareVersion = new Mars.quariVia.SLR.Controls.SlrTextBox();
            this.SuspendLayout();
            // 
            // lProductName
            // 
            this.lProductName.AccessibleDescription = null;
            this.lProductName.AccessibleName = null;
            resources.ApplyResources(this.lProductName, "lProductName");
            this.lProductName.Font = null;
            this.lProductName.Name = "lProductName";
            // 
            // tbProductName
            // 
            this.tbProductName.AccessibleDescription = null;
            this.tbProductName.AccessibleName = null;
            resources.ApplyResources(this.tbProductName, "tbProductName");
            this.tbProductName.BackgroundImage = null;
            this.tbProductName.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.ProductName;
            this.tbProductName.Font = null;
            this.tbProductName.Name = "tbProductName";
            this.tbProductName.NoInfoText = null;
            this.tbProductName.ReadOnly = true;
            // 
            // lBodyId
            // 
            this.lBodyId.AccessibleDescription = null;
            this.lBodyId.AccessibleName = null;
            resources.ApplyResources(this.lBodyId, "lBodyId");
            this.lBodyId.Font = null;
            this.lBodyId.Name = "lBodyId";
            // 
            // tbBodyId
            // 
            this.tbBodyId.AccessibleDescription = null;
            this.tbBodyId.AccessibleName = null;
            resources.ApplyResources(this.tbBodyId, "tbBodyId");
            this.tbBodyId.BackgroundImage = null;
            this.tbBodyId.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.BodyId;
            this.tbBodyId.Font = null;
            this.tbBodyId.Name = "tbBodyId";
            this.tbBodyId.NoInfoText = null;
            this.tbBodyId.ReadOnly = true;
            // 
            // lOwner
            // 
            this.lOwner.AccessibleDescription = null;
            this.lOwner.AccessibleName = null;
            resources.ApplyResources(this.lOwner, "lOwner");
            this.lOwner.Font = null;
            this.lOwner.Name = "lOwner";
            // 
            // tbOwner
            // 
            this.tbOwner.AccessibleDescription = null;
            this.tbOwner.AccessibleName = null;
            resources.ApplyResources(this.tbOwner, "tbOwner");
            this.tbOwner.BackgroundImage = null;
            this.tbOwner.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.Owner;
            this.tbOwner.Font = null;
            this.tbOwner.Name = "tbOwner";
            this.tbOwner.NoInfoText = null;
            this.tbOwner.Leave += new System.EventHandler(this.SaveEvent);
            // 
            // lFirmwareVersion
            // 
            this.lFirmwareVersion.AccessibleDescription = null;
            this.lFirmwareVersion.AccessibleName = null;
            resources.ApplyResources(this.lFirmwareVersion, "lFirmwareVersion");
            this.lFirmwareVersion.Font = null;
            this.lFirmwareVersion.Name = "lFirmwareVersion";
            // 
            // tbFirmwareVersion
            // 
            this.tbFirmwareVersion.AccessibleDescription = null;
            this.tbFirmwareVersion.AccessibleName = null;
            resources.ApplyResources(this.tbFirmwareVersion, "tbFirmwareVersion");
            this.tbFirmwareVersion.BackgroundImage = null;
            this.tbFirmwareVersion.CameraPropertyName = Mars.quariVia.SLR.CameraPropertyName.FirmwareVersion;
            this.tbFirmwareVersion.Font = null;
            this.tbFirmwareVersion.Name = "tbFirmwareVersion";
            this.tbFirmwareVersion.NoInfoText = null;
            this.tbFirmwareVersion.ReadOnly = true;
            // 
            // CameraInfoControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.tbFirmwareVersion);
            this.Controls.Add(this.lFirmwareVersion);
            this.Controls.Add(this.tbOwner);
            this.Controls.Add(this.lOwner);
            this.Controls.Add(this.tbBodyId);
            this.Controls.Add(this.lBodyId);
            this.Controls.Add(this.tbProductName);
            this.Controls.Add(this.lProductName);
            this.Font = null;
            this.Name = "CameraInfoControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
