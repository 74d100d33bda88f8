/*
 * Groups what a printer service must expose: chosen settings and device configuration,
 * printer-present and fiscal flags, document templates, macro translations and payment names.
 * PaymentType alone is settable, and ReplaceMacrosTranslate is the only method.
 */
using PrinterService.Enums;
using PrinterService.Enums.SytemPrinters;
using PrinterService.Models.SystemPrinters;
using System.Collections.Generic;

namespace PrinterService.Interfaces
{
    public interface IMandatoryPropertyPrinterService
    {
        ISelectedSettingsPrintDevice selectedSettings { get; }
        IDefaultPrinterConfiguration SelectedDeviceConfiguration { get; }

        bool IsHasPrinter { get; }
        bool IsFiscal { get; }
        IDictionary<SupportedDocumentsEnum, List<TemplateSemantic>> TemplateСollection { get; }
        IDictionary<AllMacrosEnum, string> ResourceMacrosTranslate { get; }
        IDictionary<PaymentEnum, string> PaymentType { get; set; }

        void ReplaceMacrosTranslate();
    }
}
