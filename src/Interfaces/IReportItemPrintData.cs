/*
 * Gives read-write access to one string of text for a report item.
 */
namespace PrinterService.Interfaces
{
    public interface IReportItemPrintData
    {
        string Text { get; set; }
    }
}
