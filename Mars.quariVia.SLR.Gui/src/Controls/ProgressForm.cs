/*
 * Borderless, non-top-level form that shows a clock image and a one-line message inside a
 * pill-shaped outline. AutoSize lets the form grow or shrink with its message. Each resize
 * rebuilds the clip Region from two half-circle arcs of diameter Height joined by straight lines,
 * and OnPaintBackground draws a matching border with borderPen.
 */
namespace Mars.quariVia.SLR.Gui.Controls
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	
	/// <summary>
	/// Description of ProgressForm.
	/// </summary>
	public class ProgressForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label label;
		
		#region Constructor
		public ProgressForm()
		{
			InitializeComponent();
			
			TopLevel = false;
			label.Text = string.Empty;
		}
		#endregion
		
		#region Text
		public override string Text {
			get {
				// label is null until InitializeComponent has created it, so reads before then
				// return null.
				if (label == null)
					return null;
				return label.Text;
			}
			set {
				label.Text = value;
			}
		}
		#endregion
		
		#region Event Processing

		// round corners here
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			
			using (GraphicsPath path = new GraphicsPath())
			{
				// The border path is inset by one pixel and uses Height-2 arcs so the 2-pixel
				// stroke falls inside the Region built in ProgressForm_SizeChanged. At Height 30
				// the left arc's box is (1,1,28,28).
				path.AddArc(new Rectangle(1, 1, Height-2, Height-2), 90, 180);
				path.AddLine(Height / 2, 1, Width - Height/2 - 2, 1);
				path.AddArc(new Rectangle(Width - Height, 1, Height-2, Height-2), 270, 180);
				path.AddLine(Height / 2, Height-1, Width - Height/2, Height-1);
				e.Graphics.DrawPath(borderPen, path);
			}
		}

		private readonly Pen borderPen = new Pen (Color.FromArgb(190, 166, 166, 166), 2);
		
		private void ProgressForm_SizeChanged(object sender, EventArgs e)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddArc(new Rectangle(0, 0, Height, Height), 90, 180);
				path.AddLine(Height / 2, 0, Width - Height / 2 - 1, 0);
				path.AddArc(new Rectangle(Width-Height-1, 0, Height, Height), 270, 180);
				path.AddLine(Height / 2, Height, Width - Height / 2 - 1, Height);
				Region = new Region (path);
			}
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
			// borderPen is not held in components, so it is disposed here.
			if (disposing)
				borderPen.Dispose();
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
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Image = global::Mars.quariVia.SLR.Gui.Properties.Resources.ProgressMessageClock;
            this.pictureBox.Location = new System.Drawing.Point(20, 5);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(21, 21);
            this.pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label.ForeColor = System.Drawing.Color.FromArgb(69, 69, 69);
            this.label.Location = new System.Drawing.Point(55, 9);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(41, 13);
            this.label.TabIndex = 1;
            this.label.Text = "label1";
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(217, 217, 217);
            this.ClientSize = new System.Drawing.Size(209, 30);
            this.ControlBox = false;
            this.Controls.Add(this.label);
            this.Controls.Add(this.pictureBox);
            this.ForeColor = Color.FromArgb(69, 69, 69);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.Padding = new Padding(10, 0, 20, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.SizeChanged += new System.EventHandler(this.ProgressForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
    }
}
