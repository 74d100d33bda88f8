// Stand-in for a real device on a real link: an in-memory ICommunicator that plays the device's side
// of the wire, answers each request from its own state, and records what the device would print.
using Common.Enums;
using Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Net;

namespace Stubs.Devices
{
    public abstract class StandInDevice : ICommunicator
    {
        readonly Queue<byte> pending = new Queue<byte>();

        /// <summary>What the device printed or did, one entry a line or event, in order.</summary>
        public List<string> Recorded { get; } = new List<string>();

        public SupportedCommunicationEnum ConnectionType { get; set; } = SupportedCommunicationEnum.COM;
        public string portName => "stand-in";
        public object remote => "127.0.0.1";
        public bool IsOpen { get; private set; }
        /// <summary>At most this many bytes a read (0: all that has arrived), as a slow link hands a reply over in pieces.</summary>
        public int ReadLimit { get; set; }

        public void Open() => IsOpen = true;
        public void Close() => IsOpen = false;

        public byte[] Read()
        {
            lock (pending)
            {
                var chunk = new byte[ReadLimit > 0 ? Math.Min(ReadLimit, pending.Count) : pending.Count];
                for (int i = 0; i < chunk.Length; i++) chunk[i] = pending.Dequeue();
                return chunk;
            }
        }

        public int ReadByte()
        {
            lock (pending) return pending.Count > 0 ? pending.Dequeue() : -1;
        }

        public void Write(byte[] data)
        {
            foreach (var reply in Answer(data))
                lock (pending) foreach (var b in reply) pending.Enqueue(b);
        }

        public virtual void Write(Dictionary<HttpRequestHeader, string> headers, RequestMethodEnum method, string route, byte[] data = null, List<string> extraHeaders = null)
            => throw new NotSupportedException("This stand-in takes byte frames only.");

        /// <summary>The device's replies to one written frame (none for a write-only device).</summary>
        protected abstract IEnumerable<byte[]> Answer(byte[] data);

        /// <summary>Queues a reply that is not the answer to a frame (e.g. an HTTP body).</summary>
        protected void Reply(byte[] data)
        {
            lock (pending) foreach (var b in data) pending.Enqueue(b);
        }
    }
}
