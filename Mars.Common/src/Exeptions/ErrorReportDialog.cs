using System;
using System.IO;
using System.Windows.Forms;

namespace Mars.Common.Exeptions
{
	/// <summary>
	/// Shows what an error report holds and saves it as one archive where the user chooses.
	/// </summary>
	public class ErrorReportDialog : Form
	{
		private readonly ErrorReport report;
		private Label lblInfo;
		private TextBox txtReport;
		private Button btnSave;
		private Button btnClose;

		public ErrorReportDialog(ErrorReport report)
		{
			this.report = report;
			InitializeComponent();
			Text = report.ProductName + " - error report";
			if(report.Exception != null)
				lblInfo.Text = "An error occurred. Save this report and send it to the support:";
			txtReport.Text = report.Text.Replace("\r\n", "\n").Replace("\n", "\r\n");
		}

		private void BtnSaveClick(object sender, EventArgs e)
		{
			using(var dialog = new SaveFileDialog())
			{
				dialog.Filter = "ZIP archive (*.zip)|*.zip";
				dialog.FileName = string.Format("{0}-report-{1:yyyyMMdd-HHmmss}.zip", report.ProductName, report.Time);
				if(dialog.ShowDialog(this) != DialogResult.OK)
					return;
				try
				{
					report.Save(dialog.FileName);
				}
				catch(Exception ex) when(ex is IOException || ex is UnauthorizedAccessException)
				{
					MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.lblInfo = new System.Windows.Forms.Label();
			this.txtReport = new System.Windows.Forms.TextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInfo
			// 
			this.lblInfo.AutoSize = true;
			this.lblInfo.Location = new System.Drawing.Point(12, 12);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Text = "Save this report with the program's files and send it to the support:";
			// 
			// txtReport
			// 
			this.txtReport.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtReport.Location = new System.Drawing.Point(12, 34);
			this.txtReport.Multiline = true;
			this.txtReport.Name = "txtReport";
			this.txtReport.ReadOnly = true;
			this.txtReport.ScrollBars = ScrollBars.Both;
			this.txtReport.WordWrap = false;
			this.txtReport.Size = new System.Drawing.Size(520, 260);
			this.txtReport.TabIndex = 2;
			// 
			// btnSave
			// 
			this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSave.Location = new System.Drawing.Point(376, 304);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 25);
			this.btnSave.TabIndex = 0;
			this.btnSave.Text = "Save...";
			this.btnSave.Click += new System.EventHandler(this.BtnSaveClick);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(457, 304);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 25);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			// 
			// ErrorReportDialog
			// 
			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(544, 341);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.txtReport);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnClose);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(360, 240);
			this.Name = "ErrorReportDialog";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
