/*
 * Builds a fixed About dialog. The constructor lays out the controls, then fills the labels from
 * AppInfo and the protection state. It shows either the demo text or the activation serial number.
 * Its single OK button both accepts and cancels.
 */
using System.Drawing;
using System.Windows.Forms;
using Mars.Common;
using Mars.quariVia.Core.Protection;

namespace Mars.quariVia.Core
{
	/// <summary>
	/// The product, its version, and the serial number it is activated with (or that it runs in
	/// demo mode).
	/// </summary>
	public class AboutForm : Form
	{
		private Label lblProduct;
		private Label lblVersion;
		private Label lblLicense;
		private Button btnOk;

		public AboutForm()
		{
			InitializeComponent();
			Text = "About " + AppInfo.ProductName;
			lblProduct.Text = AppInfo.ProductName;
			lblVersion.Text = "Version " + AppInfo.Version;
			lblLicense.Text = ProtectionStatus.DemoMode ? TxtRes.DemoMode : "Serial number: " + ActivationCheck.SerialNumber;
		}

		private void InitializeComponent()
		{
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblLicense = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.AutoSize = true;
			this.lblProduct.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily, 14F, FontStyle.Bold);
			this.lblProduct.Location = new System.Drawing.Point(16, 16);
			this.lblProduct.Name = "lblProduct";
			// 
			// lblVersion
			// 
			this.lblVersion.AutoSize = true;
			this.lblVersion.Location = new System.Drawing.Point(18, 52);
			this.lblVersion.Name = "lblVersion";
			// 
			// lblLicense
			// 
			this.lblLicense.AutoSize = true;
			this.lblLicense.Location = new System.Drawing.Point(18, 76);
			this.lblLicense.Name = "lblLicense";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(217, 108);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(304, 145);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblLicense);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
