/*
 * Dialog for editing a WhiteBalanceShift with two track bars, AB and GM, each limited to -9..9.
 * The caller sets Shift before showing the dialog, and Load copies it into the bars. Every scroll
 * or Reset replaces Shift with a new instance built from the bars, and the read-only box shows
 * Shift.ToString() after each change.
 */
namespace Mars.quariVia.SLR.Gui.Controls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Mars.Common.Controls;
	
	/// <summary>
	/// Description of WhiteBalanceShiftForm.
	/// </summary>
	[AutoCloseForm]
	public class WhiteBalanceShiftForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lBlue;
		private System.Windows.Forms.TrackBar tbAB;
		private System.Windows.Forms.Label lAmber;
		private System.Windows.Forms.Label lMagents;
		private System.Windows.Forms.TrackBar tbGM;
		private System.Windows.Forms.Label lGreen;
		private System.Windows.Forms.Label lABMin;
		private System.Windows.Forms.Label lABMax;
		private System.Windows.Forms.Label lGMMax;
		private System.Windows.Forms.Label lGMMin;
		private System.Windows.Forms.Label lWBShift;
		private System.Windows.Forms.TextBox tbWBShift;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnReset;
		
		#region Properties
		public WhiteBalanceShift Shift { get; set; }
		#endregion
		
		#region Constructor
		public WhiteBalanceShiftForm()
		{
			InitializeComponent();
		}
		#endregion
		
		#region Event Processing
		void WhiteBalanceShiftForm_Load(object sender, System.EventArgs e)
		{
			// With no Shift the bars keep their initial positions and the text box stays empty.
			// TrackBar.Value also throws for an AB or GM outside -9..9.
			if (Shift == null)
				return;
			tbAB.Value = Shift.AB;
			tbGM.Value = Shift.GM;
			UpdateWbShiftText();
		}

		void TrackBarScroll(object sender, EventArgs e)
		{
			// A new object is assigned rather than changing the existing one, so the instance the
			// caller passed in is left as it was. Shift still holds the edited values whichever
			// button closes the form.
			Shift = new WhiteBalanceShift {AB = tbAB.Value, GM = tbGM.Value};
			UpdateWbShiftText();
		}

		void ResetClick(object sender, EventArgs e)
		{
			Shift = new WhiteBalanceShift {AB = 0, GM = 0};
			tbAB.Value = 0;
			tbGM.Value = 0;
			UpdateWbShiftText();
		}
		#endregion
		
		private void UpdateWbShiftText()
		{
			tbWBShift.Text = Shift.ToString();
		}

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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(WhiteBalanceShiftForm));
            this.lBlue = new System.Windows.Forms.Label();
            this.tbAB = new System.Windows.Forms.TrackBar();
            this.lAmber = new System.Windows.Forms.Label();
            this.lMagents = new System.Windows.Forms.Label();
            this.tbGM = new System.Windows.Forms.TrackBar();
            this.lGreen = new System.Windows.Forms.Label();
            this.lABMin = new System.Windows.Forms.Label();
            this.lABMax = new System.Windows.Forms.Label();
            this.lGMMax = new System.Windows.Forms.Label();
            this.lGMMin = new System.Windows.Forms.Label();
            this.lWBShift = new System.Windows.Forms.Label();
            this.tbWBShift = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tbAB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbGM)).BeginInit();
            this.SuspendLayout();
            // 
            // lBlue
            // 
            resources.ApplyResources(this.lBlue, "lBlue");
            this.lBlue.Name = "lBlue";
            // 
            // tbAB
            // 
            resources.ApplyResources(this.tbAB, "tbAB");
            this.tbAB.LargeChange = 1;
            this.tbAB.Maximum = 9;
            this.tbAB.Minimum = -9;
            this.tbAB.Name = "tbAB";
            this.tbAB.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbAB.Scroll += new System.EventHandler(this.TrackBarScroll);
            // 
            // lAmber
            // 
            resources.ApplyResources(this.lAmber, "lAmber");
            this.lAmber.Name = "lAmber";
            // 
            // lMagents
            // 
            resources.ApplyResources(this.lMagents, "lMagents");
            this.lMagents.Name = "lMagents";
            // 
            // tbGM
            // 
            resources.ApplyResources(this.tbGM, "tbGM");
            this.tbGM.LargeChange = 1;
            this.tbGM.Maximum = 9;
            this.tbGM.Minimum = -9;
            this.tbGM.Name = "tbGM";
            this.tbGM.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbGM.Scroll += new System.EventHandler(this.TrackBarScroll);
            // 
            // lGreen
            // 
            resources.ApplyResources(this.lGreen, "lGreen");
            this.lGreen.Name = "lGreen";
            // 
            // lABMin
            // 
            resources.ApplyResources(this.lABMin, "lABMin");
            this.lABMin.BackColor = System.Drawing.SystemColors.Control;
            this.lABMin.Name = "lABMin";
            // 
            // lABMax
            // 
            resources.ApplyResources(this.lABMax, "lABMax");
            this.lABMax.BackColor = System.Drawing.SystemColors.Control;
            this.lABMax.Name = "lABMax";
            // 
            // lGMMax
            // 
            resources.ApplyResources(this.lGMMax, "lGMMax");
            this.lGMMax.BackColor = System.Drawing.SystemColors.Control;
            this.lGMMax.Name = "lGMMax";
            // 
            // lGMMin
            // 
            resources.ApplyResources(this.lGMMin, "lGMMin");
            this.lGMMin.BackColor = System.Drawing.SystemColors.Control;
            this.lGMMin.Name = "lGMMin";
            // 
            // lWBShift
            // 
            resources.ApplyResources(this.lWBShift, "lWBShift");
            this.lWBShift.Name = "lWBShift";
            // 
            // tbWBShift
            // 
            resources.ApplyResources(this.tbWBShift, "tbWBShift");
            this.tbWBShift.Name = "tbWBShift";
            this.tbWBShift.ReadOnly = true;
            this.tbWBShift.TabStop = false;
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
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.ResetClick);
            // 
            // WhiteBalanceShiftForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tbWBShift);
            this.Controls.Add(this.lWBShift);
            this.Controls.Add(this.lGMMax);
            this.Controls.Add(this.lGMMin);
            this.Controls.Add(this.lABMax);
            this.Controls.Add(this.lABMin);
            this.Controls.Add(this.lGreen);
            this.Controls.Add(this.tbGM);
            this.Controls.Add(this.lMagents);
            this.Controls.Add(this.lAmber);
            this.Controls.Add(this.tbAB);
            this.Controls.Add(this.lBlue);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WhiteBalanceShiftForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.WhiteBalanceShiftForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tbAB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbGM)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
	}
}
