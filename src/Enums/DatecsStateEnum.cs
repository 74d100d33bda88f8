/*
 * Device status as single-bit flags in a long, spread over bytes 0, 1, 2, 4 and 5. Unlike
 * DaisyStateEnum, byte 3 (0x01000000 to 0x80000000) has no members, so every member here can be
 * tested with a plain mask.
 */
using Common.Helpers;

namespace PrinterService.Enums
{
    [MixedFlag(6)]
    public enum DatecsStateEnum : long
    {
        [Display("strDataSyntaxError")]
        SyntaxError = 0x1,

        [Display("strInvalidCommandNumber")]
        InvalidCommandNumber = 0x2,

        [Display("strClockNotSet")]
        ClockNotSet = 0x4,

        [Display("strConnectedClientDisplay")]
        ConnectedClientDisplay = 0x8,

        /// <summary>
        /// Byte 0 uses bits 0x1 to 0x8 and 0x20; 0x10, 0x40 and 0x80 have no member.
        /// </summary>
        [Display("strCommonErrorPreventingCommandFromExecuting")]
        SB0SB1SB2 = 0x020,

        [Display("strOverFlowedSumsDuringCommandExecuting")]
        OverFlowedSums = 0x100,

        [Display("strCommandIsNotSupportedInCurrentFiscalMode")]
        CommandIsNotSupportedInCurrentFiscalMode = 0x200,

        [Display("strUnsentDocumentsOverAlertTime")]
        UnsentDocumentsOverAlertTime = 0x2000,

        [Display("strTaxTerminalNotResponding")]
        TaxTerminalNotResponding = 0x4000,

        /// <summary>
        /// Byte 2 flags; 0x00020000 and 0x00400000, used in DaisyStateEnum, have no member here.
        /// </summary>
        [Display("strNoPaperLeft")]
        NoPaper = 0x00010000,

        [Display("strKLENIsFull")]
        KLENIsFull = 0x00040000,

        [Display("strFiscalReceiptIsOpened")]
        FiscalReceiptIsOpened = 0x00080000,

        [Display("strKLENIsAlmostFull")]
        KLENIsAlmostFull = 0x00100000,

        [Display("strNonFiscalDocumentIsOpened")]
        NonFiscalDocumentIsOpened = 0x00200000,

        /// <summary>
        /// Flags above bit 31 start at 0x100000000, bit 32, and need the long backing.
        /// </summary>
        [Display("strErrorWrittingInFiscalMemory")]
        ErrorWrittingInFiscalMemory = 0x100000000,

        [Display("strEIKIsSet")]
        EIKIsSet = 0x200000000,

        [Display("strFiscalNumberIsSet")]
        FiscalNumberIsSet = 0x400000000,

        [Display("strFiscalMemoryIsAlmostFull")]
        FiscalMemoryIsAlmostFull = 0x800000000,

        [Display("strFiscalMemoryIsFull")]
        FiscalMemoryIsFull = 0x1000000000,

        [Display("strSB4SB5")]
        SB4SB5 = 0x2000000000,

        /// <summary>
        /// 0x20000000000 is bit 41, and 0x100000000000, the highest flag, is bit 44.
        /// </summary>
        [Display("strFiscalMemoryIsFormated")]
        FiscalMemoryIsFormated = 0x20000000000,

        [Display("strFiscalMode")]
        FiscalMode = 0x80000000000,

        [Display("strTaxRatesAreSet")]
        TaxRatesAreSet = 0x100000000000
    }
}
