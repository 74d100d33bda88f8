using Common.Enums;
using System;

namespace Common.Exceptions
{
    /// <summary>
    /// A failure of the link to the device; Code tells the step where it failed.
    /// </summary>
    public class CommunicationException : Exception
    {
        public CommunicationStatusEnum Status { get; }
        public int Code { get; }

        public CommunicationException(CommunicationStatusEnum status) : base(status.ToString()) => Status = status;

        public CommunicationException(CommunicationStatusEnum status, int code) : base($"{status} ({code})")
        {
            Status = status;
            Code = code;
        }

        public CommunicationException(CommunicationStatusEnum status, Exception inner) : base($"{status}: {inner?.Message}", inner) => Status = status;
    }
}
