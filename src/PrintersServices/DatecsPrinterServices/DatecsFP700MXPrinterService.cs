/*
 * Binds the DatecsFP700MX model to DatecsJSONFiscalPrinterServices; the class has only a
 * constructor, which supplies the DatecsFP700MXPrinterCommandsGenerator for the inherited
 * behaviour.
 */
using System;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators;

namespace PrinterService.PrintersServices.DatecsPrinterServices
{
    internal class DatecsFP700MXPrinterService : DatecsJSONFiscalPrinterServices
    {
        /// <summary>
        /// The encoding and the country from mandatoryProperty.selectedSettings configure the
        /// property generator, so a null mandatoryProperty throws before the base constructor runs.
        /// </summary>
        public DatecsFP700MXPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(new DatecsFP700MXPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {

        }
    }
}
