/*
 * Describes an operating-system printer rather than a fiscal device. It is created with a printer
 * name, reports IsFiscal as false, accepts every country value and connects only through the
 * system driver. The constructor stores the name and then replaces the fiscal-receipt template
 * with the one built by TemplateGenerator.CreateNonFiscalPaySystemPrinter.
 */
using System.Collections.Generic;
using PrinterService.Interfaces;
using PrinterService.Enums;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Models.Manufacturers;
using System.Linq;
using Common.Models;
using PrinterService.BasePrinterServices;
using System;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations
{
    internal class SystemPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// PrinterName is stored without a check, so a null or empty name passes straight into
        /// Name.
        /// </summary>
        public SystemPrinterConfiguration(string PrinterName)
        {
            Name = PrinterName;
            // This runs after the base constructor, so the inherited TemplateСollection must
            // already exist or the indexer assignment fails.
            ReInitTemplateСollection();

        }

        void ReInitTemplateСollection()
        {
            TemplateСollection[SupportedDocumentsEnum.FiscalReceipt] = TemplateGenerator.CreateNonFiscalPaySystemPrinter();
        }

        public override Common.Interfaces.ISupportedOS OSPlatform => Common.Models.OSSupported.InitProp(true, true, false, true);

        public override bool IsFiscal
        {
            get => false;
        }

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>();
                    // This lists every SupportedCountriesEnum value, so a value added to the enum
                    // is covered without editing this class.
                    supportedcountryEnums = Enum.GetValues(typeof(SupportedCountriesEnum)).Cast<SupportedCountriesEnum>().ToList();
                }
                return supportedcountryEnums;
            }
        }



        /// <summary>
        /// Each read builds a new model in which every report and cash capability is false and only
        /// IsHasPrinter is true, so edits to the returned object are lost.
        /// </summary>
        public override IDeviceDescriptionModel DeviceDescription => new DeviceDescriptionModel()
        {
            ZReportManual = false,
            XReportManual = false,
            CashInIsCan = false,
            CashOutIsCan = false,
            DayReportIsCan = false,
            PreviouseMonthReportIsCan = false,
            CurrentMonthReportIsCan = false,
            DublicateIsCan = false,
            IsHasPrinter = true
        };

        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.SystemPrinter;

        public override string Name { get; }

        public override IPrinterManufacturer МanufacturerInfo => new SystemPrinterManufacturer();

        public override string UserPassword => "1";

        public override string UserCode => "1";

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication == null)
                {
                    // The only key is System, backed by SystemDriverDefaultConfiguration.
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>
            {
                { SupportedCommunicationEnum.System, new SystemDriverDefaultConfiguration() }
            };
                }
                return supportedCommunication;
            }
        }
    }
}
