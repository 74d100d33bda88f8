/*
 * Binds the Daisy Compact M model to the shared Daisy fiscal service. The constructor builds the
 * model's command generator from the chosen encoding and the country in the selected settings, and
 * passes it up with the communicator and user-interaction callbacks. The class adds no other
 * members, so all behaviour comes from the base.
 */
using Common;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.Models.Daysi;
using PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators;
using System;
using PrinterService.Interfaces;
using PrinterService.BasePrinterServices;

namespace PrinterService.PrintersServices.DaisyPrinterServices
{
    class DaisyCompactMPrinterService : DaisyFiscalPrinterServices
    {
        /// <summary>
        /// selectedSettings is read before the base constructor runs, so mandatoryProperty must
        /// already carry it.
        /// </summary>
        public DaisyCompactMPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) 
            : base(new DaisyCompactMPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum, null)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty) 
        {
        }

    }
}
