using System;
using System.Windows.Forms;

namespace Mars.Common.Tools
{
	public static class ControlExtensions
	{
		/// <summary>
		/// Runs action on the control's thread, waiting for it; at once when already there. Nothing
		/// runs once the control is gone.
		/// </summary>
		public static void SafeInvoke(this Control control, Action action)
		{
			if(!control.InvokeRequired)
			{
				if(!control.IsDisposed)
					action();
				return;
			}
			try
			{
				control.Invoke(action);
			}
			catch(InvalidOperationException) when(control.IsDisposed || !control.IsHandleCreated)
			{
			}
		}
	}
}
