using System.Windows.Forms;

namespace Mars.quariVia.Core.Interfaces
{
	/// <summary>The main window as the processing chain and its controller see it.</summary>
	public interface IMainForm : IWin32Window
	{
		void SetStatusText(string text);
	}
}
