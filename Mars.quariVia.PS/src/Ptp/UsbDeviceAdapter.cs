using System;
using LibUsbDotNet;
using LibUsbDotNet.Main;
using Mars.Common.Exeptions;
using Mars.Common.Logging;


namespace Mars.quariVia.PS.Ptp {
    class UsbDeviceAdapter : IPTPTransport {
        /// <summary>
        /// Endpoint attrs
        /// </summary>
        const int USB_ENDPOINT_TYPE_BULK = 0x02;
        const int USB_ENDPOINT_TYPE_INTERRUPT = 0x03;
        const int USB_ENDPOINT_DIR_MASK = 0x80;

        /// <summary>
        /// USB Device from LibUsbDotNet
        /// </summary>
        private LibUsbDotNet.UsbDevice usbDevice;
        private LibUsbDotNet.Main.WriteEndpointID writeEndpointId;
        private LibUsbDotNet.Main.ReadEndpointID readEndpointId;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dev"> USB Device from LibUsbDotNet </param>
        public UsbDeviceAdapter(LibUsbDotNet.UsbDevice dev) {
            this.usbDevice = dev;
            this.FindEndpoints();
        }

        /// <summary>
        /// Scan device for bulk read and write endpoints
        /// </summary>
        private void FindEndpoints() {
            // Only the first interface of the first configuration is scanned. If several bulk
            // endpoints share a direction, the last one wins.
            var infos = usbDevice.Configs[0].InterfaceInfoList[0].EndpointInfoList;
            foreach(var inf in infos) {
                var desc = inf.Descriptor;
                // Compares the whole attribute byte. An endpoint with extra attribute bits set is
                // not treated as bulk.
                if(desc.Attributes == USB_ENDPOINT_TYPE_BULK) {
                    if(IsEndpointDirectionRead(desc)) {
                        this.readEndpointId = (ReadEndpointID)desc.EndpointID;
                    } else {
                        this.writeEndpointId = (WriteEndpointID)desc.EndpointID;
                    }
                }
            }
        }

        /// <summary>
        /// USB Endpoint direction check
        /// </summary>
        /// <param name="descriptor"> endpoint descriptor </param>
        /// <returns> true if is in endpoint </returns>
        private static bool IsEndpointDirectionRead(LibUsbDotNet.Descriptors.UsbEndpointDescriptor descriptor) {
            // Bit 7 of the endpoint address set means IN, that is, device to host.
            return (descriptor.EndpointID & USB_ENDPOINT_DIR_MASK) > 0;
        }

        /// <summary>
        /// Write data to usb bulk endpoint.
        /// Throw exception when LibUsbDotNet error
        /// or when written less bytes than required
        /// </summary>
        /// <param name="buffer"> buffer with data </param>
        public void Write(byte[] buffer) {
            UsbEndpointWriter writer = this.usbDevice.OpenEndpointWriter(this.writeEndpointId);
            int written_total;
            // The write times out after 2000 ms. A short write is an error as well as a failed
            // one.
            ErrorCode err = writer.Write(buffer, 0, buffer.Length, 2000, out written_total);
            if(err != ErrorCode.None) {
                throw new MarsException(string.Format("usb write exception: {0}", UsbDevice.LastErrorString));
            }
            if(written_total != buffer.Length) {
                throw new MarsException(string.Format("usb write missmath bytes count: {0} {1}", buffer.Length, written_total));
            }
        }

        /// <summary>
        /// Read data from usb bulk endpoint.
        /// Throw exception when no bytes were read
        /// </summary>
        /// <param name="length"> require data length </param>
        /// <returns> read data buffer </returns>
        public byte[] Read(uint length) {
            UsbEndpointReader reader = this.usbDevice.OpenEndpointReader(this.readEndpointId);
            int timeout = 5000;
            byte[] buffer = new byte[length];
            int read_count;
            // The read times out after 5000 ms. Its error code is ignored; only zero bytes read
            // raises an exception.
            reader.Read(buffer, timeout, out read_count);
            if(read_count == 0) {
                throw new MarsException("usb read exception: no more bytes");
            }
            // The result is trimmed to the bytes actually received, which can be fewer than the
            // requested length.
            byte[] ret_buffer = new byte[read_count];
            Array.Copy(buffer, ret_buffer, read_count);
            return ret_buffer;
        }
    }
}
