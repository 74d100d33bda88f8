/*
 * Configures BaseNonFiscalPrinterService for Datecs non-fiscal printers by setting response and
 * command limits of 2048; everything else is inherited.
 */
using System;
using Common.Interfaces;
using PrinterService.Interfaces;

namespace PrinterService.BasePrinterServices
{
    internal abstract class DatecsNonFiscalPrinterServices : BaseNonFiscalPrinterService
    {
        protected DatecsNonFiscalPrinterServices(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        public override int MaxResponseLength => 2048;

        public override int MaxCommandLength => 2048;

        /// <summary>
        /// Command data may use 4 fewer than the 2048 command limit.
        /// </summary>
        public override int MaxCommandDataLength => 2044;
    }
}
