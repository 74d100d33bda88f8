/*
 * Describes a printer model's fixed, get-only configuration: platform, device description, type,
 * name, manufacturer, user credentials, cutter, fiscal and link flags, per-transport settings,
 * supported countries and templates per document type.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.Models.SystemPrinters;
using System.Collections.Generic;

namespace PrinterService.Interfaces
{
    public interface IDefaultPrinterConfiguration
    {
        ISupportedOS OSPlatform { get; }
        IDeviceDescriptionModel DeviceDescription { get; }
        SupportedPrintersEnum PrinterType { get; }
        string Name { get; }
        /// <summary>
        /// МanufacturerInfo and TemplateСollection each contain a Cyrillic letter (М, С), so
        /// references must use those characters, not their Latin look-alikes.
        /// </summary>
        IPrinterManufacturer МanufacturerInfo { get; }
        string UserPassword { get; }
        string UserCode { get; }

        bool AutoCutter { get; }
        bool IsFiscal { get; }
        bool IsBluetooth { get; }
        bool IsLan { get; }
        bool IsSerial { get; }

        IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication { get; }
        ICollection<SupportedCountriesEnum> SupportedCountryEnums { get; }

        IDictionary<SupportedDocumentsEnum, List<TemplateSemantic>> TemplateСollection { get; }
    }
}
