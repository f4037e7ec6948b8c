using System.Drawing;

namespace Mars.Common.Controls
{
	/// <summary>
	/// Draws an overlay (grid, cross-hair) over the live view: imageRectangle is where the picture
	/// lies on the surface, in the surface's coordinates.
	/// </summary>
	public delegate void DrawOverlay(Graphics graphics, Rectangle imageRectangle);
}
