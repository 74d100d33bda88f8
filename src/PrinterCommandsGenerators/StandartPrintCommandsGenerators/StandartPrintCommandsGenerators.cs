/*
 * Sets a 38-character width over the base non-fiscal generator and makes CutPaper and MovePaper
 * throw NotSupportedException; every other command is inherited.
 */
using System;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.StandartPrintCommandsGenerators
{
    class StandartPrintCommandsGenerators : BaseNonFiscalCommandsGenerator
    {

        public StandartPrintCommandsGenerators(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        #region Overrides
        public override int LineLength
        {
            get
            {
                return 38;
            }
        }

        /// <summary>
        /// Any caller that cuts or feeds paper must catch this exception or skip the call for this
        /// generator.
        /// </summary>
        public override byte[][] CutPaper()
        {
            throw new NotSupportedException();
        }

        public override byte[][] MovePaper()
        {
            throw new NotSupportedException();
        }
        #endregion

    }
}
