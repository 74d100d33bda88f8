/*
 * Adds up per-VAT-group totals for a receipt and lays them out as 40-character text lines with the
 * amount ending at the right edge. The constructor seeds the groups from the receipt's items
 * through AddValue, and AddExisttingVATmodels folds in further models the same way. AddValue keeps
 * one entry per VAT name: it adds the gross and net amounts and sets OnlyVat to their difference.
 * GetPaymentsBlock renders any given list by name with a closing VAT total. TypeOfPayments renders
 * the sum of all gross amounts after a label.
 */
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.SystemPrinters;
using System.Collections.Generic;
using System.Linq;

namespace PrinterService.Helpers.SystemPrinters
{
    public  class VATHelper
    {
        /// <summary>
        /// AddValue keeps one entry per VAT name in this list, and new entries are added in order
        /// of first appearance.
        /// </summary>
        public List<VATHelperModel> _VATModels;
        public decimal Total { get; set; }
        public decimal Payments { get; set; }
        public decimal? Change { get; set; }
        public decimal? Turnover { get; set; }
        public string TypeOfPayment { get; set; }
        public PaymentEnum PaymentType { get; set; }

        /// <summary>
        /// Starts from the VAT groups, total and first payment type of a receipt; without one it starts empty.
        /// </summary>
        public VATHelper(PrintData<ItemPrintData> printData)
        {
            _VATModels = new List<VATHelperModel>();
            // Without print data the list stays empty and Total stays 0.
            if (printData == null) return;
            initPrintData(printData);
            Total = printData.Total;
            // Takes the first payment type listed, or the enum's default value when TotalAmounts
            // is empty.
            PaymentType = printData.TotalAmounts.Select(t => t.PaymentType).FirstOrDefault();
        }

        private void TotalVat()
        {
            foreach (var item in _VATModels)
            {
                Turnover += item.OnlyVat;
            }
        }

        private void initPrintData(PrintData<ItemPrintData> printData)
        {
            foreach (var item in printData.Items)
            {
                AddValue(item.VAT.Name, item.VAT.Percent, item.Price, item.PriceWithoutVAT);
            }
        }
        private void AddValue(string _VATname, decimal _Percent, decimal? _VATBase, decimal? _PriceWithoutVAT)
        {

            // Merges into the existing group. Gross 12.00 with net 10.00, then gross 6.00 with net
            // 5.00, gives VATBase 18.00, PriceWithoutVAT 15.00 and OnlyVat 3.00. The Percent of
            // the first entry is kept, and null amounts count as 0.
            if (_VATModels.FindAll(f => f.VATname == _VATname).Count != 0)
            {
                _VATModels.Where(w => w.VATname == _VATname).ToList().ForEach(s =>
                {
                    s.VATBase += _VATBase.GetValueOrDefault();
                    
                });
                _VATModels.Where(w => w.VATname == _VATname).ToList().ForEach(s =>
                {
                    s.PriceWithoutVAT += _PriceWithoutVAT.GetValueOrDefault();
                });
                var getTarget = _VATModels.Where(w => w.VATname == _VATname).FirstOrDefault();
                _VATModels.Where(w => w.VATname == _VATname).ToList().ForEach(s => s.OnlyVat =getTarget.VATBase- getTarget.PriceWithoutVAT);
            }
            else
            {
                var vatInstance = new VATHelperModel
                {
                    VATname = _VATname,
                    Percent = _Percent,
                    VATBase = _VATBase.GetValueOrDefault(),
                    PriceWithoutVAT = _PriceWithoutVAT.GetValueOrDefault(),
                    OnlyVat= _VATBase.GetValueOrDefault()- _PriceWithoutVAT.GetValueOrDefault()
                };
                _VATModels.Add(vatInstance);
            }
        }

        public static List<string> GetPaymentsBlock(List<VATHelperModel> VATModels)
        {
            List<string> respond = new List<string>();
            decimal? total = 0;
            foreach (var item in VATModels.OrderBy(o => o.VATname))
            {
                // Each label is padded to 40 minus the amount's length, so "VAT TURNOVER B" with
                // 18.00 gets 35 characters before "18.00".
                respond.Add($"VAT TURNOVER {item.VATname}".PadRight(40 - $"{item.VATBase:0.00}".Length, ' ') + $"{item.VATBase:0.00}");
                var vat = item.VATBase - item.PriceWithoutVAT;
                respond.Add($"AMOUNT VAT {item.VATname}".PadRight(40 - $"{item.PriceWithoutVAT:0.00}".Length, ' ') + $"{item.PriceWithoutVAT:0.00}");
                respond.Add($"VAT {item.VATname} {item.Percent}%".PadRight(40 - $"{vat:0.00}".Length, ' ') + $"{vat:0.00}");

                // Collects each group's gross minus net for the closing "AMOUNT TL" line; a blank
                // line follows every group.
                total = total + vat;
                respond.Add("");

            }
            respond.Add($"AMOUNT TL".PadRight(40 - $"{total:0.00}".Length, ' ') + $"{total:0.00}");
            return respond;
        }
        /// <summary>
        /// Sums VATBase over all groups; with one group at 18.00 and the default label, "CASH" is
        /// padded to 35 characters before "18.00".
        /// </summary>
        public string TypeOfPayments(string type="CASH")
        {
            decimal? cashTotal = 0;
            foreach (var item in _VATModels)
            {
                cashTotal += item.VATBase;
            }
            return type.PadRight(40 - $"{cashTotal:0.00}".Length, ' ') + $"{cashTotal:0.00}";
        }
        public void AddExisttingVATmodels(List<VATHelperModel> models)
        {
            foreach (var item in models)
            {
                AddValue(item.VATname, item.Percent, item.VATBase, item.PriceWithoutVAT);
            }
        }

    }
}
