namespace Mars.quariVia.SLR
{
	/// <summary>
	/// The properties of a camera body; a body has only some of them.
	/// </summary>
	public enum CameraPropertyName
	{
		ProductName,
		BodyId,
		Owner,
		FirmwareVersion,
		AeMode,
		AfMode,
		DriveMode,
		Iso,
		Av,
		TV,
		ExposureCompensation,
		FlashExposureComp,
		WhiteBalance,
		ColorTemperature,
		WbAdjust,
		ImageQuality,
		MeteringMode
	}
}
