using Common.Enums;
using System.Collections.Generic;
using System.Net;

namespace Common.Interfaces
{
    /// <summary>
    /// The link to a device, handed in by the caller.
    /// </summary>
    public interface ICommunicator
    {
        SupportedCommunicationEnum ConnectionType { get; }
        string portName { get; }
        object remote { get; }
        void Open();
        void Close();
        /// <summary>The next available chunk; after an HTTP-like Write, the whole response body.</summary>
        byte[] Read();
        /// <summary>One byte, -1 when none.</summary>
        int ReadByte();
        void Write(byte[] data);
        void Write(Dictionary<HttpRequestHeader, string> headers, RequestMethodEnum method, string route, byte[] data = null, List<string> extraHeaders = null);
    }
}
