/*
 * Binds the Eltrade B1 KL model to the shared Eltrade fiscal printer behaviour. Only the command
 * generator differs; commands, status checks and communication come from the base class.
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
    class EltradeB1KLPrinterService : EltradeFiscalPrinterService
    {
        /// <summary>
        /// The generator chain is built before the base constructor runs, so a null
        /// mandatoryProperty fails at this point.
        /// </summary>
        public EltradeB1KLPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new EltradeB1KLPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding,
                                                                                            mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }
    }
}
