/*
 * Incotex 133 KLQ command generator that inherits all commands and replaces only the refund-reason
 * table with its own three-entry map.
 */
using System.Collections.Generic;
using Common.Enums;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.BaseCommandsGenerators;

namespace PrinterService.PrinterCommandsGenerators.IncotexCommandsGenerators
{
    class Incotex133KLQPrinterCommandsGeneretor : IncotexFiscalPrinterCommandsGenerator
    {
        public Incotex133KLQPrinterCommandsGeneretor(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        /// <summary>
        /// A new dictionary is built on every read. Any RefundReasonEnum value other than these
        /// three keys is absent, so a ContainsKey check on it fails.
        /// </summary>
        public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons => new Dictionary<RefundReasonEnum, byte>()
        {
            { RefundReasonEnum.Return, 0x53 },
            { RefundReasonEnum.OperatorMistake, 0x52 },
            { RefundReasonEnum.ReduceTaxBase, 0x56}
        };
    }
}
