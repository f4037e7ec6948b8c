using System.ComponentModel;

namespace Mars.quariVia.SLR
{
	// The values of the body's coded properties carry the body's own codes.

	public enum AeMode
	{
		Program = 0,
		[Description("Shutter priority")]
		Tv = 1,
		[Description("Aperture priority")]
		Av = 2,
		Manual = 3,
		Bulb = 4,
		[Description("Full auto")]
		Auto = 5
	}

	public enum AfMode
	{
		Quick = 0,
		Live = 1,
		[Description("Live face")]
		LiveFace = 2,
		Manual_Focus = 3
	}

	public enum DriveMode
	{
		[Description("Single shooting")]
		Mode_SingleCapture = 0,
		[Description("Continuous shooting")]
		Mode_ContinuousCapture = 1,
		[Description("Self-timer")]
		Mode_SelfTimer = 2
	}

	public enum IsoSpeed
	{
		Auto = 0,
		[Description("100")]
		Iso100 = 100,
		[Description("200")]
		Iso200 = 200,
		[Description("400")]
		Iso400 = 400,
		[Description("800")]
		Iso800 = 800,
		[Description("1600")]
		Iso1600 = 1600
	}

	public enum WhiteBalance
	{
		Auto = 0,
		Daylight = 1,
		Cloudy = 2,
		Tungsten = 3,
		Fluorescent = 4,
		Flash = 5,
		Custom = 6,
		Shade = 7,
		[Description("Colour temperature")]
		Color_Temperature = 8,
		[Description("3200 K")]
		WB3200K = 9,
		[Description("4000 K")]
		WB4000K = 10
	}

	public enum ImageQuality
	{
		[Description("Large, fine")]
		LargeFine = 0,
		[Description("Large, normal")]
		LargeNormal = 1
	}

	public enum MeteringMode
	{
		Evaluative = 0,
		Partial = 1,
		Spot = 2,
		[Description("Centre-weighted")]
		CenterWeighted = 3
	}

	public enum StateEvent
	{
		/// <summary>The body was switched off.</summary>
		CameraHasShutDown,
		/// <summary>The body left the cable.</summary>
		DeviceRemovedEx,
		PropertyChanged
	}

	/// <summary>Lens drive steps: near or far, 1 small to 3 large; the value is the body's speed.</summary>
	public enum DriveLens
	{
		Near3 = -3,
		Near2 = -2,
		Near1 = -1,
		Far1 = 1,
		Far2 = 2,
		Far3 = 3
	}

	public enum DepthOfFieldPreview
	{
		Off,
		On
	}

	/// <summary>Live view zoom: off, or the zoom area magnified.</summary>
	public enum Zoom
	{
		Off,
		FocusedToArea
	}

	public enum MoveDirection
	{
		None,
		Left,
		Right,
		Up,
		Down
	}

	public enum MoveDistance
	{
		None,
		Small,
		Big
	}
}
