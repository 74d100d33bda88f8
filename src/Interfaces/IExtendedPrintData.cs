/*
 * Adds recipient identity, tax and address fields, document name, number and date, a nullable
 * original-or-copy flag and a VAT-group breakdown to the base print data. IUserIdentification
 * arrives both directly and through IPrintData, and the two merge into one.
 */
using Common.Enums;
using PrinterService.Helpers;
using PrinterService.Models;

namespace PrinterService.Interfaces
{
    public interface IExtendedPrintData : IPrintData, IUserIdentification
    {
        string RecepientName { get; }
        string RecepientIdentification { get; }
        string RecepientOwner { get; }
        string RecepientTaxNumber { get; }
        string RecepientAddress { get; }
        string ClientName { get; }
        string DocumentName { get; }
        bool? IsOriginal { get; }
        string ReceiptDate { get; }
        string DocumentNumber { get; }
        VATPrintHelper[] SeparationByVatGroups { get; }

    }
}
