/*
 * Device error codes written as six-digit decimal numbers, not bits, and listed out of numeric
 * order, so a reported number is matched by equality. Combining them with | is meaningless: 101006
 * is 0x18A8E, whose bits overlap those of 101010 (0x18A92).
 */
using Common.Helpers;

namespace PrinterService.Enums
{
    [MixedFlag(6)]
    public enum DatecsXErrorEnum : long
    {
        [Display("strCommandCanNotBeExecuted")]
        CommandCanNotBeExecuted = 101006,

        [Display("strInvalidDateFormat")]
        InvalidFormat = 101010,

        [Display("strInvalidDate")]
        InvalidData = 101011,

        [Display("strOperationsRejected")]
        OperationsRejected = 101003,

        [Display("strForbiddenWriteInFiscalMemory")]
        ForbiddenWriteInFiscalMemory = 100102,

        [Display("strCoverIsOpen")]
        OpenCover = 100404,

        [Display("strMemoryError")]
        MemoryError = 100509,

        [Display("strBadInput")]
        BadInput = 101004,

        /// <summary>
        /// Shares the key strPasswordIsWrong with DaisyErrorEnum.WrongPassword.
        /// </summary>
        [Display("strPasswordIsWrong")]
        WrongPassword = 102002,

        [Display("strHeadOverheating")]
        HeadOverheating = 100402,

        [Display("strFiscalMemoryError")]
        FiscalMemoryError = 100505,

        [Display("strPrinterIsNotConnected")]
        PrinterIsNotConnected = 102006,

        [Display("strZReportNeededToBeDone")]
        ZReportNeeded = 104000,

        [Display("strOperationForbidden")]
        OperationForbidden = 104003,

        /// <summary>
        /// 111002 and 111017 are the only codes starting with 111.
        /// </summary>
        [Display("strSyntaxЕrror")]
        SyntaxError = 111002,

        [Display("strNotEnoughCash")]
        NotEnoughCash = 111017
    }
}
