/*
 * Holds a video device's name and moniker string, copied from an AForge FilterInfo, with an
 * internal name that can differ from the shown one.
 */
using System;
using AForge.Video.DirectShow;
using Mars.Common;
using Mars.Common.Interfaces;

namespace Mars.quariVia.WDM {
    public class CameraInfo : ICameraInfo {
        private string internalName = null;

        public string DisplayName { get; [NotNull] set; }

        public string InternalName {
            get {
                // Until an internal name is set, or after it is set back to null, this returns
                // DisplayName.
                return internalName == null ? DisplayName : internalName;
            }
            set {
                internalName = value;
            }
        }

        public string MonikerString { get; [NotNull] set; }

        public CameraInfo(FilterInfo filterInfo) {
            if (filterInfo == null) {
                throw new ArgumentNullException("filterInfo");
            }
            DisplayName = filterInfo.Name;
            MonikerString = filterInfo.MonikerString;
        }

        public override string ToString() {
            return DisplayName;
        }
    }
}
