/*
 * Binds the Eltrade PRP-250F KL model to the shared Eltrade fiscal printer behaviour. Only the
 * command generator is model-specific, and all other behaviour comes from the base class.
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
    class EltradePRP250FKLPrinterService : EltradeFiscalPrinterService
    {
        /// <summary>
        /// mandatoryProperty is dereferenced while the base arguments are built, so it must not be
        /// null.
        /// </summary>
        public EltradePRP250FKLPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new EltradePRP250FKLCommandsGenerator(new BasePropertyCommandGenerator(encoding,
                                                                                          mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }
    }
}
