// Stand-in for the types the licence service shares with its client. The checks refuse every
// serial number and code.
namespace Activation.Shared
{
	/// <summary>
	/// What a process started to run the licence service returns; None (0) is success.
	/// </summary>
	public enum ExitCode
	{
		None = 0,
		CouldNotStartService,
		TimeoutStartingService,
		UnknownError
	}

	public enum CheckActivationDataResult
	{
		None,
		Ok,
		InvalidSerialNumber,
		InvalidActivationCode,
		InvalidAuthenticationCode,
		InvalidHardwareId
	}

	public class ActivationData
	{
		public string sSerialNumber;
		public string sAuthenticationCode;
	}

	public static class Codes
	{
		public static bool CheckSN(string serialNumber)
		{
			return false;
		}

		public static CheckActivationDataResult CheckCodes(string authenticationCode, string serialNumber, string hardwareId)
		{
			return CheckActivationDataResult.InvalidAuthenticationCode;
		}

		public static uint ExtractProductCodesFormSN(string serialNumber, int yearsShift)
		{
			return 0;
		}
	}
}
