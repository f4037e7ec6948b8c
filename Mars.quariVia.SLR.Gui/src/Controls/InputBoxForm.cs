/*
 * Modal text-entry dialog whose OK button is enabled only when the entered text differs from the
 * value it was opened with and, unless AllowEmpty is set, is not blank. Callers set Value and
 * AllowEmpty, show the dialog and read Value back.
 */
namespace Mars.quariVia.SLR.Gui.Controls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Mars.Common.Controls;
	
	/// <summary>
	/// Description of InputBoxForm.
	/// </summary>
	[AutoCloseForm]
	public class InputBoxForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		
		#region Properties
		
		private string sourceValue;
		internal string Value
		{
			get { return textBox.Text; }
			set
			{
				sourceValue = value;
				textBox.Text = value;
				// Validation runs here as well as from TextChanged, because assigning identical
				// text raises no TextChanged. AllowEmpty is read only when validation runs, so
				// setting it after Value changes nothing until the text next changes.
				TextBoxTextChanged(null, EventArgs.Empty);
			}
		}

		internal bool AllowEmpty { get; set; }
		#endregion
		public InputBoxForm()
		{
			InitializeComponent();
		}
		
		#region Event Processing
		
		private void TextBoxTextChanged(object sender, EventArgs e)
		{
			bool isValid = true;
			if (textBox.Text == sourceValue) isValid = false;
			if (AllowEmpty == false && string.IsNullOrEmpty(textBox.Text.Trim())) isValid = false;

			btnOk.Enabled = isValid;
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(InputBoxForm));
            this.textBox = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox
            // 
            resources.ApplyResources(this.textBox, "textBox");
            this.textBox.Name = "textBox";
            this.textBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // InputBoxForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.textBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBoxForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
