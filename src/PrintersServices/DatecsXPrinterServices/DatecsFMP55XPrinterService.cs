/*
 * Ties the DatecsFMP55X model to DatecsXFiscalPrinterServices; the class adds only a constructor,
 * which picks the DatecsFMP55XPrinterCommandsGenerator for the inherited fiscal logic.
 */
using PrinterService.Interfaces;
using PrinterService.PrinterCommandsGenerators.DatecsXCommandsGenerators;
using System;
using PrinterService.Enums;
using Common.Interfaces;
using PrinterService.Models;
using PrinterService.BasePrinterServices;

namespace PrinterService.PrintersServices.DatecsXPrinterServices
{
    internal class DatecsFMP55XPrinterService : DatecsXFiscalPrinterServices
    {
        /// <summary>
        /// mandatoryProperty.selectedSettings supplies the country while the base arguments are
        /// built, so a null mandatoryProperty throws before the base constructor runs.
        /// </summary>
        public DatecsFMP55XPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(new DatecsFMP55XPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
}
