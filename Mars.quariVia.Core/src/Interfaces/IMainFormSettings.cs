using System.Drawing;
using System.Windows.Forms;

namespace Mars.quariVia.Core.Interfaces
{
	/// <summary>Where a main window keeps its place on the screen.</summary>
	public interface IMainFormSettings
	{
		Point MainFormLocation { get; set; }

		Size MainFormSize { get; set; }

		FormWindowState MainFormWindowState { get; set; }
	}
}
