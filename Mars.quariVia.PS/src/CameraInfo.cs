/*
 * Describes one detected camera: the model fixed at construction, plus the names CameraController
 * fills in after scanning USB.
 */
namespace Mars.quariVia.PS
{
    using Mars.Common.Interfaces;

    public class CameraInfo : ICameraInfo
    {
        public string PhisicalDeviceObjectName { get; set; }

        public enum CameraTypes { A480, SX200, SX210, A495, SX130 }

        /// <summary>
        /// Set only by the constructor, so the model cannot change after creation.
        /// </summary>
        public CameraTypes CameraType { get; private set; }

        public CameraInfo(CameraTypes ct)
        {
            this.CameraType = ct;
        }

        #region ICameraInfo Members

        public string DisplayName { get; set; }

        public string InternalName { get; set; }

        #endregion

        /// <summary>
        /// Returns DisplayName, which is null until assigned.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
