/*
 * Holds what a fiscal device returns for a finished document. Only code in the same assembly can
 * create it or set its values; other code can only read them.
 */
using System;

namespace PrinterService.Models
{
    public sealed class FiscalResult : Result
    {
        internal FiscalResult()
        {
        }

        public ulong ReceiptNumber { get; internal set; }

        public DateTime DocumentDateTime { get; internal set; }

        public string VerificationUrl { get; internal set; }

        public string Signature { get; internal set; }

        public string DeviceNumber { get; internal set; }

        public string FiscalMemoryNumber { get; internal set; }
    }
}
