/*
 * Contract for writing a byte buffer and reading requested-length buffers.
 */
namespace Mars.quariVia.PS.Ptp {
    interface IPTPTransport {
        void Write(byte[] buffer);
        byte[] Read(uint length);
    }
}
