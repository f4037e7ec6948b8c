/*
 * Fills the grid and cross-hair menus from two enums and binds each menu to its getter and setter
 * on Settings.Default. A click on a choice or a colour stores the value, saves it, updates the
 * check marks and calls Apply, which hands Draw to the window. Draw reads the settings on every
 * call, so it always paints the latest choice and colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mars.quariVia.Core.Controls;
using Mars.quariVia.Core.Interfaces;

namespace Mars.quariVia.Core
{
	/// <summary>
	/// Each member's int value is what OverlayGridType stores, so reordering members changes the
	/// meaning of saved choices. Each Description names the resource entry for the menu title.
	/// </summary>
	public enum GridOverlay
	{
		[Description("NoneOverlay")] None,
		[Description("OverlayItem_Grid_3_x_3")] Grid3x3,
		[Description("OverlayItem_Grid_6_x_6")] Grid6x6,
		[Description("OverlayItem_Grid_9_x_9")] Grid9x9,
		[Description("OverlayItem_Horizontal_8")] Horizontal8,
		[Description("OverlayItem_Vertical_8")] Vertical8
	}

	/// <summary>
	/// Values are stored in OverlayCrossHairType in the same way as GridOverlay values.
	/// </summary>
	public enum CrossHairOverlay
	{
		[Description("NoneOverlay")] None,
		[Description("SimpleCentreCrossHair")] SimpleCentre,
		[Description("FullCentreCrossHair")] FullCentre,
		[Description("RatioPointsCrossHair")] RatioPoints
	}

	/// <summary>
	/// Fills the grid and cross-hair menus of the main window, keeps the choices and their colours
	/// in the Overlay* settings, and draws them over the live view.
	/// </summary>
	internal class OverlayController
	{
		private readonly IMainForm form;
		/// <summary>
		/// The instance that every menu lambda writes to and saves.
		/// </summary>
		private readonly Properties.Settings settings = Properties.Settings.Default;

		/// <summary>
		/// A menu item that is not a ToolStripMenuItem becomes null through the as cast, and Fill
		/// then leaves that menu as it is.
		/// </summary>
		public OverlayController(IMainForm form)
		{
			this.form = form;
			Fill<GridOverlay>(form.GridMenuItem as ToolStripMenuItem, () => settings.OverlayGridType, v => settings.OverlayGridType = v,
				Properties.Resources.OverlayController_SetGrid_Title, () => settings.OverlayGridColor, c => settings.OverlayGridColor = c);
			Fill<CrossHairOverlay>(form.CrossHairMenuItem as ToolStripMenuItem, () => settings.OverlayCrossHairType, v => settings.OverlayCrossHairType = v,
				Properties.Resources.OverlayController_SetCrossHair_Title, () => settings.OverlayCrossHairColor, c => settings.OverlayCrossHairColor = c);
		}

		/// <summary>Hands the overlay of the settings to the window.</summary>
		public void Apply()
		{
			// The delegate, not a snapshot, is passed, so later paints still read the current
			// settings.
			form.SetOverlay(Draw);
		}

		/// <summary>
		/// Adds one item per enum member after any existing items, checked when it matches the
		/// stored type, followed by a separator and a colour item. A click unchecks every other
		/// item with a null Tag; the colour item's Tag excludes it, and the separator fails the
		/// type check.
		/// </summary>
		private void Fill<T>(ToolStripMenuItem menu, Func<int> getType, Action<int> setType, string colorTitle, Func<Color> getColor, Action<Color> setColor)
		{
			if(menu == null)
				return;
			foreach(var item in EnumList<T>.GetEnumItemList(Properties.Resources.ResourceManager))
			{
				var value = Convert.ToInt32(item.Value);
				var menuItem = new ToolStripMenuItem(item.Title) { Checked = value == getType() };
				menuItem.Click += (s, e) =>
				{
					setType(value);
					settings.Save();
					foreach(var other in menu.DropDownItems)
						if(other is ToolStripMenuItem && ((ToolStripMenuItem)other).Tag == null)
							((ToolStripMenuItem)other).Checked = ReferenceEquals(other, menuItem);
					Apply();
				};
				menu.DropDownItems.Add(menuItem);
			}
			menu.DropDownItems.Add(new ToolStripSeparator());
			var colorItem = new ToolStripMenuItem(colorTitle + "...") { Tag = colorTitle };
			colorItem.Click += (s, e) =>
			{
				using(var dialog = new ColorDialog { Color = getColor(), FullOpen = true })
				{
					// A cancelled dialog changes and saves nothing.
					if(dialog.ShowDialog(form) != DialogResult.OK)
						return;
					setColor(dialog.Color);
					settings.Save();
					Apply();
				}
			};
			menu.DropDownItems.Add(colorItem);
		}

		/// <summary>
		/// The grid is drawn first so that the cross-hair lies on top; the pens are created and
		/// disposed on each paint.
		/// </summary>
		private void Draw(Graphics graphics, Rectangle area)
		{
			using(var gridPen = new Pen(settings.OverlayGridColor))
				DrawGrid(graphics, area, (GridOverlay)settings.OverlayGridType, gridPen);
			using(var crossPen = new Pen(settings.OverlayCrossHairColor))
				DrawCrossHair(graphics, area, (CrossHairOverlay)settings.OverlayCrossHairType, crossPen);
		}

		/// <summary>
		/// columns and rows count cells, so count - 1 inner lines are drawn: Horizontal8 uses 9
		/// rows, which gives 8 horizontal lines. None keeps 1 and 1, which draws nothing. With 3
		/// columns over a width of 300, lines fall at Left+100 and Left+200.
		/// </summary>
		internal static void DrawGrid(Graphics graphics, Rectangle area, GridOverlay grid, Pen pen)
		{
			int columns = 1, rows = 1;
			switch(grid)
			{
				case GridOverlay.Grid3x3: columns = rows = 3; break;
				case GridOverlay.Grid6x6: columns = rows = 6; break;
				case GridOverlay.Grid9x9: columns = rows = 9; break;
				case GridOverlay.Horizontal8: rows = 9; break;
				case GridOverlay.Vertical8: columns = 9; break;
			}
			for(int i = 1; i < columns; i++)
			{
				var x = area.Left + area.Width * i / columns;
				graphics.DrawLine(pen, x, area.Top, x, area.Bottom);
			}
			for(int i = 1; i < rows; i++)
			{
				var y = area.Top + area.Height * i / rows;
				graphics.DrawLine(pen, area.Left, y, area.Right, y);
			}
		}

		/// <summary>
		/// The arm is 1/20 of the shorter side and at least 4; 640x480 gives 24. For RatioPoints on
		/// 640x480 the height is min(480, 853) = 480 and the width 360, and small circles mark the
		/// four corners. Any other value than None or FullCentre draws the short cross.
		/// </summary>
		internal static void DrawCrossHair(Graphics graphics, Rectangle area, CrossHairOverlay crossHair, Pen pen)
		{
			if(crossHair == CrossHairOverlay.None)
				return;
			var centre = new Point(area.Left + area.Width / 2, area.Top + area.Height / 2);
			if(crossHair == CrossHairOverlay.FullCentre)
			{
				graphics.DrawLine(pen, area.Left, centre.Y, area.Right, centre.Y);
				graphics.DrawLine(pen, centre.X, area.Top, centre.X, area.Bottom);
				return;
			}
			var arm = Math.Max(4, Math.Min(area.Width, area.Height) / 20);
			graphics.DrawLine(pen, centre.X - arm, centre.Y, centre.X + arm, centre.Y);
			graphics.DrawLine(pen, centre.X, centre.Y - arm, centre.X, centre.Y + arm);
			if(crossHair != CrossHairOverlay.RatioPoints)
				return;
			// The corners of the largest 3:4 portrait frame centred in the view.
			var height = Math.Min(area.Height, area.Width * 4 / 3);
			var frame = new Rectangle(centre.X - height * 3 / 8, centre.Y - height / 2, height * 3 / 4, height);
			foreach(var corner in new[] { frame.Location, new Point(frame.Right, frame.Top), new Point(frame.Left, frame.Bottom), new Point(frame.Right, frame.Bottom) })
				graphics.DrawEllipse(pen, corner.X - 3, corner.Y - 3, 6, 6);
		}
	}
}
