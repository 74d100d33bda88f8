/*
 * Default settings for the ZIT B20 and B30 models. Each sets only PrinterType and Name and
 * inherits user code, password, country BG and the serial and Bluetooth transports from
 * ZITMobileDefaultPrinterConfiguration.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{

    class ZITB20DefaultPrinterConfiguration : ZITMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.ZITB20;

        public override string Name => "ZIT B20";
    }

    class ZITB30DefaultPrinterConfiguration : ZITMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.ZITB30;

        public override string Name => "ZIT B30";
    }
}
