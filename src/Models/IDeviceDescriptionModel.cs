/*
 * Nine settable boolean flags that say which reports, cash in and out, and duplicate operations
 * are allowed, and whether a printer is present.
 */
namespace PrinterService.Models
{
    public interface IDeviceDescriptionModel
    {
        bool ZReportManual { get; set; }
        bool XReportManual { get; set; }
        bool CashInIsCan { get; set; }
        bool CashOutIsCan { get; set; }
        bool DayReportIsCan { get; set; }
        bool PreviouseMonthReportIsCan { get; set; }
        bool CurrentMonthReportIsCan { get; set; }
        bool DublicateIsCan { get; set; }
        bool IsHasPrinter { get; set; }
    }
}
