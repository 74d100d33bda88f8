// Stand-in for an Incotex fiscal printer (133 KLQ, 181 KLQ, 300S KLQ, 300SM KLQ, 777) on the Frame A wire
// (the 777 reads the same frame byte by byte and checks its sum): the Datecs codes with sale and refund
// receipts both on 0x30 (a refund carries the original's fields), INFO asked with "1" and answered with
// serial and FM number in comma fields 4 and 5, and status byte S3 an error code (0: none). No journal.
using System;

namespace Stubs.Devices
{
    public class IncotexDevice : DatecsDevice
    {
        public IncotexDevice(string model = "300SKLQ") : base(model)
        {
            SerialNumber = "IN000001";
            FiscalMemoryNumber = "47000001";
            Func<string, string> open = Commands[0x30], refund = Commands[0x2E];
            Commands[0x30] = data => (data.Split(',').Length > 3 ? refund : open)(data);   // "clerk,UNP,0" or the refund's fields
            Commands[0x5A] = _ => $"1.00 INCOTEX {Model},A 19Nov13 1000,ABCD,0,{SerialNumber},{FiscalMemoryNumber}";
            foreach (byte code in new byte[] { 0x2E, 0x77 }) Commands.Remove(code);
        }

        protected override byte[] Status() => new byte[]
        {
            0, 0, (byte)((FiscalReceiptOpen ? 0x08 : 0) | (NonFiscalOpen ? 0x20 : 0)), 0,
            0,      // S4: no fiscal memory fault
            0x18,   // fiscal mode, tax rates set
        };
    }
}
