/*
 * Lists three choices for an existing file: Ask, Skip and Replace.
 */
namespace IDPhotoProcessor {
	public enum OverwriteFile {
		Ask,
		Skip,
		Replace
	}
}
