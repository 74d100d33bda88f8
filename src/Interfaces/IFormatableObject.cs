/*
 * Pairs a settable Format string with ToString, which any ToString override satisfies.
 */
namespace PrinterService.Interfaces
{
    public interface IFormatableObject
    {
        string Format { get; set; }
        string ToString();
    }
}
