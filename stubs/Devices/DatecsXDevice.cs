// Stand-in for a Datecs X-protocol fiscal printer (DP-05L, DP-25X, FMP-55X, FMP-350X, FP-700X, WP-50X,
// WP-55X, WP-500X) and, through PortDevice, for the Port (ПФЗ) printers that share its framing.
// Request:  01 LEN×4 SEQ CMD×4 data 05 BCC×4 03      (LEN, CMD and BCC as hex nibbles + 0x30)
// Reply:    01 LEN×4 SEQ CMD×4 "code\t…" 04 S0..S7 05 BCC×4 03   (SEQ and CMD echoed; code < 0 = error)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Stubs.Devices
{
    public class DatecsXDevice : StandInDevice
    {
        protected static readonly Encoding Text;
        static DatecsXDevice()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Text = Encoding.GetEncoding(1251);
        }

        public string Serial { get; set; } = "DT000001";
        public string FiscalMemory { get; set; } = "02000001";
        public TimeSpan ClockOffset { get; set; }
        public int LastDocument { get; set; } = 100;
        public bool ReceiptOpen { get; set; }
        public bool NonFiscalOpen { get; set; }
        public decimal Cash { get; set; }
        /// <summary>Extra status bits (DatecsStateEnum values) the device reports on every reply.</summary>
        public ulong StatusFlags { get; set; }
        /// <summary>Command code → error code the device answers it with (as "-code").</summary>
        public Dictionary<int, int> Errors { get; } = new Dictionary<int, int>();
        /// <summary>The command codes received, in order.</summary>
        public List<int> Commands { get; } = new List<int>();

        protected decimal total, paid;
        protected bool refund;

        protected DateTime Now => DateTime.Now + ClockOffset;
        protected static string Amount(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);
        /// <summary>A number as the protocol writes it, with a decimal point; anything else (e.g. "0,750") throws FormatException.</summary>
        protected static decimal Number(string text) =>
            decimal.Parse(text, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);

        protected override IEnumerable<byte[]> Answer(byte[] frame)
        {
            // The request's LEN, SEQ and BCC are never checked, so a frame with a wrong checksum
            // is still carried out; a Datecs X printer checks the checksum and answers a bad one
            // with NAK (0x15) instead of executing the command.
            int end = Array.IndexOf(frame, (byte)0x05, 10);
            if (frame.Length < 15 || frame[0] != 0x01 || end < 0)
                yield break;
            int command = (int)Nibbles(frame, 6);
            Commands.Add(command);
            string[] fields = Text.GetString(frame, 10, end - 10).Split('\t');
            string data;
            try { data = Errors.TryGetValue(command, out int error) ? $"-{error}\t" : Execute(command, fields); }
            catch (FormatException) { data = "-111002\t"; }   // a malformed number: syntax error

            ulong status = 0x00001A0600000000UL | StatusFlags | (ReceiptOpen ? 0x80000UL : 0) | (NonFiscalOpen ? 0x200000UL : 0);
            var body = new List<byte>();
            byte[] bytes = Text.GetBytes(data);
            body.AddRange(ToNibbles(32 + 19 + bytes.Length));
            body.Add(frame[5]);
            body.AddRange(ToNibbles(command));
            body.AddRange(bytes);
            body.Add(0x04);
            body.AddRange(BitConverter.GetBytes(status));
            body.Add(0x05);
            var reply = new List<byte> { 0x01 };
            reply.AddRange(body);
            reply.AddRange(ToNibbles(body.Sum(b => b)));
            reply.Add(0x03);
            yield return reply.ToArray();
        }

        /// <summary>Carries out one command and gives the reply data (after the code field).</summary>
        protected virtual string Execute(int command, string[] f)
        {
            switch (command)
            {
                case 0x4A: return "0\t";
                case 0x47: Recorded.Add("DIAGNOSTICS"); return "0\t";
                case 0x3E: return $"0\t{Now.ToString("dd-MM-yy HH:mm:ss", CultureInfo.InvariantCulture)}\t";
                case 0x3D:
                    if (!DateTime.TryParseExact(f[0], "dd-MM-yy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var set))
                        return "-101010\t";
                    ClockOffset = set - DateTime.Now;
                    Recorded.Add($"CLOCK SET {f[0]}");
                    return "0\t";
                case 0x5A: return $"0,1.00 19Nov13 1000,ABCD,0,{Serial},{FiscalMemory}";
                case 0x7B: return $"0\t{LastDocument}\t";
                case 0x30: return Open(false, $"FISCAL RECEIPT operator {f[0]}");
                case 0x2B: return Open(true, $"REFUND RECEIPT of #{f[4]} {f[5]} reason {f[3]}");
                case 0x31:
                    if (!ReceiptOpen) return "-104003\t";
                    decimal price = Number(f[2]), qty = f[3] == "" ? 1m : Number(f[3]), line = Math.Round(price * qty, 2);
                    // Discount type 1 is a surcharge by percent, 2 a discount by percent (0: none, the value is not read).
                    decimal percent = f.Length > 5 && (f[4] == "1" || f[4] == "2") ? (f[4] == "1" ? 1 : -1) * Number(f[5]) : 0m;
                    total += line + Math.Round(line * percent / 100, 2);
                    Recorded.Add($"SALE {f[0]} {qty.ToString("0.###", CultureInfo.InvariantCulture)} x {Amount(price)} VAT {f[1]}{(percent != 0 ? $" {percent.ToString("+0.00;-0.00", CultureInfo.InvariantCulture)}%" : "")}");
                    return $"0\t{LastDocument + 1}\t";
                case 0x33:
                    if (!ReceiptOpen) return "-104003\t";
                    Recorded.Add($"SUBTOTAL {Amount(total)}");
                    return $"0\t{LastDocument + 1}\t{Amount(total)}\t";
                case 0x35:
                    if (!ReceiptOpen) return "-104003\t";
                    decimal amount = Number(f[1]);
                    paid += amount;
                    if (f[0] == "0") Cash += refund ? -amount : amount;
                    Recorded.Add($"PAYMENT {f[0]} {Amount(amount)}");
                    return paid >= total ? $"0\tD\t{Amount(paid - total)}\t" : $"0\tD\t{Amount(total - paid)}\t";
                case 0x36:
                    if (!ReceiptOpen) return "-104003\t";
                    Recorded.Add(f[0]);
                    return "0\t";
                case 0x38:
                    if (!ReceiptOpen) return "-104003\t";
                    ReceiptOpen = false;
                    LastDocument++;
                    Recorded.Add($"{(refund ? "REFUND" : "RECEIPT")} #{LastDocument} CLOSED total {Amount(total)}");
                    return $"0\t{LastDocument}\t";
                case 0x3C:
                    ReceiptOpen = false;
                    Recorded.Add("RECEIPT CANCELLED");
                    return "0\t";
                case 0x26:
                    if (ReceiptOpen || NonFiscalOpen) return "-104003\t";
                    NonFiscalOpen = true;
                    Recorded.Add("NON-FISCAL RECEIPT");
                    return $"0\t{LastDocument + 1}\t";
                case 0x2A:
                    if (!NonFiscalOpen) return "-104003\t";
                    Recorded.Add(f[0]);
                    return "0\t";
                case 0x27:
                    if (!NonFiscalOpen) return "-104003\t";
                    NonFiscalOpen = false;
                    LastDocument++;
                    Recorded.Add($"NON-FISCAL #{LastDocument} CLOSED");
                    return $"0\t{LastDocument}\t";
                case 0x2C: Recorded.Add(""); return "0\t";
                case 0x45:
                    if (ReceiptOpen || NonFiscalOpen) return "-104003\t";
                    LastDocument++;
                    Recorded.Add($"{f[0]} REPORT #{LastDocument}");
                    return $"0\t{LastDocument}\t";
                case 0x46:
                    decimal sum = Number(f[1]);
                    if (sum != 0)
                    {
                        Cash += f[0] == "0" ? sum : -sum;
                        LastDocument++;
                        Recorded.Add($"CASH {(f[0] == "0" ? "IN" : "OUT")} {Amount(sum)} #{LastDocument}");
                    }
                    return $"0\t{Amount(Cash)}\t";
                case 0x5E: Recorded.Add($"PERIOD REPORT {f[1]} - {f[2]}"); return "0\t";
                case 0x6D: Recorded.Add($"DUPLICATE of #{LastDocument}"); return "0\t";
                default: return "-111002\t";
            }
        }

        string Open(bool isRefund, string line)
        {
            if (ReceiptOpen || NonFiscalOpen) return "-104003\t";
            ReceiptOpen = true;
            refund = isRefund;
            total = paid = 0;
            Recorded.Add(line);
            return $"0\t{LastDocument + 1}\t";
        }

        static long Nibbles(byte[] frame, int at)
        {
            long value = 0;
            for (int i = at; i < at + 4; i++) value = value * 16 + (frame[i] - 0x30);
            return value;
        }

        static IEnumerable<byte> ToNibbles(int value)
        {
            for (int shift = 12; shift >= 0; shift -= 4) yield return (byte)(0x30 + ((value >> shift) & 0xF));
        }
    }

    /// <summary>
    /// Port (ПФЗ) printer: the Datecs X framing plus its programming queries (0xFF "name"), the receipt
    /// type in the open command (0 sale, 1 refund, 4 the daily fiscal record) and the 24-hour shift block.
    /// </summary>
    public class PortDevice : DatecsXDevice
    {
        /// <summary>When the shift (the first document after a Z report) began.</summary>
        public DateTime? ShiftStart { get; set; }
        /// <summary>"0": pay the drawer out before a forced Z report.</summary>
        public string AutoPaidOutBeforeZ { get; set; } = "1";

        protected override string Execute(int command, string[] f)
        {
            switch (command)
            {
                case 0xFF:
                    switch (f[0])
                    {
                        case "Block24h": return $"0\t{((ShiftStart ?? Now) + TimeSpan.FromDays(1)).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)}\t";
                        case "DFR_needed": return "0\t1\t";
                        case "AutoPaidOutBeforeZ": return $"0\t{AutoPaidOutBeforeZ}\t";
                        default: return "-111002\t";
                    }
                case 0x30:
                    ShiftStart ??= Now;
                    var reply = base.Execute(command, f);
                    if (f.Length > 3 && f[3] == "1" && reply.StartsWith("0"))
                    {
                        refund = true;
                        Recorded[Recorded.Count - 1] = $"REFUND RECEIPT operator {f[0]}";
                    }
                    return reply;
                case 0x45:
                    if (f[0] == "Z") ShiftStart = null;
                    return base.Execute(command, f);
                default:
                    return base.Execute(command, f);
            }
        }
    }
}
