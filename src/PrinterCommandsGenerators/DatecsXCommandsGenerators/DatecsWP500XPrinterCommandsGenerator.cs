/*
 * Leaves every DatecsX fiscal command as inherited and only sets narrower widths for this model.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsXCommandsGenerators
{
    class DatecsWP500XPrinterCommandsGenerator : DatecsXFiscalPrinterCommandsGenerator
    {
        public DatecsWP500XPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {

        }

        #region Overrides
        /// <summary>
        /// 42 characters per fiscal line; the non-fiscal override below gives 38.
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
