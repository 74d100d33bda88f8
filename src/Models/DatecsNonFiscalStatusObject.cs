/*
 * Status type for a Datecs printer used in non-fiscal mode, built through the base class from a
 * response or a packed ulong and keyed by DatecsNonFiscalStateEnum. It reports no open document
 * and no syntax error whatever the states are. It returns the same seven stop entries for every
 * command and no user-interaction or warning entries.
 */
using System.Collections.Generic;
using PrinterService.Enums;

namespace PrinterService.Models
{
    public class DatecsNonFiscalStatusObject : BaseStatusObject<DatecsNonFiscalStateEnum, DatecsErrorEnum>
    {
        public DatecsNonFiscalStatusObject(byte[] response)
            : base(response)
        { }

        public DatecsNonFiscalStatusObject(ulong state)
            : base(state)
        { }

        public override bool HasOpennedDocument => false;

        public override bool HasSyntaxError => false;

        protected override Dictionary<DatecsNonFiscalStateEnum, bool> GetStopStateByCommand(PrinterCommandsEnum command)
        {
            // The command argument is ignored. Each call builds a new dictionary with all seven
            // states paired with true.
            return new Dictionary<DatecsNonFiscalStateEnum, bool>
            {
                [DatecsNonFiscalStateEnum.Error] = true,
                [DatecsNonFiscalStateEnum.WrongChannelOrCommand] = true,
                [DatecsNonFiscalStateEnum.LowBattery] = true,
                [DatecsNonFiscalStateEnum.OutOfPaper] = true,
                [DatecsNonFiscalStateEnum.PacketNotAccepted] = true,
                [DatecsNonFiscalStateEnum.PrinterBusy] = true,
                [DatecsNonFiscalStateEnum.PrintingHeadTooHot] = true
            };
        }

        protected override Dictionary<DatecsNonFiscalStateEnum, bool> GetUserInteractionState(PrinterCommandsEnum command)
        {
            return new Dictionary<DatecsNonFiscalStateEnum, bool>();
        }

        protected override Dictionary<DatecsNonFiscalStateEnum, bool> GetWarnningState(PrinterCommandsEnum command)
        {
            return new Dictionary<DatecsNonFiscalStateEnum, bool>();
        }
    }
}
