/*
 * Ties the DatecsDP35 model to DatecsFiscalPrinterServices; the class adds only a constructor,
 * which chooses the DatecsDP35PrinterCommandsGenerator for the inherited fiscal printer logic.
 */
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators;
using System;
using Common.Interfaces;

namespace PrinterService.PrintersServices.DatecsPrinterServices
{
    internal class DatecsDP35PrinterService : DatecsFiscalPrinterServices
    {
        /// <summary>
        /// The property generator gets the encoding and the country from
        /// mandatoryProperty.selectedSettings, so a null mandatoryProperty throws before the base
        /// constructor runs.
        /// </summary>
        public DatecsDP35PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(new DatecsDP35PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
}
