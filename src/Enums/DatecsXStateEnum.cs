/*
 * Device status as single-bit flags in an unsigned 64-bit value, spread over bytes 0, 1, 2, 4 and
 * 5 with byte 3 unused, so each member can be tested with a mask. The layout follows
 * DatecsStateEnum but not bit for bit, so a raw value must be cast to the enum that matches the
 * device that sent it.
 */
using Common.Helpers;

namespace PrinterService.Enums
{
    [MixedFlag(8)]
    public enum DatecsXStateEnum : ulong
    {
        [Display("strDataSyntaxError")]
        SyntaxError = 0x1,

        [Display("strInvalidCommandNumber")]
        InvalidCommandNumber = 0x2,

        [Display("strClockNotSet")]
        ClockNotSet = 0x4,

        /// <summary>
        /// ConnectedClientDisplay is 0x10 here but 0x8 in DatecsStateEnum and DaisyStateEnum; bit
        /// 0x8 has no member in this enum.
        /// </summary>
        [Display("strConnectedClientDisplay")]
        ConnectedClientDisplay = 0x10,

        [Display("strCommonErrorPreventingCommandFromExecuting")]
        SB0SB1SB2 = 0x020,

        [Display("strCoverIsOpen")]
        CoverIsOpen = 0x040,

        [Display("strOverFlowedSumsDuringCommandExecuting")]
        OverFlowedSums = 0x100,

        [Display("strCommandIsNotPermitted")]
        CommandIsNotPermitted = 0x200,

        /// <summary>
        /// Byte 2 flags, including NearPaperEnd at 0x00020000, which DatecsStateEnum lacks.
        /// </summary>
        [Display("strNoPaperLeft")]
        NoPaper = 0x00010000,

        [Display("strNearPaperEnd")]
        NearPaperEnd = 0x00020000,

        [Display("strEJIsFull")]
        EJIsFull = 0x00040000,

        [Display("strFiscalReceiptIsOpened")]
        FiscalReceiptIsOpened = 0x00080000,

        [Display("strEJIsАlmostFull")]
        EJIsАlmostFull = 0x00100000,

        [Display("strNonFiscalDocumentIsOpened")]
        NonFiscalReceiptIsOpened = 0x00200000,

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
        /// 0x4000000000 is bit 38, a flag with no counterpart in DatecsStateEnum.
        /// </summary>
        [Display("strFiscalMemoryIsNotFoundOrDamaged")]
        FiscalMemoryIsNotFoundOrDamaged = 0x4000000000,

        [Display("strFiscalMemoryIsFormated")]
        FiscalMemoryIsFormated = 0x20000000000,

        [Display("strFiscalMode")]
        FiscalMode = 0x80000000000,

        [Display("strTaxRatesAreSet")]
        TaxRatesAreSet = 0x100000000000
    }
}
