/*
 * Uses every command of the DatecsX fiscal base generator unchanged; the overrides only set its
 * widths.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsXCommandsGenerators
{
    class DatecsDP25XPrinterCommandsGenerator : DatecsXFiscalPrinterCommandsGenerator
    {
        public DatecsDP25XPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        #region Overrides
        /// <summary>
        /// Set to 42, with the non-fiscal width below at 38, the same pair as the DP05L and FMP55X
        /// generators.
        /// </summary>
        public override int LineLength
        {
            get
            {
                return 42;
            }
        }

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
