/*
 * Binds the Electronica 12 model to the shared Electronica fiscal printer behaviour by supplying
 * its own command generator. All communication and command handling are inherited from the base
 * class.
 */
using System;
using PrinterService.Enums;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.PrinterCommandsGenerators.ElectronicaCommandsGenerators;
using PrinterService.Models;
using PrinterService.Interfaces;

namespace PrinterService.PrintersServices.ElectronicaPrinterServices
{
    class Electronica12PrinterService : ElectronicaFiscalPrinterService
    {
        /// <summary>
        /// mandatoryProperty is read here to pick the country settings, so a null value fails
        /// before the base constructor runs.
        /// </summary>
        public Electronica12PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new Electronica12PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding,
                                                                                              mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }
    }
}
