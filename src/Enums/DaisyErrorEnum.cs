/*
 * Result codes reported by the device, one byte each from 0x1 to 0x7E, every member tagged with a
 * str-prefixed Display key. The values are codes, not bits, so a reported value must be compared
 * for equality. ZeroTotal is 0x5, which is 0x1 | 0x4, so a bitwise test would also report Overflow
 * and OverflowPayments. DaisyStateEnum repeats these codes shifted left by 24 bits, so 0x5 there
 * becomes 0x05000000.
 */
using Common.Helpers;

namespace PrinterService.Enums
{
    /// <summary>
    /// Backed by long although every code fits in one byte, matching the long backing of
    /// DaisyStateEnum. The enum has no Flags attribute, so ToString shows an unnamed value as a
    /// plain number.
    /// </summary>
    [MixedFlag(1)]
    public enum DaisyErrorEnum : long
    {
        [Display("strOverflow")]
        Overflow = 0x1,

        /// <summary>
        /// 0x3 shares bit 0x1 with Overflow, another reason to match whole codes.
        /// </summary>
        [Display("strOverflowOperation")]
        OverflowOperation = 0x3,

        [Display("strOverflowPayments")]
        OverflowPayments = 0x4,

        [Display("strZeroTotal")]
        ZeroTotal = 0x5,

        [Display("strStartedPaymant")]
        StartedPaymant = 0x6,

        [Display("strProhibitedOperationInCurrentMode")]
        ProhibitedOperationInCurrentMode = 0x7,

        [Display("strProhibitedTaxGroup")]
        ProhibitedTaxGroup = 0x8,

        [Display("strNoInvoiceRange")]
        NoInvoiceRange = 0x9,

        [Display("strWrongDate")]
        WrongDate = 0xA,

        [Display("strMultiplePointSeparators")]
        MultiplePointSeparators = 0xB,

        [Display("strMultipleSigns")]
        MultipleSigns = 0xC,

        [Display("strWrongSignPosition")]
        WrongSignPosition = 0xD,

        [Display("strWrongSimbol")]
        WrongSimbol = 0xE,

        [Display("strWrongFormatPrecision")]
        WrongFormatPrecision = 0xF,

        [Display("strWrongSimbolCount")]
        WrongSimbolCount = 0x10,

        /// <summary>
        /// Codes 0x11 and 0x12 have no member; casting them gives an unnamed value rather than an
        /// error.
        /// </summary>
        [Display("strOpenedReceipt")]
        OpenedReceipt = 0x13,

        [Display("strWrongKey")]
        WrongKey = 0x15,

        [Display("strOutOfRangeValue")]
        OutOfRangeValue = 0x16,

        [Display("strProhibitedOperation")]
        ProhibitedOperation = 0x17,

        [Display("strProhibitedVoid")]
        ProhibitedVoid = 0x18,

        [Display("strPaymentWithoutItems")]
        PaymentWithoutItems = 0x19,

        [Display("strItemOutOfStock")]
        ItemOutOfStock = 0x1A,

        [Display("strScaleError")]
        ScaleError = 0x1B,

        [Display("strZeroItem")]
        ZeroItem = 0x1C,

        [Display("strFiscalMemoryIsFullSB3")]
        FiscalMemoryIsFullSB3 = 0x1E,

        [Display("strBarcodeCheckSum")]
        BarcodeCheckSum = 0x29,

        [Display("strEmptyBarcode")]
        EmptyBarcode = 0x2A,

        [Display("strProhibitedWeightBarcode")]
        ProhibitedWeightBarcode = 0x2B,

        [Display("strBarcodeNotExist")]
        BarcodeNotExist = 0x2C,

        [Display("strBarcodeAlreadyExist")]
        BarcodeAlreadyExist = 0x2D,

        [Display("strKLENError")]
        KLENError = 0x3D,

        /// <summary>
        /// Uses the key strPasswordIsWrong, which DatecsXErrorEnum.WrongPassword also uses, and is
        /// a separate code from WrongPass at 0x6C with its own key.
        /// </summary>
        [Display("strPasswordIsWrong")]
        WrongPassword = 0x42,

        [Display("strNoFiscalMemory")]
        NoFiscalMemory = 0x46,

        [Display("strWrongDataInFiscalMemory")]
        WrongDataInFiscalMemory = 0x47,

        [Display("strWriteFiscalMemoryError")]
        WriteFiscalMemoryError = 0x48,

        [Display("strNoNapInformation")]
        NoNapInformation = 0x4C,

        [Display("strOverflowDailyReport")]
        OverflowDailyReport = 0x51,

        [Display("strDailyReportNeeded")]
        DailyReportNeeded = 0x52,

        [Display("strOverflowOperatorsReport")]
        OverflowOperatorsReport = 0x53,

        [Display("strOverflowItemsReport")]
        OverflowItemsReport = 0x54,

        [Display("strOverflowPeriodReport")]
        OverflowPeriodReport = 0x55,

        /// <summary>
        /// The codes jump from 0x55 to 0x5A; 0x56 to 0x59 have no member.
        /// </summary>
        [Display("strPeriodReportNeeded")]
        PeriodReportNeeded = 0x5A,

        [Display("strDailyReportResetNeeded")]
        DailyReportResetNeeded = 0x5B,

        [Display("strOperatorsReportResetNeeded")]
        OperatorsReportResetNeeded = 0x5C,

        [Display("strItemsReportResetNeeded")]
        ItemsReportResetNeeded = 0x5D,

        [Display("strProhibitedChange")]
        ProhibitedChange = 0x61,

        [Display("strNapServerSandDataError")]
        NapServerSandDataError = 0x62,

        [Display("strModemError")]
        ModemError = 0x66,

        [Display("strSimError")]
        SimError = 0x6B,

        [Display("strWrongPass")]
        WrongPass = 0x6C,

        [Display("strNewSim")]
        NewSim = 0x6E,

        [Display("strNapServerCommunicationError")]
        NapServerCommunicationError = 0x6F,

        [Display("strNapServerNoResponse")]
        NapServerNoResponse = 0x71,

        [Display("strModemRegistrationError")]
        ModemRegistrationError = 0x75,

        [Display("strForbiddenOperation")]
        ForbiddenOperation = 0x76,

        [Display("strEmptyField")]
        EmptyField = 0x78,

        [Display("strBrokenKLEN")]
        BrokenKLEN = 0x7B,

        [Display("strKLENChengedError")]
        KLENChengedError = 0x7C,

        [Display("strNoKLEN")]
        NoKLEN = 0x7D,

        /// <summary>
        /// 0x7E is the largest code, so every value fits in seven bits, at most 127.
        /// </summary>
        [Display("strKLENIsFullORKLENIsAlmostFull")]
        KLENIsFullORKLENIsAlmostFull = 0x7E
    }
}
