/*
 * Connects the shared Datecs fiscal printer service to the DatecsDP25X command generator. Every
 * print operation is inherited unchanged from DatecsXFiscalPrinterServices.
 */
using System;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.PrinterCommandsGenerators.DatecsXCommandsGenerators;

namespace PrinterService.PrintersServices.DatecsXPrinterServices
{
    class DatecsDP25XPrinterService: DatecsXFiscalPrinterServices
    {
        /// <summary>
        /// The generator is built from the chosen encoding and from the country in
        /// mandatoryProperty.selectedSettings. That settings object must therefore be populated
        /// before this constructor runs.
        /// </summary>
        public DatecsDP25XPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new DatecsDP25XPrinterCommandsGenerator(new Models.BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                  communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }

    }
}
