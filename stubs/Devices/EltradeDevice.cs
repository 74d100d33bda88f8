// Stand-in for an Eltrade fiscal printer (PRP-250F KL, A3, B1 KL, A1 KL, Epson TM-T810F KL) on the Frame A
// wire: the Datecs table with one code for sale and refund receipts (0x90, a refund carries the original's
// fields), the INFO reply with serial and FM number in comma fields 5 and 6, and the Eltrade status bytes
// (S5.1 "fiscal memory formatted" blocks a receipt here, the reverse of Datecs, so it stays clear). No journal.
using System;
using System.Globalization;

namespace Stubs.Devices
{
    public class EltradeDevice : DatecsDevice
    {
        public EltradeDevice(string model = "B1 KL") : base(model)
        {
            SerialNumber = "ED000001";
            FiscalMemoryNumber = "44000001";
            Func<string, string> open = Commands[0x30], refund = Commands[0x2E];
            Commands[0x90] = data =>   // "clerk,UNP" or the refund's fields; refused while a document is open
            {
                if (!FiscalReceiptOpen && !NonFiscalOpen) return (data.Split(',').Length > 2 ? refund : open)(data);
                ReplyFlags[1] |= 0x02;   // command not allowed in this mode
                return "";
            };
            Commands[0x5A] = _ => $"1.00 ELTRADE {Model},A 19Nov13 1000,ABCD,0,BG,{SerialNumber},{FiscalMemoryNumber}";
            foreach (byte code in new byte[] { 0x30, 0x2E, 0x77 }) Commands.Remove(code);
        }

        protected override byte[] Status() => new byte[]
        {
            0, 0, (byte)((FiscalReceiptOpen ? 0x08 : 0) | (NonFiscalOpen ? 0x20 : 0)), 0,
            0x06,   // EIK and fiscal number set
            0x18,   // fiscal mode, tax rates set
        };
    }
}
