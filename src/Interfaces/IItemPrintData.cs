/*
 * Describes one receipt item: name, numeric ID, quantity and unit, several price figures, VAT
 * model, hsCode, fake and commentless markers, and entered versus calculated discounts. Most
 * amounts are nullable decimals, so readers must handle absent values.
 */
using PrinterService.Helpers;
using PrinterService.Models;
using PrinterService.Models.SystemPrinters;

namespace PrinterService.Interfaces
{
    public interface IItemPrintData
    {
        string ItemName { get; }
        int ItemID { get; }
        decimal? Quantity { get; }
        decimal? SinglePrice { get; }
        decimal? Price { get; }
        decimal? VATPrice { get; }
        decimal? PriceWithoutVAT { get; }
        decimal? Coast { get; }
        bool IsFakeItem { get; }
        bool IsCommentlessItem { get; }
        VATModel VAT { get; }
        string hsCode { get; }
        string MeasureUnit { get; }
       
        decimal? DiscountPercent { get; }
        decimal? DiscountValue { get; }
        decimal? DiscountValueCalculated { get; }
        decimal? DiscountPercentCalculated { get; }
        decimal? FractionalDiscountPercentCalculated { get; }

    }
}
