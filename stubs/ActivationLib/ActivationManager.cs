// Stand-in for the client of the licence (activation) service. No service can be reached here:
// every status is ServiceNotFound, nothing is ever activated, no code is ever valid.
using Activation.Shared;

namespace ActivationLib
{
	public class ActivationManager
	{
		public enum Status
		{
			ServiceNotFound,
			Demo,
			ExpiredDemo,
			NotConfirmed,
			Activated
		}

		public ActivationManager(int appCode, string productName, string languageId)
		{
		}

		public Status CheckStatus(string mode, out ActivationData data, out string hardwareId)
		{
			data = null;
			hardwareId = null;
			return Status.ServiceNotFound;
		}

		public Status Activate(string serialNumber, string url, string mirrorUrl, string confirmUrl, string user, string password, bool useProxy, out ActivationData data)
		{
			data = null;
			return Status.ServiceNotFound;
		}

		public void ShowResult(int result, string message, ActivationData data)
		{
		}

		public void ResetActivation()
		{
		}
	}
}
