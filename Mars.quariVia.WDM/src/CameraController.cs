/*
 * Lists the machine's DirectShow video input devices as camera descriptions and finds one by its
 * display name. Each access to CameraList enumerates the devices again, so FindCameraByName always
 * works on a fresh list.
 */
using System;
using System.Collections.Generic;
using AForge.Video.DirectShow;
using Mars.Common.Interfaces;

namespace Mars.quariVia.WDM {
    public class CameraController : ICameraController<ICameraInfo> {
        public List<ICameraInfo> CameraList {
            get {
                List<ICameraInfo> result = new List<ICameraInfo>();
                try {
                    FilterInfoCollection wdmSources = new FilterInfoCollection(FilterCategory.VideoInputDevice);
                    foreach (FilterInfo info in wdmSources) {
                        CameraInfo camera = new CameraInfo(info);
                        result.Add(camera);
                    }
                } catch (ApplicationException) {
                    // A failed enumeration yields an empty list rather than the partly filled one.
                    return new List<ICameraInfo>();
                }
                return result;
            }
        }

        public ICameraInfo FindCameraByName(string cameraName) {
            return CameraList.Find(ci => ci.DisplayName == cameraName);
        }
    }
}
