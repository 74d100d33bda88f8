/*
 * Pairs a payment type with its display name.
 */
using PrinterService.Enums;

namespace PrinterService.Models
{
    public class PaymentType
    {
        public string Name { get; set; }
        public PaymentEnum Type { get; set; }
    }
}
