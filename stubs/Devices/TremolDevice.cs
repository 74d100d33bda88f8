// Stand-in for a Tremol fiscal printer (classic and reworked protocols, M20/M23 and G03) on its serial
// link: answers the one-byte probes (09 -> its State, 40 ready or 41 busy; 04 0A -> 04 on), checks each frame
// 02 LEN SEQ CMD DATA CS1 CS0 0A (XOR checksum in two nibbles + '0'), and replies with an ACK frame
// 06 SEQ STE1 STE2 CS1 CS0 0A (two error digits) or a data frame 02 LEN SEQ CMD DATA CS1 CS0 0A, from
// its own clock, serial and fiscal memory numbers, document counter, open-receipt and duplicate flags.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Stubs.Devices
{
    public class TremolDevice : StandInDevice
    {
        static readonly Encoding Cp1251;
        static TremolDevice()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Cp1251 = Encoding.GetEncoding(1251);
        }

        public string SerialNumber { get; set; } = "ZK123456";
        public string FiscalMemoryNumber { get; set; } = "50123456";
        /// <summary>Status byte 3 bit 5: the fiscal memory is fiscalized.</summary>
        public bool Fiscalized { get; set; } = true;
        /// <summary>Status byte 1 bit 6: the duplicate of the last receipt is printed (one allowed).</summary>
        public bool DuplicatePrinted { get; set; }
        /// <summary>Further status bits (byte n at bits 8n..8n+7) the device reports, e.g. no paper 0x100.</summary>
        public ulong ExtraStatus { get; set; }
        /// <summary>True: a fiscal receipt is open (left open, or opened through the link).</summary>
        public bool ReceiptOpen { get; set; }
        public int LastDocument { get; private set; } = 41;
        /// <summary>The answer to the state probe 09: 40 ready, 41 busy, ...</summary>
        public byte State { get; set; } = 0x40;

        bool nonFiscalOpen, receiptPrinted = true; // receipt 41 was printed before
        decimal due, paid;
        TimeSpan clockOffset;
        DateTime Now => DateTime.Now + clockOffset;

        protected override IEnumerable<byte[]> Answer(byte[] f)
        {
            if (f.Length == 1 && f[0] == 0x09) return new[] { new byte[] { State } };
            if (f.Length == 2 && f[0] == 0x04 && f[1] == 0x0A) return new[] { new byte[] { 0x04 } };
            if (f.Length < 7 || f[0] != 0x02 || f[f.Length - 1] != 0x0A) return new byte[0][]; // e.g. a password line
            byte seq = f[2], cmd = f[3];
            if (!Nibbles(Xor(f, 1, f.Length - 3)).SequenceEqual(new[] { f[f.Length - 3], f[f.Length - 2] }))
                return new[] { new byte[] { 0x15 } };
            string data = Cp1251.GetString(f, 4, f.Length - 7);
            string[] field = data.Split(';');
            switch (cmd)
            {
                case 0x20:
                    ulong s = ExtraStatus | (DuplicatePrinted ? 0x4000UL : 0) | (nonFiscalOpen ? 0x10000UL : 0)
                        | (ReceiptOpen ? 0x20000UL : 0) | (Fiscalized ? 0x20000000UL : 0);
                    return Data(seq, cmd, BitConverter.GetBytes(s).Take(7).ToArray());
                case 0x21: return Data(seq, cmd, "2.05 TR;FW 19Nov13 1000");
                case 0x60: return Data(seq, cmd, SerialNumber + ";" + FiscalMemoryNumber);
                case 0x68: return Data(seq, cmd, Now.ToString("dd-MM-yyyy HH:mm", CultureInfo.InvariantCulture));
                case 0x71: return Data(seq, cmd, LastDocument.ToString(CultureInfo.InvariantCulture));
                case 0x48:
                    clockOffset = DateTime.ParseExact(data, "dd-MM-y HH:mm:ss", CultureInfo.InvariantCulture) - DateTime.Now;
                    Recorded.Add("DATE SET " + data);
                    return Ack(seq);
                case 0x22: Recorded.Add("DIAGNOSTICS"); return Ack(seq);
                case 0x7C:
                    if (ReceiptOpen) return Ack(seq, "40");
                    Recorded.Add(data == "Z" ? "Z REPORT" : "X REPORT");
                    LastDocument++;
                    if (data == "Z") DuplicatePrinted = receiptPrinted = false;
                    return Ack(seq);
                case 0x7B: case 0x7A:
                    if (!Fiscalized) return Ack(seq, "02");
                    Recorded.Add($"PERIOD REPORT {field[0]}-{field.ElementAtOrDefault(1)}");
                    LastDocument++;
                    return Ack(seq);
                case 0x3B:
                    decimal amount = Dec(field[3].Split('$')[0]);
                    Recorded.Add((amount < 0 ? "CASH OUT " : "CASH IN ") + Math.Abs(amount).ToString("0.00", CultureInfo.InvariantCulture));
                    LastDocument++;
                    return Ack(seq);
                case 0x3A:
                    if (!receiptPrinted || DuplicatePrinted) return Ack(seq, "02");
                    Recorded.Add("DUPLICATE " + LastDocument);
                    DuplicatePrinted = true;
                    return Ack(seq);
                case 0x30:
                    if (ReceiptOpen) return Ack(seq, "40");
                    if (nonFiscalOpen) return Ack(seq, "60");
                    ReceiptOpen = true; due = paid = 0;
                    bool refund = field.ElementAtOrDefault(4) == "D" || field.ElementAtOrDefault(3) == "A";
                    Recorded.Add(refund ? $"REFUND OPEN of {field.ElementAtOrDefault(field[3] == "A" ? 10 : 6)?.TrimStart('0')}" : "RECEIPT OPEN operator " + field[0].Trim());
                    return Ack(seq);
                case 0x31:
                    if (!ReceiptOpen) return Ack(seq, "02");
                    // classic "name;G;sum*qty[,disc]"; G03/M23 KE "name;G;price;unit;hs;hs;[vat]*qty;[disc]"
                    string[] pq = (field.Length > 6 ? field[2] + "*" + field[6].Split('*')[1] : field[2]).Split(',')[0].Split('*');
                    decimal price = Dec(pq[0]), qty = pq.Length > 1 ? Dec(pq[1]) : 1m;
                    due += Math.Round(price * qty, 2);
                    Recorded.Add($"SALE {field[0].Trim()} {qty.ToString(CultureInfo.InvariantCulture)} x {price.ToString("0.00", CultureInfo.InvariantCulture)} {field[1]}");
                    return Ack(seq);
                case 0x33:
                    if (!ReceiptOpen) return Ack(seq, "02");
                    Recorded.Add("SUBTOTAL " + due.ToString("0.00", CultureInfo.InvariantCulture));
                    return Ack(seq);
                case 0x35:
                    if (!ReceiptOpen || paid > 0 && paid >= due) return Ack(seq, "02");   // nothing left to pay
                    decimal pay = field[2] == "\"" ? Math.Max(due - paid, 0) : Dec(field[2]);
                    paid += pay;
                    Recorded.Add($"PAYMENT {field[0]} {pay.ToString("0.00", CultureInfo.InvariantCulture)}");
                    return Ack(seq);
                case 0x38:
                    if (!ReceiptOpen) return Ack(seq, "02");
                    if (paid < due) return Ack(seq, "50");
                    ReceiptOpen = DuplicatePrinted = false; receiptPrinted = true;
                    LastDocument++;
                    Recorded.Add("RECEIPT CLOSED " + LastDocument);
                    return Data(seq, cmd, $"{LastDocument};https://verify.example/{SerialNumber}/{LastDocument}");
                case 0x39:
                    if (!ReceiptOpen) return Ack(seq, "02");
                    ReceiptOpen = false;
                    Recorded.Add("RECEIPT CANCELLED");
                    return Ack(seq);
                case 0x2E:
                    if (ReceiptOpen) return Ack(seq, "40");
                    nonFiscalOpen = true;
                    Recorded.Add("NON-FISCAL OPEN");
                    return Ack(seq);
                case 0x2F:
                    if (!nonFiscalOpen) return Ack(seq, "02");
                    nonFiscalOpen = false;
                    LastDocument++;
                    Recorded.Add("NON-FISCAL CLOSED " + LastDocument);
                    return Ack(seq);
                case 0x37:
                    if (!ReceiptOpen && !nonFiscalOpen) return Ack(seq, "02");
                    Recorded.Add(data);
                    return Ack(seq);
                case 0x2B: Recorded.Add(""); return Ack(seq);
                default: return Ack(seq, "01");
            }
        }

        static decimal Dec(string text) => decimal.Parse(text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture);

        static byte Xor(byte[] bytes, int from, int to)
        {
            byte x = 0;
            for (int i = from; i < to; i++) x ^= bytes[i];
            return x;
        }

        static byte[] Nibbles(byte x) => new[] { (byte)((x >> 4) + 0x30), (byte)((x & 0x0F) + 0x30) };

        /// <summary>06 SEQ STE1 STE2 CS1 CS0 0A: STE1 the device error digit, STE2 the command error digit.</summary>
        static byte[][] Ack(byte seq, string errors = "00")
        {
            var b = new List<byte> { 0x06, seq, (byte)errors[0], (byte)errors[1] };
            b.AddRange(Nibbles(Xor(b.ToArray(), 1, 4)));
            b.Add(0x0A);
            return new[] { b.ToArray() };
        }

        static byte[][] Data(byte seq, byte cmd, string text) => Data(seq, cmd, Cp1251.GetBytes(text));

        static byte[][] Data(byte seq, byte cmd, byte[] data)
        {
            var b = new List<byte> { 0x02, (byte)(0x23 + data.Length), seq, cmd };
            b.AddRange(data);
            b.AddRange(Nibbles(Xor(b.ToArray(), 1, b.Count)));
            b.Add(0x0A);
            return new[] { b.ToArray() };
        }
    }
}
