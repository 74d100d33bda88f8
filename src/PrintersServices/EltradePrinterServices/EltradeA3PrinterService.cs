/*
 * Binds the Eltrade A3 model to the shared Eltrade fiscal printer behaviour. Its only own part is
 * the command generator chosen in the constructor; everything else is inherited.
 */
using System;
using PrinterService.Enums;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.PrinterCommandsGenerators.EltradeCommandsGenerators;
using PrinterService.Models;
using PrinterService.Interfaces;

namespace PrinterService.PrintersServices.EltradePrinterServices
{
    class EltradeA3PrinterService : EltradeFiscalPrinterService
    {
        /// <summary>
        /// The country comes from mandatoryProperty.selectedSettings, so mandatoryProperty must be
        /// non-null when the service is built.
        /// </summary>
        public EltradeA3PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new EltradeA3CommandsGenerator(new BasePropertyCommandGenerator(encoding,
                                                                                   mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }
    }
}
