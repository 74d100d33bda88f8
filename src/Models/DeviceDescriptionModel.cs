/*
 * Describes which operations a device offers; each flag is a plain settable property.
 */
using PrinterService.Interfaces;

namespace PrinterService.Models
{
    public class DeviceDescriptionModel : IDeviceDescriptionModel
    {
        /// <summary>
        /// By default neither report is manual, and every capability flag starts true until a
        /// caller turns it off.
        /// </summary>
        public bool ZReportManual { get; set; } = false;
        public bool XReportManual { get; set; } = false;

        public bool CashInIsCan { get; set; } = true;
        public bool CashOutIsCan { get; set; } = true;

        public bool DayReportIsCan { get; set; } = true;
        public bool PreviouseMonthReportIsCan { get; set; } = true;
        public bool CurrentMonthReportIsCan { get; set; } = true;

        public bool DublicateIsCan { get; set; } = true;
        public bool IsHasPrinter { get; set; } = true;
    }
}
