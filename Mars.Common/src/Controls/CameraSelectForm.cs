using System;
using System.Linq;
using System.Windows.Forms;
using Mars.Common.Interfaces;

namespace Mars.Common.Controls
{
	/// <summary>
	/// Lists the cameras a controller finds; the one chosen is SelectedCameraInfo after OK.
	/// </summary>
	public class CameraSelectForm : Form
	{
		private Label lblCameras;
		private ListBox lstCameras;
		private Button btnOk;
		private Button btnCancel;

		public CameraSelectForm()
		{
			InitializeComponent();
			UpdateButtons();
		}

		public ICameraInfo SelectedCameraInfo
		{
			get { return lstCameras.SelectedItem as ICameraInfo; }
		}

		/// <summary>
		/// Fills the list with the controller's cameras, the one named lastCamera chosen (else the
		/// first).
		/// </summary>
		public void SetController(ICameraController<ICameraInfo> controller, string lastCamera)
		{
			lstCameras.Items.Clear();
			var cameras = controller.CameraList;
			lstCameras.Items.AddRange(cameras.Cast<object>().ToArray());
			var last = cameras.FirstOrDefault(c => c.DisplayName == lastCamera) ?? cameras.FirstOrDefault();
			lstCameras.SelectedItem = last;
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			btnOk.Enabled = lstCameras.SelectedItem != null;
		}

		private void LstCamerasSelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void LstCamerasDoubleClick(object sender, EventArgs e)
		{
			if(lstCameras.SelectedItem == null)
				return;
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.lblCameras = new System.Windows.Forms.Label();
			this.lstCameras = new System.Windows.Forms.ListBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCameras
			// 
			this.lblCameras.AutoSize = true;
			this.lblCameras.Location = new System.Drawing.Point(12, 12);
			this.lblCameras.Name = "lblCameras";
			this.lblCameras.Text = "Connected cameras:";
			// 
			// lstCameras
			// 
			this.lstCameras.DisplayMember = "DisplayName";
			this.lstCameras.Location = new System.Drawing.Point(12, 32);
			this.lstCameras.Name = "lstCameras";
			this.lstCameras.Size = new System.Drawing.Size(296, 108);
			this.lstCameras.TabIndex = 0;
			this.lstCameras.SelectedIndexChanged += new System.EventHandler(this.LstCamerasSelectedIndexChanged);
			this.lstCameras.DoubleClick += new System.EventHandler(this.LstCamerasDoubleClick);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(152, 152);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(233, 152);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// CameraSelectForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 189);
			this.Controls.Add(this.lblCameras);
			this.Controls.Add(this.lstCameras);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CameraSelectForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Select camera";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
