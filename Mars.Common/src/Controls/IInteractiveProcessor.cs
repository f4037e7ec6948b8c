using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
	/// <summary>
	/// What the live view surface hands the mouse to: the surface shows Cursor over its picture and
	/// calls OnMouseUp with the point where a button was released, in the picture's own pixels.
	/// Keys reach the processors through the main window, not through the surface.
	/// </summary>
	public interface IInteractiveProcessor
	{
		/// <summary>The cursor over the picture; null for the surface's own.</summary>
		Cursor Cursor { get; }

		void OnMouseUp(Point point);
	}
}
