/*
 * Lists three values, Yes, No and IfNecessary, for showing a dialog.
 */
namespace IDPhotoProcessor {
	public enum ShowAskUserDialog {
		Yes,
		No,
		IfNecessary
	}
}
