/*
 * One macro slot in a template row; Buffer starts empty, and TextFormat stays null unless
 * BaseFiscalPrintSettings finds a caption for Macros.
 */
using PrinterService.Enums;
using PrinterService.Enums.SytemPrinters;

namespace PrinterService.Models.SystemPrinters
{
    public class MacrosModel
    {
        public string Buffer { get; set; }=  "";
        public AllMacrosEnum Macros { get; set; }
        public InObjectEnum NameInObject { get; set; }
        public MacrosStateEnum MacrosState { get; set; }
        public string TextFormat { get; set; } = null;
    }
}
