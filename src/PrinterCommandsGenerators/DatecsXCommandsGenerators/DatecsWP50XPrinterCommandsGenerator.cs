/*
 * Uses the DatecsX fiscal generator as is, overriding only the non-fiscal width.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsXCommandsGenerators
{
    class DatecsWP50XPrinterCommandsGenerator : DatecsXFiscalPrinterCommandsGenerator
    {
        public DatecsWP50XPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        #region Overrides
        /// <summary>
        /// Set to 38. LineLength is not overridden, so the base class value applies.
        /// </summary>
        public override int NonFiscalLineLenght
        {
            get
            {
                return 38;
            }
        }
        #endregion
    }
}
