// Stand-in for a Daisy fiscal printer (Compact S, Compact M, FX 1300, FX 2101 "NX21 01", eXpert SX, eXpert 01,
// Perfect M01/S01/SA, FX 1200C, and the eXpert SX of Tanzania that sells programmed PLUs) on the Frame A wire:
// the Daisy command table and status layout ("Daisy dialect": S2.3 receipt open, S2.5 non-fiscal open,
// S5 fiscal mode and tax rates set, S3 the error code of the command just run), and a NACK for a frame the
// line garbled. The ZIT and Electronica stand-ins share this dialect.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Stubs.Devices
{
    public class DaisyDevice : FrameADevice
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        protected const string DateFormat = "dd.MM.yy HH:mm:ss";
        bool refund;
        readonly Dictionary<int, (string Name, char Group, decimal Price)> plus = new Dictionary<int, (string, char, decimal)>();
        readonly Dictionary<int, decimal> pluSold = new Dictionary<int, decimal>();

        /// <summary>The device's own name as its info reply gives it (one word).</summary>
        public string Model { get; }
        /// <summary>Firmware revision and date as the info reply gives them.</summary>
        public string Firmware { get; set; } = "1.00 05-03-2021 14:30";
        /// <summary>Cash in the drawer (the day's float to start with).</summary>
        public decimal CashInDrawer { get; set; } = 50m;
        /// <summary>The programmed PLUs: number -> name, tax group, price.</summary>
        public IReadOnlyDictionary<int, (string Name, char Group, decimal Price)> Plus => plus;

        /// <summary>The day is over: a receipt is refused with S3 = 52 (daily report needed) until a Z report.</summary>
        public bool ZNeeded { get; set; }

        /// <summary>Item lines carry a TAB between the tax group and the amount (ZIT, Electronica).</summary>
        protected virtual bool TabBeforeAmount => false;

        public DaisyDevice(string model = "FX1300", string serialNumber = "DY000001", string fiscalMemoryNumber = "36000001")
        {
            Model = model;
            SerialNumber = serialNumber;
            FiscalMemoryNumber = fiscalMemoryNumber;
            Commands[0x4A] = _ => "";                                              // status
            Commands[0x5A] = _ => Info();
            Commands[0x71] = _ => LastDocument.ToString(Invariant);
            Commands[0x3E] = _ => Clock.ToString(DateFormat, Invariant);
            Commands[0x3D] = SetClock;
            Commands[0x47] = _ => { Print("DIAGNOSTICS " + Model + " " + SerialNumber); return ""; };
            Commands[0x30] = Open;                                                 // sale, or refund with "\tR..."
            Commands[0x31] = Item;
            Commands[0x36] = data => { Print(data); return ""; };
            Commands[0x2C] = _ => { Print(""); return ""; };
            Commands[0x33] = _ => Needs(FiscalReceiptOpen, () => { Print("SUBTOTAL " + Money(ReceiptTotal)); return Money(ReceiptTotal); });
            Commands[0x35] = Payment;
            Commands[0x38] = _ => Needs(FiscalReceiptOpen, CloseReceipt);
            Commands[0x82] = _ => Needs(FiscalReceiptOpen, () => { CancelReceipt(); return ""; });
            Commands[0x26] = _ => Idle(() => { NonFiscalOpen = true; Print("NON-FISCAL RECEIPT"); return ""; });
            Commands[0x2A] = data => Needs(NonFiscalOpen, () => { Print(data); return ""; });
            Commands[0x27] = _ => Needs(NonFiscalOpen, () => CloseDocument("END NON-FISCAL").ToString(Invariant));
            Commands[0x45] = data => Idle(() => { ZNeeded &= !data.StartsWith("0"); return DailyReport(data); });
            Commands[0x46] = CashInOut;
            Commands[0x4F] = data => Idle(() => { Print("PERIOD REPORT " + data.Replace(",", " - ")); return ""; });
            Commands[0x6D] = _ => Idle(() => { Print($"DUPLICATE OF RECEIPT {LastDocument}"); return ""; });
            Commands[0x6B] = ProgramPlu;
            Commands[0x3A] = SaleByPlu;
            Commands[0x6F] = PluReport;
        }

        protected override byte[] Status() => new byte[]
        {
            0, 0, (byte)((FiscalReceiptOpen ? 0x08 : 0) | (NonFiscalOpen ? 0x20 : 0)),
            0,      // S3: error code of the command (0 = none)
            0,
            0x18,   // fiscal mode, tax rates set
        };

        /// <summary>INFO (5A): "name revision dd-MM-yyyy HH:mm,checksum,switches,country,serial,FM".</summary>
        protected virtual string Info() => $"{Model} {Firmware},ABCD,0,BG,{SerialNumber},{FiscalMemoryNumber}";

        /// <summary>Runs a step that needs the document (or mode) <paramref name="open"/>; else S3 = 07, not allowed in this mode.</summary>
        string Needs(bool open, Func<string> step) => open ? step() : Fail(0x07);

        /// <summary>Runs a step that needs no document open; else S3 = 13, a receipt is open.</summary>
        string Idle(Func<string> step) => FiscalReceiptOpen || NonFiscalOpen ? Fail(0x13) : step();

        string Fail(byte code)
        {
            ReplyFlags[3] = code;
            return "";
        }

        string SetClock(string data)
        {
            if (DateTime.TryParseExact(data, new[] { DateFormat, "dd-MM-yy HH:mm:ss" }, Invariant, DateTimeStyles.None, out var time)) Clock = time;
            else ReplyFlags[0] |= 0x01;   // syntax error
            return "";
        }

        // "clerk,password,UNP" (TZ: "clerk,passwordE"); a refund adds "\tR<reason>,<receipt>,<dd-MM-yy HH:mm:ss>\t<FM>"
        string Open(string data) => ZNeeded ? Fail(0x52) : Idle(() =>
        {
            var parts = data.Split('\t');
            refund = parts.Length > 1 && parts[1].StartsWith("R");
            var original = refund ? parts[1].Substring(1).Split(',') : null;
            string title = refund ? $"REFUND RECEIPT (operator {data.Split(',')[0]}) reason {original[0]} of receipt {original.ElementAtOrDefault(1)} at {original.ElementAtOrDefault(2)} FM {parts.ElementAtOrDefault(2)}"
                                  : $"FISCAL RECEIPT (operator {data.Split(',')[0]})";
            OpenReceipt(title);
            return "";
        });

        // "name[\nname2]\t<group><amount>[,<percent>]" (ZIT, Electronica: "\t<group>\t<amount>")
        string Item(string data)
        {
            if (!FiscalReceiptOpen) return Fail(0x07);
            if (ReceiptPaid != 0) return Fail(0x06);   // payment started
            int tab = data.IndexOf('\t');
            string rest = tab < 0 ? "" : data.Substring(tab + 1);
            if (rest.Length < 2 || (rest[1] == '\t') != TabBeforeAmount) { ReplyFlags[0] |= 0x01; return ""; }
            var amount = rest.Substring(TabBeforeAmount ? 2 : 1).Split(',');
            decimal value = Math.Round(Number(amount[0]) * (amount.Length > 1 ? 1 + Number(amount[1]) / 100 : 1), 2);
            if (value == 0) return Fail(0x1C);   // zero item
            Sale(data.Substring(0, tab).Replace('\n', ' '), rest[0], value);
            return "";
        }

        // "\t<code><amount>" or "\t" (the balance in cash)
        string Payment(string data)
        {
            if (!FiscalReceiptOpen) return Fail(0x07);
            if (ReceiptTotal == 0) return Fail(0x19);   // payment without items
            data = data.TrimStart('\t');
            decimal? amount = data.Length > 1 ? Number(data.Substring(1)) : (decimal?)null;
            decimal due = Pay(data.Length > 0 ? data.Substring(0, 1) : "P", amount);
            return due > 0 ? "D" + Money(due) : "R" + Money(-due);
        }

        string CloseReceipt()
        {
            if (ReceiptPaid < ReceiptTotal) Pay("P", null);
            decimal total = refund ? -ReceiptTotal : ReceiptTotal;
            dayTotal += total;
            CashInDrawer += total;
            return CloseDocument("END FISCAL RECEIPT " + Money(ReceiptTotal)).ToString(Invariant);
        }

        string CashInOut(string data)
        {
            if (FiscalReceiptOpen) return Fail(0x13);
            decimal amount = Number(data);
            if (CashInDrawer + amount < 0) return Fail(0x16);   // more out than in the drawer
            CashInDrawer += amount;
            if (amount != 0) Print($"{(amount > 0 ? "CASH IN" : "CASH OUT")} {Money(Math.Abs(amount))}");
            return "P," + Money(CashInDrawer);
        }

        // "D<plu>" deletes a PLU; "P<group><plu>,<price>,<name>\n<barcode>,<department>,<fraction>,<stock>" programs it
        string ProgramPlu(string data)
        {
            if (data.StartsWith("D") && int.TryParse(data.Substring(1), NumberStyles.None, Invariant, out int gone))
            {
                plus.Remove(gone);
                return "";
            }
            var f = data.Length > 2 && data[0] == 'P' ? data.Substring(2).Split(',') : new string[0];
            if (f.Length < 3 || !int.TryParse(f[0], NumberStyles.None, Invariant, out int plu)) { ReplyFlags[0] |= 0x01; return ""; }
            plus[plu] = (f[2].Split('\n')[0], data[1], Number(f[1]));
            return "";
        }

        // "<plu>*<qty>[@<price>]": sells a programmed PLU, at its own price unless one above zero is given
        string SaleByPlu(string data)
        {
            if (!FiscalReceiptOpen) return Fail(0x07);
            var f = data.Split('*', '@');
            if (!int.TryParse(f[0], NumberStyles.None, Invariant, out int plu) || !plus.TryGetValue(plu, out var item)) return Fail(0x16);
            decimal qty = f.Length > 1 ? Number(f[1]) : 1, price = f.Length > 2 && Number(f[2]) > 0 ? Number(f[2]) : item.Price;
            pluSold[plu] = pluSold.GetValueOrDefault(plu) + qty;
            Sale($"{item.Name} {qty.ToString("0.###", Invariant)} x {Money(price)}", item.Group, Math.Round(qty * price, 2));
            return "";
        }

        // "Z" (clears the PLU counters) or "X"
        string PluReport(string data) => Idle(() =>
        {
            foreach (var sold in pluSold.OrderBy(s => s.Key))
                Print($"PLU {sold.Key} {plus.GetValueOrDefault(sold.Key).Name} {sold.Value.ToString("0.###", Invariant)}");
            Print($"PLU REPORT {data}");
            if (data == "Z") pluSold.Clear();
            return "";
        });
    }
}
