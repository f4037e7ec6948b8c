/*
 * Serves the licence check's and demo mode's texts from the embedded resource TxtRes, looking each
 * one up afresh on every read, so the text follows the thread's current UI culture.
 */
namespace Mars.quariVia.Core.Protection
{
    /// <summary>
    /// The texts of the licence check and of the demo mode (TxtRes.resx).
    /// </summary>
    public static class TxtRes
    {
        /// <summary>
        /// One shared manager; its base name must be the resource's namespace-qualified name, else
        /// every lookup throws for a missing resource.
        /// </summary>
        private static readonly global::System.Resources.ResourceManager resourceManager =
            new global::System.Resources.ResourceManager("Mars.quariVia.Core.Protection.TxtRes", typeof(TxtRes).Assembly);

        /// <summary>Takes the reason as {0}.</summary>
        public static string ActivationFatal { get { return resourceManager.GetString("ActivationFatal"); } }

        /// <summary>
        /// The property names match their resource keys; GetString gives null for a key the
        /// resource lacks.
        /// </summary>
        public static string CouldNotStartService { get { return resourceManager.GetString("CouldNotStartService"); } }

        public static string ServiceNotFound { get { return resourceManager.GetString("ServiceNotFound"); } }

        public static string IncorrectActivationData { get { return resourceManager.GetString("IncorrectActivationData"); } }

        /// <summary>Takes what is wrong as {0}.</summary>
        public static string ActivationError { get { return resourceManager.GetString("ActivationError"); } }

        public static string InvalidActivationCode { get { return resourceManager.GetString("InvalidActivationCode"); } }

        public static string InvalidAuthenticationCode { get { return resourceManager.GetString("InvalidAuthenticationCode"); } }

        public static string InvalidSerialNumber { get { return resourceManager.GetString("InvalidSerialNumber"); } }

        public static string InvalidHardwareId { get { return resourceManager.GetString("InvalidHardwareId"); } }

        /// <summary>Takes the product name as {0}.</summary>
        public static string DemoText { get { return resourceManager.GetString("DemoText"); } }

        /// <summary>
        /// The label text; the demo flag itself is ProtectionStatus.DemoMode.
        /// </summary>
        public static string DemoMode { get { return resourceManager.GetString("DemoMode"); } }
    }
}
