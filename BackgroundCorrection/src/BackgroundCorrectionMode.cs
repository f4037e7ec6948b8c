/*
 * Enumerates the two correction modes: automated normalization and gained white balance.
 */
namespace BackgroundCorrection
{
	public enum BackgroundCorrectionMode
	{
		AutomatedNormalization,
		GainedWhitebalance
	}
}
