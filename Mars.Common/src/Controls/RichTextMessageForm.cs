using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
	/// <summary>
	/// A message too long or too wide for a message box: the text in a read-only box that scrolls.
	/// </summary>
	public class RichTextMessageForm : Form
	{
		private RichTextBox txtMessage;
		private Button btnOk;

		public RichTextMessageForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the text (plain or RTF) under the title, modal to the owner.
		/// </summary>
		public void Execute(string title, string text, IWin32Window owner)
		{
			Text = title;
			if(text != null && text.StartsWith(@"{\rtf"))
				txtMessage.Rtf = text;
			else
				txtMessage.Text = text;
			ShowDialog(owner);
		}

		private void InitializeComponent()
		{
			this.txtMessage = new System.Windows.Forms.RichTextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtMessage
			// 
			this.txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtMessage.Location = new System.Drawing.Point(12, 12);
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ReadOnly = true;
			this.txtMessage.BackColor = SystemColors.Window;
			this.txtMessage.Size = new System.Drawing.Size(400, 180);
			this.txtMessage.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(337, 202);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			// 
			// RichTextMessageForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(424, 239);
			this.Controls.Add(this.txtMessage);
			this.Controls.Add(this.btnOk);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(240, 160);
			this.Name = "RichTextMessageForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
