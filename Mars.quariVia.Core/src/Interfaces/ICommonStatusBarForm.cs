using System.Windows.Forms;

namespace Mars.quariVia.Core.Interfaces
{
	/// <summary>A window whose status bar shows the shot size, the preview size and its scale.</summary>
	public interface ICommonStatusBarForm
	{
		ToolStripItem ShotSizeStatus { get; }

		ToolStripItem PreviewSizeStatus { get; }

		ToolStripItem PreviewScaleStatus { get; }
	}
}
