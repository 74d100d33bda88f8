/*
 * Holds the receipt-level data a printer reads: publisher identity, address and bank details,
 * operator, operation numbers, device serial, prices, totals, discounts, payments, change and
 * print date, all get-only.
 */
using PrinterService.Helpers;
using System;
using System.Collections.Generic;

namespace PrinterService.Interfaces
{
    public interface IPrintData : IUserIdentification
    {
        string PublisherName { get; }
        string PublisherObjectName { get; }
        string PublisherIdentification { get; }
        string PublisherOwner { get; }
        string PublisherTaxNumber { get; }
        string PublisherAddress { get; }
        string UserName { get; }
        string PublisherBankCode { get; }
        string PublisherBankName { get; }
        string PublisherBankAcct { get; }
        ulong OperationNumber { get; }
        string SerialDeviceNumber { get; }
        decimal Total { get; }
        decimal Price { get; }
        decimal Coast { get; }
        decimal? TotalDiscount { get; }
        string UserCode { get; }
        /// <summary>
        /// As a HashSet, TotalAmounts drops any entry equal to one already present, as judged by
        /// TotalPrintHelper's Equals and GetHashCode.
        /// </summary>
        HashSet<TotalPrintHelper> TotalAmounts { get; }
        decimal TotalAmount { get; }
        decimal? ChangeAmount { get; }
        string UnicOperationNumber { get; }
        DateTime? PrintDate { get; }
      
        decimal? DiscountPercent { get; }
        decimal? DiscountValue { get; }
        decimal? DiscountValueCalculated { get; }
        decimal? DiscountPercentCalculated { get; }
        decimal? FractionalDiscountPercentCalculated { get; }

        /// <summary>
        /// Payments is never null, while Change and ChangeAmount are nullable, so a missing change
        /// value stays distinct from a change of zero.
        /// </summary>
        decimal Payments { get; }
        decimal? Change { get; }
    }
}
