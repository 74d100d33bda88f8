/*
 * Tells whether a printed line is plain text (0) or a QR code (1).
 */
namespace PrinterService.Enums.SytemPrinters
{
    public enum CommandLineEnum : int
    {
        Text,
        Qrcode
    }
}
