/*
 * Binds the Eltrade Epson TM-T810F KL model to the shared Eltrade fiscal printer behaviour. It
 * adds nothing beyond selecting the model-specific command generator, which the base class uses
 * for every command.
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
    class EltradeEpsonTMT810FKLPrinterService : EltradeFiscalPrinterService
    {
        /// <summary>
        /// The encoding and the country from the mandatory property settings go into the inner
        /// property generator.
        /// </summary>
        public EltradeEpsonTMT810FKLPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new EltradeEpsonTMT810FKLPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding,
                                                                                                      mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }
    }
}
