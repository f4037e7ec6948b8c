using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
	/// <summary>
	/// A menu item that only draws a separator line: across in a drop-down, upright in a menu bar.
	/// It cannot be selected or clicked.
	/// </summary>
	public class FakeToolStripSeparator : ToolStripMenuItem
	{
		private const int Thickness = 6;

		public override bool CanSelect
		{
			get { return false; }
		}

		private bool IsAcross
		{
			get { return Owner is ToolStripDropDown || (Owner != null && Owner.Orientation == Orientation.Vertical); }
		}

		public override Size GetPreferredSize(Size constrainingSize)
		{
			return IsAcross ? new Size(Thickness, Thickness) : new Size(Thickness, base.GetPreferredSize(constrainingSize).Height);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			var professional = Owner == null ? null : Owner.Renderer as ToolStripProfessionalRenderer;
			var colors = professional == null ? new ProfessionalColorTable() : professional.ColorTable;
			using(var dark = new Pen(colors.SeparatorDark))
			using(var light = new Pen(colors.SeparatorLight))
			{
				if(IsAcross)
				{
					var menu = Owner as ToolStripDropDownMenu;
					int left = menu != null && menu.ShowImageMargin ? menu.Padding.Left + 26 : 2;
					int y = Height / 2 - 1;
					e.Graphics.DrawLine(dark, left, y, Width - 2, y);
					e.Graphics.DrawLine(light, left, y + 1, Width - 2, y + 1);
				}
				else
				{
					int x = Width / 2 - 1;
					e.Graphics.DrawLine(dark, x, 4, x, Height - 5);
					e.Graphics.DrawLine(light, x + 1, 4, x + 1, Height - 5);
				}
			}
		}

		protected override void OnClick(System.EventArgs e)
		{
		}
	}
}
