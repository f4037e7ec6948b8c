using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mars.Common.Controls;

namespace Mars.quariVia.Core.Interfaces
{
	/// <summary>The main window as the processing chain and its controller see it.</summary>
	public interface IMainForm : IWin32Window, ISynchronizeInvoke
	{
		/// <summary>Raised with each frame the live view shows, and with each captured shot.</summary>
		event Action<Bitmap> LiveViewUpdated;

		bool IsCameraConnected { get; }

		bool IsCaptureToTwainEnabled { get; }

		bool IsCaptureToFileEnabled { get; }

		bool IsUpdateAeAfEnabled { get; }

		Size LastPreviewFrameSize { get; }

		Size LiveViewSize { get; }

		IMainFormSettings Settings { get; }

		ToolStripItem GridMenuItem { get; }

		ToolStripItem CrossHairMenuItem { get; }

		FormWindowState WindowState { get; }

		Point Location { get; }

		Size Size { get; }

		void SetStatusText(string text);

		bool CheckPassword();

		/// <summary>Starts a capture; true when none was started.</summary>
		bool CaptureImage(ApplicationMode mode);

		void UpdateAeAf();

		void SetOverlay(DrawOverlay overlay);
	}
}
