/*
 * Ties the DatecsFMP10 model to DatecsFiscalPrinterServices; the class adds only a constructor,
 * which picks the DatecsFMP10PrinterCommandsGenerator for the inherited fiscal printer behaviour.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators;
using System;

namespace PrinterService.PrintersServices.DatecsPrinterServices
{
    internal class DatecsFMP10PrinterService : DatecsFiscalPrinterServices
    {
        /// <summary>
        /// mandatoryProperty.selectedSettings is read inside the base-call arguments, so a null
        /// mandatoryProperty fails before the base constructor runs.
        /// </summary>
        public DatecsFMP10PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(new DatecsFMP10PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
}
