/*
 * Binds the Daisy eXpert 01 to the shared Daisy fiscal service, with a command generator built
 * from the chosen encoding and the selected country. The only change from the base is how a
 * non-fiscal line is written: the line is sent only after the printer status check allows it.
 */
using Common;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.Models.Daysi;
using PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators;
using System;
using PrinterService.Interfaces;
using PrinterService.BasePrinterServices;

namespace PrinterService.PrintersServices.DaisyPrinterServices
{
    class DaisyeXpert01PrinterService : DaisyFiscalPrinterServices
    {
        public DaisyeXpert01PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) 
            : base(new DaisyeXpert01PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum, null)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        /// <summary>
        /// Sends only when GetPrinterStatus returns true for WriteNonFiscalLine; otherwise this
        /// method skips the line. Only the first command from the generator is queried, and 0 is
        /// passed as QueryPrinter's second argument.
        /// </summary>
        protected override void WriteNonFiscalLine(string text = null)
        {
            if (GetPrinterStatus(PrinterCommandsEnum.WriteNonFiscalLine))
            {
                QueryPrinter(commandGenerator.WriteNonFiscalLine(text)[0], 0);
            }
        }
    }
}
