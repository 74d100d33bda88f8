// Stand-in for the shared 1-byte-length wire framing ("Frame A") of the Datecs classic, Daisy, Eltrade,
// Incotex, ZIT and Electronica fiscal printers: request 01 LEN SEQ CMD data 05 BCC4 03 (LEN = 0x24 + n),
// reply 01 LEN SEQ CMD data 04 S0..S5 05 BCC4 03 (LEN = 0x2B + n), BCC = byte sum from LEN to 05 as four
// nibbles + 0x30. One codec and the device state every family keeps; each family adds its command table
// (code -> reply data) and its status-bit layout.
using Common.Encodings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Stubs.Devices
{
    public abstract class FrameADevice : StandInDevice
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        readonly BaseEncoding text = new Windows1251Encoding();
        readonly Dictionary<int, byte[]> raised = new Dictionary<int, byte[]>();
        TimeSpan clockOffset;

        /// <summary>The family table: command code -> handler turning the request data into reply data.</summary>
        protected Dictionary<byte, Func<string, string>> Commands { get; } = new Dictionary<byte, Func<string, string>>();

        public string SerialNumber { get; set; } = "DT000001";
        public string FiscalMemoryNumber { get; set; } = "02000001";
        /// <summary>Number of the last printed document (receipt counter).</summary>
        public int LastDocument { get; set; } = 100;
        public bool FiscalReceiptOpen { get; set; }
        public bool NonFiscalOpen { get; set; }
        /// <summary>How many of the next frames reach the device garbled (each is answered with NACK).</summary>
        public int GarbledFrames { get; set; }
        /// <summary>Electronic journal: every line printed, with the document number and time.</summary>
        public List<(int Document, DateTime Time, string Text)> Journal { get; } = new List<(int, DateTime, string)>();
        /// <summary>Requests decoded, in order (command code and data), for checks that need the wire view.</summary>
        public List<(byte Command, string Data)> Requests { get; } = new List<(byte, string)>();

        public DateTime Clock
        {
            get => DateTime.Now + clockOffset;
            set => clockOffset = value - DateTime.Now;
        }

        /// <summary>Status bits a handler raises for the reply to the request at hand only (e.g. a syntax error).</summary>
        protected byte[] ReplyFlags { get; private set; } = new byte[6];

        /// <summary>Sum of the current receipt's sales, and what has been paid of it.</summary>
        protected decimal ReceiptTotal, ReceiptPaid;

        /// <summary>The six status bytes S0..S5 of the family for the current state.</summary>
        protected abstract byte[] Status();

        /// <summary>Raises status bits in byte <paramref name="statusByte"/> of the replies to <paramref name="command"/> (or to every command).</summary>
        public void Raise(int statusByte, byte bits, byte? command = null)
        {
            int key = command ?? -1;
            if (!raised.TryGetValue(key, out var mask)) raised[key] = mask = new byte[6];
            mask[statusByte] |= bits;
        }

        protected override IEnumerable<byte[]> Answer(byte[] frame)
        {
            int start = Array.IndexOf(frame, (byte)0x01), end = Array.LastIndexOf(frame, (byte)0x03);
            if (start < 0 || end < start + 9) yield break;
            if (GarbledFrames > 0) { GarbledFrames--; yield return new byte[] { 0x15 }; yield break; }
            int n = frame[start + 1] - 0x24, post = start + 4 + n;
            if (n < 0 || post + 5 >= frame.Length || frame[post] != 0x05) { yield return new byte[] { 0x15 }; yield break; }
            if (!Checksum(frame, start + 1, post + 1).SequenceEqual(frame.Skip(post + 1).Take(4))) { yield return new byte[] { 0x15 }; yield break; }
            byte seq = frame[start + 2], cmd = frame[start + 3];
            string data = text.GetString(frame, start + 4, n);
            Requests.Add((cmd, data));
            ReplyFlags = new byte[6];
            string reply = Commands.TryGetValue(cmd, out var handle) ? handle(data) ?? "" : null;
            byte[] status = Status();
            if (reply == null) status[0] |= 0x02;   // unknown command: "invalid command" in every family's S0
            for (int i = 0; i < 6; i++) status[i] |= ReplyFlags[i];
            foreach (var key in new[] { -1, (int)cmd })
                if (raised.TryGetValue(key, out var mask)) for (int i = 0; i < 6; i++) status[i] |= mask[i];
            yield return Frame(seq, cmd, text.GetBytes(reply ?? ""), status);
        }

        static byte[] Frame(byte seq, byte cmd, byte[] data, byte[] status)
        {
            var body = new List<byte> { 0x01, (byte)(0x2B + data.Length), seq, cmd };
            body.AddRange(data);
            body.Add(0x04);
            body.AddRange(status);
            body.Add(0x05);
            body.AddRange(Checksum(body.ToArray(), 1, body.Count));
            body.Add(0x03);
            return body.ToArray();
        }

        static byte[] Checksum(byte[] frame, int from, int to)
        {
            int sum = 0;
            for (int i = from; i < to; i++) sum += frame[i];
            return new[] { 12, 8, 4, 0 }.Select(shift => (byte)(((sum >> shift) & 0xF) + 0x30)).ToArray();
        }

        // Shared document steps the family tables call.

        protected void Print(string line)
        {
            Recorded.Add(line);
            Journal.Add((LastDocument + 1, Clock, line));
        }

        protected void OpenReceipt(string title)
        {
            FiscalReceiptOpen = true;
            ReceiptTotal = ReceiptPaid = 0;
            Print(title);
        }

        protected void Sale(string name, char taxGroup, decimal amount)
        {
            ReceiptTotal += amount;
            Print($"SALE {name} {Money(amount)} {taxGroup}");
        }

        /// <summary>Pays <paramref name="amount"/> (null: the balance); returns what is still due (negative: change).</summary>
        protected decimal Pay(string code, decimal? amount)
        {
            decimal paid = amount ?? ReceiptTotal - ReceiptPaid;
            ReceiptPaid += paid;
            Print($"PAYMENT {code} {Money(paid)}");
            return ReceiptTotal - ReceiptPaid;
        }

        /// <summary>Ends the open document as the next document number; returns that number.</summary>
        protected int CloseDocument(string title)
        {
            Print(title);
            FiscalReceiptOpen = NonFiscalOpen = false;
            return ++LastDocument;
        }

        /// <summary>The day's sales total, which a Z report prints and clears.</summary>
        protected decimal dayTotal;
        public int ZReports { get; private set; }

        /// <summary>An X report, or with data "0" a Z report that closes the day; returns the Z report number.</summary>
        protected string DailyReport(string data)
        {
            bool z = data.StartsWith("0");
            Print($"{(z ? "Z" : "X")} REPORT total {Money(dayTotal)}");
            if (!z) return "";
            ZReports++;
            dayTotal = 0;
            CloseDocument("END Z REPORT");
            return ZReports.ToString(Invariant);
        }

        protected void CancelReceipt()
        {
            Print("RECEIPT CANCELLED");
            FiscalReceiptOpen = false;
            ReceiptTotal = ReceiptPaid = 0;
        }

        protected static string Money(decimal value) => value.ToString("0.00", Invariant);

        protected static decimal Number(string value) =>
            decimal.TryParse(value, NumberStyles.Number, Invariant, out var number) ? number : 0m;
    }
}
