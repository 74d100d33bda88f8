/*
 * Holds one receipt line and derives its money amounts from quantity, unit price, discounts and
 * VAT. Coast is quantity times unit price, DiscountValueCalculated combines the percent and fixed
 * discounts, and Price subtracts that discount from Coast. The VAT properties then split Price
 * into tax and net parts. All derived values are recomputed on every read, and Price and its VAT
 * parts are null whenever Coast is null.
 */
using System;
using PrinterService.Helpers;
using PrinterService.Interfaces;

namespace PrinterService.Models
{
    public class ItemPrintData : IItemPrintData
    {
        private decimal? discountValue;
        private decimal? discountPercent;
        public int ItemID { get; set; }
        public string ItemName { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? SinglePrice { get; set; }
        /// <summary>
        /// Subtracts the discount when Coast is zero or positive and adds it when Coast is
        /// negative, so the amount moves toward zero either way: Coast 10.00 with a 1.50 discount
        /// gives 8.50, and Coast -10.00 gives -8.50.
        /// </summary>
        public decimal? Price => Coast.HasValue ? Math.Round(Coast.Value - (Coast.Value >= decimal.Zero ? 1 : -1) * DiscountValueCalculated.GetValueOrDefault(), 2) : (decimal?)null;
        /// <summary>
        /// Subtracts the gross price divided by (1 + rate) from the gross price. With Price 12.00
        /// and a rate of 0.20 this gives 2.00. A rate of zero gives 0.00, not null.
        /// </summary>
        public decimal? VATPrice => Price.HasValue ? VAT.FractionalPercent > decimal.Zero ? Math.Round(Price.Value - Price.Value / (decimal.One + VAT.FractionalPercent), 2) : Math.Round(0.00m, 2) : (decimal?)null;
        /// <summary>
        /// VATPrice has a value whenever Price does, so .Value is safe here: Price 12.00 with VAT
        /// 2.00 gives 10.00. VAT must be set before any VAT property is read while Price has a
        /// value.
        /// </summary>
        public decimal? PriceWithoutVAT => Price.HasValue ? Math.Round(Price.Value - VATPrice.Value, 2) : (decimal?)null;
        /// <summary>
        /// Null when either factor is missing or zero. Math.Round rounds to even at the midpoint,
        /// so 3 × 1.335 = 4.005 becomes 4.00.
        /// </summary>
        public decimal? Coast => (Quantity.HasValue && SinglePrice.HasValue && Quantity.Value!=decimal.Zero && SinglePrice.Value!=decimal.Zero) ? Math.Round((Quantity.Value * SinglePrice.Value), 2) : (decimal?)null;
        /// <summary>
        /// Items with this flag are skipped by PrintData.RealItems and so by the receipt totals
        /// built from it.
        /// </summary>
        public bool IsFakeItem { get; set; }
        public bool IsCommentlessItem { get; set; }
        public string hsCode { get; set; } = "";
        public VATModel VAT { get; set; }
        public string MeasureUnit { get; set; } = "";
       
        public decimal? DiscountPercent
        {
            get
            {
                return discountPercent;
            }
            set
            {
                if (discountPercent != value)
                {
                    // The range check runs only when the value changes, and null passes it because
                    // comparisons with null are false. Zero is stored as null, so assigning 0
                    // reads back as null.
                    if (value > 100 || value < -100)
                    {
                        throw new ArgumentOutOfRangeException(nameof(DiscountPercent));
                    }
                    if (value == 0)
                    {
                        discountPercent = null;
                    }
                    else
                    {
                        discountPercent = value;
                    }
                }
            }
        }
        public decimal? DiscountValue
        {
            get
            {
                return discountValue;
            }
            set
            {
                if (discountValue != value)
                {
                    // Zero is stored as null; a fixed discount has no range limit.
                    if (value == 0)
                    {
                        discountValue = null;
                    }
                    else
                    {
                        discountValue = value;
                    }
                }
            }
        }

        public decimal? DiscountValueCalculated
        {
            get
            {
                decimal calculatedDiscount;
                // The percent part is taken from Coast, not Price, and the fixed part is rounded
                // separately: Coast 20.00 with 10 percent and a 0.50 fixed discount gives 2.00 +
                // 0.50 = 2.50, so Price becomes 17.50.
                calculatedDiscount = (DiscountPercent == null ? 
                    decimal.Zero : 
                    (Coast.GetValueOrDefault() * (DiscountPercent.Value)/100).RoundAwayFromZero(2)) +
                    (DiscountValue == null ? decimal.Zero : 
                    Math.Round(DiscountValue.Value, 2));
                // A total of zero is reported as null, matching how the setters store zero.
                return calculatedDiscount == decimal.Zero ? (decimal?)null : calculatedDiscount;
            }
        }

        public decimal? DiscountPercentCalculated
        {
            get
            {
                // Scales the fraction to a percent; null stays null.
                return FractionalDiscountPercentCalculated * 100;
            }
        }

        public decimal? FractionalDiscountPercentCalculated
        {
            get
            {
                if (Coast == null)
                    return null;

                // Price always has a value when Coast does. Continuing the example above, (20.00 −
                // 17.50) / 20.00 = 0.125 rounds to even as 0.12, so DiscountPercentCalculated
                // reports 12, not 12.5.
                decimal calculatedDiscount = Math.Round((Coast.Value - Price.GetValueOrDefault()) / Coast.Value, 2);
                return calculatedDiscount != decimal.Zero ? (decimal?)calculatedDiscount : null;
            }
        }


    }
}
