/*
 * Attaches the ZITB30 commands generator to ZITFiscalPrinterService; the class declares nothing
 * else, so receipts, reports and communication are all inherited.
 */
using System;
using Common.Exceptions;
using PrinterService.Enums;
using PrinterService.Interfaces;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.PrinterCommandsGenerators.ZITCommandsGenerators;
using PrinterService.Models;
using Common.Helpers;
using Common.Enums;

namespace PrinterService.PrintersServices.ZITPrinterServices
{
    internal class ZITB30PrinterService : ZITFiscalPrinterService
    {

        /// <summary>
        /// The generator wraps a BasePropertyCommandGenerator made from the encoding and the
        /// selected country; the remaining arguments pass to the base unchanged.
        /// </summary>
        public ZITB30PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
               : base(new ZITB30PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)

        {

        }
    }
}
