/*
 * Finds supported cameras on USB and announces when one is plugged in. A device notifier opened
 * when the controller is created reports device events; the handler keeps only arrivals whose
 * vendor and product IDs belong to the five models in CameraInfo.CameraTypes, then raises
 * NewCameraConnected so callers can re-read CameraList. Each read of CameraList rescans the
 * registered USB devices and builds new CameraInfo objects, which GetCamera wraps in a Camera.
 */
namespace Mars.quariVia.PS
{
    using System;
    using System.Collections.Generic;

    using Mars.Common.Interfaces;
    using Mars.quariVia.PS.Ptp;

    using LibUsbDotNet;
    using LibUsbDotNet.DeviceNotify;
    using LibUsbDotNet.Main;

    public class CameraController : ICameraController<ICameraInfo>
    {
        public event EventHandler NewCameraConnected;

        private List<CameraInfo> allCameras = new List<CameraInfo>();

        private readonly IDeviceNotifier deviceNotifier = DeviceNotifier.OpenDeviceNotifier();

        public CameraController()
        {
            // Subscribing here ties notifications to this instance; events only start flowing once
            // a controller has been constructed.
            this.deviceNotifier.OnDeviceNotify += this.deviceNotifier_OnDeviceNotify;
        }

        /// <summary>
        /// Ignores removals and any device outside the five known IDs, so subscribers hear only
        /// arrivals. The ID set here must match the checks in CameraList, or a camera could be
        /// announced but never listed, or listed but never announced.
        /// </summary>
        private void deviceNotifier_OnDeviceNotify(object sender, DeviceNotifyEventArgs e)
        {
            if (e.Device == null || e.Device.IdVendor != 0x04a9 || (e.Device.IdProduct != A480.ProductId && e.Device.IdProduct != SX200.ProductId && 
                e.Device.IdProduct != 0x31f6 && e.Device.IdProduct != 0x31ef && e.Device.IdProduct != 0x3211)) 
                return;

            if (e.EventType == EventType.DeviceArrival)
            {
                // Copying the delegate to a local means a subscriber removed between the null
                // check and the call cannot cause a null invocation.
                EventHandler handler = this.NewCameraConnected;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Returns a new list on every read, empty when nothing matches; nothing is cached, so the
        /// result reflects the devices present at call time. For example, an entry with Vid 0x04a9
        /// and Pid 0x3211 becomes an SX130 entry whose InternalName reads "&lt;device name&gt; on
        /// &lt;physical object name&gt;".
        /// </summary>
        public List<ICameraInfo> CameraList
        {
            get
            {
                List<ICameraInfo> cameraList = new List<ICameraInfo>();

                UsbRegDeviceList lst = UsbDevice.AllDevices;

                for (int i = 0; i < lst.Count; i++)
                {
                    if (lst[i].Pid == A480.ProductId && lst[i].Vid == A480.VendorId)
                    {
                        CameraInfo cInfo = new CameraInfo(CameraInfo.CameraTypes.A480);
                            
                        // InternalName joins the USB device name with this property, so it names
                        // the specific attachment, while DisplayName only names the model.
                        cInfo.PhisicalDeviceObjectName = (string)lst[i].DeviceProperties["PhysicalDeviceObjectName"];
                        cInfo.DisplayName = "Canon PowerShot A480";
                        cInfo.InternalName = string.Format("{0} on {1}", lst[i].Name, cInfo.PhisicalDeviceObjectName);
                        
                        cameraList.Add(cInfo);
                    }

                    if (lst[i].Pid == SX200.ProductId && lst[i].Vid == SX200.VendorId)
                    {
                        CameraInfo cInfo = new CameraInfo(CameraInfo.CameraTypes.SX200);

                        cInfo.PhisicalDeviceObjectName = (string)lst[i].DeviceProperties["PhysicalDeviceObjectName"];
                        cInfo.DisplayName = "Canon PowerShot SX200 IS";
                        cInfo.InternalName = string.Format("{0} on {1}", lst[i].Name, cInfo.PhisicalDeviceObjectName);

                        cameraList.Add(cInfo);           
                    }

                    if (lst[i].Pid == 0x31f6 && lst[i].Vid == 0x04a9)
                    {
                        CameraInfo cInfo = new CameraInfo(CameraInfo.CameraTypes.SX210);

                        cInfo.PhisicalDeviceObjectName = (string)lst[i].DeviceProperties["PhysicalDeviceObjectName"];
                        cInfo.DisplayName = "Canon PowerShot SX210 IS";
                        cInfo.InternalName = string.Format("{0} on {1}", lst[i].Name, cInfo.PhisicalDeviceObjectName);

                        cameraList.Add(cInfo);
                    }

                    if (lst[i].Pid == 0x31ef && lst[i].Vid == 0x04a9)
                    {
                        CameraInfo cInfo = new CameraInfo(CameraInfo.CameraTypes.A495);

                        cInfo.PhisicalDeviceObjectName = (string)lst[i].DeviceProperties["PhysicalDeviceObjectName"];
                        cInfo.DisplayName = "Canon PowerShot A495";
                        cInfo.InternalName = string.Format("{0} on {1}", lst[i].Name, cInfo.PhisicalDeviceObjectName);

                        cameraList.Add(cInfo);
                    }

                    if (lst[i].Pid == 0x3211 && lst[i].Vid == 0x04a9)
                    {
                        CameraInfo cInfo = new CameraInfo(CameraInfo.CameraTypes.SX130);

                        cInfo.PhisicalDeviceObjectName = (string)lst[i].DeviceProperties["PhysicalDeviceObjectName"];
                        cInfo.DisplayName = "Canon PowerShot SX130 IS";
                        cInfo.InternalName = string.Format("{0} on {1}", lst[i].Name, cInfo.PhisicalDeviceObjectName);

                        cameraList.Add(cInfo);
                    }              
                }

                return cameraList;
            }
        }

        /// <summary>
        /// Creates a new Camera on every call without checking the info against CameraList.
        /// </summary>
        public static Camera GetCamera(CameraInfo cameraInfo)
        {
            return new Camera(cameraInfo);
        }

        /// <summary>
        /// Does nothing, so calling it is not needed before creating a controller.
        /// </summary>
        public static void Initialize()
        {
        }
    }
}
