// Stand-in for the receipt printers without fiscal memory: the write-only ESC/POS printers (Epson, Citizen,
// Star, Zonerich, 3Logic A80, Daisy 20RMP and RPP-02N) and the Datecs DPP-250/DPP-350, which wrap each
// command as 01 <channel> 00 <length> <payload> and wait for the answer 81 <status> <length:2> <data>.
// It decodes the written bytes (code page 866 or 1251, as the printer was told) into printed lines, feeds
// and cuts.
using Common.Encodings;
using System.Collections.Generic;
using System.Linq;

namespace Stubs.Devices
{
    public class EscPosPrinter : StandInDevice
    {
        readonly bool acknowledges;
        readonly List<byte> line = new List<byte>();
        BaseEncoding codePage = new CP866Encoding();

        /// <param name="acknowledges">true for the Datecs DPP models, which answer every packet.</param>
        public EscPosPrinter(bool acknowledges = false) => this.acknowledges = acknowledges;

        /// <summary>Out of paper: the DPP answers with the Error and OutOfPaper bits and prints nothing.</summary>
        public bool PaperOut { get; set; }

        protected override IEnumerable<byte[]> Answer(byte[] data)
        {
            if (!acknowledges)
            {
                Print(data);
                return new byte[0][];
            }
            if (data.Length >= 4 && data[0] == 0x01 && data.Length == 4 + data[3]) Print(data.Skip(4).ToArray());
            return new[] { new byte[] { 0x81, (byte)(PaperOut ? 0x21 : 0x00), 0x00, 0x00 } };
        }

        void Print(byte[] data)
        {
            if (PaperOut) return;
            for (int i = 0; i < data.Length; i++)
            {
                byte b = data[i], next = i + 1 < data.Length ? data[i + 1] : (byte)0;
                if (b == 0x0A)
                {
                    Recorded.Add(line.Count == 0 ? "FEED" : codePage.GetString(line.ToArray(), 0, line.Count));
                    line.Clear();
                }
                else if (b == 0x1B && (next == 0x40 || next == 0x00)) { Recorded.Add("RESET"); i++; }       // ESC @, DPP ESC 0
                else if (b == 0x1B && next == 0x21) i += 2;                                                  // ESC ! n: font
                else if (b == 0x1B && next == 0x74 && i + 2 < data.Length) { codePage = data[i + 2] == 6 ? new Windows1251Encoding() : new CP866Encoding(); i += 2; } // ESC t n
                else if (b == 0x1B && next == 0x75 && i + 2 < data.Length) { codePage = data[i + 2] == 17 ? new Windows1251Encoding() : new CP866Encoding(); i += 2; } // DPP ESC u n
                else if (b == 0x1D && next == 0x63)                                                         // DPP GS c "yy MM dd ww HH mm" 00: clock
                {
                    int end = System.Array.IndexOf(data, (byte)0, i + 2);
                    end = end < 0 ? data.Length : end;
                    Recorded.Add("CLOCK " + codePage.GetString(data, i + 2, end - i - 2));
                    i = end;
                }
                else if (b == 0x1D && next == 0x56) { Recorded.Add("CUT"); i += 2; }                         // GS V m (Epson)
                else if (b == 0x1B && next == 0x64) { Recorded.Add("CUT"); i += 2; }                         // ESC d n (Star)
                else if (b == 0x1B && (next == 0x6D || next == 0x69)) { Recorded.Add("CUT"); i++; }          // ESC m, ESC i
                else line.Add(b);
            }
        }
    }
}
