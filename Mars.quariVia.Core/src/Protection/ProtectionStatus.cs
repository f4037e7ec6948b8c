namespace Mars.quariVia.Core.Protection
{
    /// <summary>
    /// What the licence check found. Program.Main sets the product code and starts in demo mode;
    /// ActivationCheck clears DemoMode only for valid activation data.
    /// </summary>
    public static class ProtectionStatus
    {
        /// <summary>
        /// The product code that a serial number must carry.
        /// </summary>
        public static byte AppCode { get; set; }

        public static bool DemoMode { get; set; }

        /// <summary>
        /// The hardware protection key found at start; null when none is attached, and nothing
        /// here looks for one.
        /// </summary>
        public static object GuardantKey { get; set; }
    }
}
