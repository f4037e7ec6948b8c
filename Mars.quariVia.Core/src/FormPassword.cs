/*
 * A modal password dialog with two modes set by SetPasswordMode. In the asking mode, the caller
 * reads Password and compares it itself. In the setting mode, the current-password box shows only
 * when a current password exists. OK runs CheckInput; on an error the offending box is focused
 * with its text selected, a warning is shown, and the dialog stays open.
 */
using System;
using System.Windows.Forms;

namespace Mars.quariVia.Core
{
	/// <summary>
	/// Asks for the admin password, or for a new one. A new password replaces a current one only
	/// after the current one is typed; an empty one is refused unless AllowEmptyPassword.
	/// </summary>
	public class FormPassword : Form
	{
		private string currentPassword = string.Empty;
		private bool newPassword;
		private Label lblCurrent;
		private TextBox txtCurrent;
		private Label lblPassword;
		private TextBox txtPassword;
		private Button btnOk;
		private Button btnCancel;

		public FormPassword()
		{
			InitializeComponent();
			AllowEmptyPassword = true;
			// Starts in asking mode with no current password, so the current box stays hidden
			// until a caller sets another mode.
			SetPasswordMode(false, string.Empty);
		}

		public bool AllowEmptyPassword { get; set; }

		public string Password
		{
			get { return txtPassword.Text; }
		}

		/// <summary>
		/// newPassword asks for a new password (and for currentPassword first, when there is
		/// one); otherwise the password is only asked for, and the caller compares it.
		/// </summary>
		public void SetPasswordMode(bool newPassword, string currentPassword)
		{
			this.newPassword = newPassword;
			// Null counts as no current password.
			this.currentPassword = currentPassword ?? string.Empty;
			bool askCurrent = newPassword && this.currentPassword.Length > 0;
			lblCurrent.Visible = txtCurrent.Visible = askCurrent;
			lblPassword.Text = newPassword ? "New password:" : "Password:";
			Text = newPassword ? "Set the admin password" : "Admin password";
		}

		/// <summary>
		/// The text of what is wrong with the input, or null.
		/// </summary>
		internal string CheckInput()
		{
			// The comparison is ordinal, so case matters.
			if (newPassword && currentPassword.Length > 0 && txtCurrent.Text != currentPassword)
				return Refuse(txtCurrent, Properties.Resources.Password_WrongPassword);
			if (!AllowEmptyPassword && Password.Length == 0)
				return Refuse(txtPassword, Properties.Resources.Password_IsEmpty);
			return null;
		}

		private string Refuse(TextBox box, string message)
		{
			ActiveControl = box;
			box.SelectAll();
			return message;
		}

		private void BtnOkClick(object sender, EventArgs e)
		{
			string error = CheckInput();
			if (error == null)
			{
				DialogResult = DialogResult.OK;
				return;
			}
			MessageBox.Show(this, error, Properties.Resources.Common_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// Refuse already made the wrong box the ActiveControl, so focus returns there after
			// the message closes.
			ActiveControl.Focus();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			(txtCurrent.Visible ? txtCurrent : txtPassword).Focus();
		}

		private void InitializeComponent()
		{
			this.lblCurrent = new System.Windows.Forms.Label();
			this.txtCurrent = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCurrent
			// 
			this.lblCurrent.AutoSize = true;
			this.lblCurrent.Location = new System.Drawing.Point(12, 15);
			this.lblCurrent.Name = "lblCurrent";
			this.lblCurrent.Text = "Current password:";
			// 
			// txtCurrent
			// 
			this.txtCurrent.Location = new System.Drawing.Point(130, 12);
			this.txtCurrent.Name = "txtCurrent";
			this.txtCurrent.Size = new System.Drawing.Size(170, 20);
			this.txtCurrent.TabIndex = 0;
			this.txtCurrent.UseSystemPasswordChar = true;
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(12, 45);
			this.lblPassword.Name = "lblPassword";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(130, 42);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(170, 20);
			this.txtPassword.TabIndex = 1;
			this.txtPassword.UseSystemPasswordChar = true;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(144, 78);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(225, 78);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// FormPassword
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(312, 115);
			this.Controls.Add(this.lblCurrent);
			this.Controls.Add(this.txtCurrent);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPassword";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
