/*
 * The device's non-fiscal status byte as single-bit flags from 0x01 to 0x80, so several can be set
 * at once; bit 0x40 has no member.
 */
using Common.Helpers;

namespace PrinterService.Enums
{
    [MixedFlag(1)]
    public enum DatecsNonFiscalStateEnum : long
    {
        [Display("strCommonErrorPreventingCommandFromExecuting")]
        Error = 0x01,

        [Display("strPacketNotAccepted")]
        PacketNotAccepted = 0x02,

        [Display("strInvalidCommand")]
        WrongChannelOrCommand = 0x04,

        [Display("strLowBatteryLevel")]
        LowBattery = 0x08,

        [Display("strPrinterIsOverheated")]
        PrintingHeadTooHot = 0x10,

        [Display("strNoPaperLeft")]
        OutOfPaper = 0x20,

        [Display("strPrinterBusy")]
        PrinterBusy = 0x80
    }
}
