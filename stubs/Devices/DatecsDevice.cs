// Stand-in for a Datecs classic fiscal printer (DP-05, DP-150, DP-25, DP-35, FMP-10, FP-550, FP-650, FP-700,
// FP-800, WP-50, FP-2000, SK1-21F, SK1-31F) on the Frame A wire: the Datecs command table and status bytes
// (S2.3 receipt open, S2.5 non-fiscal open, S4 EIK and fiscal number set, S5 formatted, fiscal mode, tax rates).
using System;
using System.Globalization;
using System.Linq;

namespace Stubs.Devices
{
    public class DatecsDevice : FrameADevice
    {
        const string DateFormat = "dd-MM-yy HH:mm:ss";
        decimal cashInDrawer;
        bool refund;
        int journalCursor;
        (int Document, DateTime Time, string Text)[] journalRange = new (int, DateTime, string)[0];

        public string Model { get; }

        public DatecsDevice(string model = "FP-700")
        {
            Model = model;
            Commands[0x4A] = _ => "";                                              // status
            Commands[0x5A] = _ => $"{Model},1.00BG 19Nov13 1000,ABCD,0,{SerialNumber},{FiscalMemoryNumber}";
            Commands[0x71] = _ => LastDocument.ToString(CultureInfo.InvariantCulture);
            Commands[0x3E] = _ => Clock.ToString(DateFormat, CultureInfo.InvariantCulture);
            Commands[0x3D] = SetClock;
            Commands[0x47] = _ => { Print("DIAGNOSTICS " + Model + " " + SerialNumber); return ""; };
            Commands[0x30] = data => { refund = false; OpenReceipt($"FISCAL RECEIPT (operator {data.Split(',')[0]})"); return ""; };
            Commands[0x2E] = data => { refund = true; OpenReceipt($"REFUND RECEIPT (operator {data.Split(',')[0]}) {string.Join(" ", data.Split(',').Skip(2))}"); return ""; };
            Commands[0x31] = Item;
            Commands[0x36] = data => { Print(data); return ""; };
            Commands[0x2C] = _ => { Print(""); return ""; };
            Commands[0x33] = SubTotal;
            Commands[0x35] = Payment;
            Commands[0x38] = _ => CloseReceipt();
            Commands[0x3C] = _ => { CancelReceipt(); return ""; };
            Commands[0x26] = _ => { NonFiscalOpen = true; Print("NON-FISCAL RECEIPT"); return ""; };
            Commands[0x2A] = data => { Print(data); return ""; };
            Commands[0x27] = _ => NonFiscalOpen ? CloseDocument("END NON-FISCAL").ToString(CultureInfo.InvariantCulture) : "";
            Commands[0x45] = DailyReport;
            Commands[0x46] = CashInOut;
            Commands[0x4F] = data => { Print("PERIOD REPORT " + data.Replace(",", " - ")); return ""; };
            Commands[0x6D] = _ => { Print($"DUPLICATE OF RECEIPT {LastDocument}"); return ""; };
            Commands[0x77] = JournalRecord;
            // The journal starts with the day's last document before the stand-in was switched on.
            Journal.Add((LastDocument, Clock.AddMinutes(-30), "Z REPORT total 0.00"));
        }

        protected override byte[] Status() => new byte[]
        {
            0, 0, (byte)((FiscalReceiptOpen ? 0x08 : 0) | (NonFiscalOpen ? 0x20 : 0)), 0,
            0x06,   // EIK and fiscal number set
            0x1A,   // fiscal memory formatted, fiscal mode, tax rates set
        };

        string SetClock(string data)
        {
            if (DateTime.TryParseExact(data, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var time)) Clock = time;
            else ReplyFlags[0] |= 0x01;   // syntax error
            return "";
        }

        // "name[\nname2]\t<group>[,]<price x qty>[,<discount %>]"
        string Item(string data)
        {
            int tab = data.LastIndexOf('\t');
            if (!FiscalReceiptOpen || tab < 0 || tab + 1 >= data.Length) { ReplyFlags[0] |= 0x01; return ""; }
            var amount = data.Substring(tab + 2).TrimStart(',').Split(',');
            Sale(data.Substring(0, tab).Replace('\n', ' '), data[tab + 1], Number(amount[0]) * (amount.Length > 1 ? 1 + Number(amount[1]) / 100 : 1));
            return "";
        }

        // "10[;<discount amount, negated>]": a discount lowers the receipt's total
        string SubTotal(string data)
        {
            int semicolon = data.IndexOf(';');
            if (semicolon >= 0) ReceiptTotal += Number(data.Substring(semicolon + 1));
            Print("SUBTOTAL " + Money(ReceiptTotal));
            return Money(ReceiptTotal);
        }

        // "\t<code><amount>", "\t<code>" (pays the balance), "\t" (cash, the balance) or "<code><amount>"
        string Payment(string data)
        {
            data = data.TrimStart('\t');
            string code = data.Length > 0 ? data.Substring(0, 1) : "P";
            decimal? amount = data.Length > 1 ? Number(data.Substring(1)) : (decimal?)null;
            if (amount == 0) amount = null;
            decimal due = Pay(code, amount);
            return due > 0 ? "D" + Money(due) : "R" + Money(-due);
        }

        string CloseReceipt()
        {
            if (!FiscalReceiptOpen) { ReplyFlags[1] |= 0x02; return ""; }   // not allowed in this mode
            if (ReceiptPaid < ReceiptTotal) Pay("P", null);
            dayTotal += refund ? -ReceiptTotal : ReceiptTotal;
            cashInDrawer += refund ? -ReceiptTotal : ReceiptTotal;
            return CloseDocument("END FISCAL RECEIPT " + Money(ReceiptTotal)).ToString(CultureInfo.InvariantCulture);
        }

        string CashInOut(string data)
        {
            decimal amount = Number(data);
            cashInDrawer += amount;
            if (amount != 0) Print($"{(amount > 0 ? "CASH IN" : "CASH OUT")} {Money(Math.Abs(amount))}");
            return "P," + Money(cashInDrawer);
        }

        // "R,A<ddMMyy>,<ddMMyy>" starts a read over the date range, "N" gives the next record; "F" ends.
        string JournalRecord(string data)
        {
            if (data.StartsWith("R"))
            {
                var f = data.Split(',');
                DateTime.TryParseExact(f[1].TrimStart('A'), "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var from);
                DateTime.TryParseExact(f.Length > 2 ? f[2] : "", "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var to);
                journalRange = Journal.Where(j => j.Time.Date >= from && j.Time.Date <= to && j.Text.Trim().Length > 0).ToArray();
                journalCursor = 0;
            }
            if (journalCursor >= journalRange.Length) return "F";
            var record = journalRange[journalCursor++];
            return $"P,{record.Document},{record.Time.ToString(DateFormat, CultureInfo.InvariantCulture)},{record.Text.Replace(',', ' ')}";
        }
    }
}
