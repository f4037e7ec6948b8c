/*
 * Shows a modal error box whose localized message has the file name inserted into its format
 * placeholder.
 */
using System.Windows.Forms;

namespace Mars.quariVia.Core
{
	internal static class Errors
	{
		public static void ShowCanntDeleteFile(string fileName)
		{
			string message = string.Format(Properties.Resources.Common_CannotDeleteFileError, fileName);
			MessageBox.Show(message, Properties.Resources.Common_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
