/*
 * Adds nothing to the Datecs fiscal base generator: the constructor only passes the shared
 * property object up, so every command and width comes from the base.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    class DatecsFP700MLWPrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        #region Constructors
        public DatecsFP700MLWPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
        #endregion
    }
}
