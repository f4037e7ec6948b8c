namespace Mars.quariVia.SLR
{
	/// <summary>
	/// The properties of a camera body; a body has only some of them. ISO, image quality and the
	/// state events each had one name per file: Iso, ImageQuality and CameraHasShutDown are theirs.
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
