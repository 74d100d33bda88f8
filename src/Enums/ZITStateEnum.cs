/*
 * Packs a fiscal printer's status into one long with three layers. Single-bit conditions sit in
 * bits 0 to 22. An error code sits in bits 24 to 30, and each of its members equals the code times
 * 16777216 (1 << 24). Further single-bit conditions run from bit 32 to bit 46. Bit members can be
 * combined with OR, but the code field holds a single number, so its members must be compared by
 * value after masking rather than tested bit by bit. Most members carry a Display string key.
 */
using Common.Helpers;

namespace PrinterService.Enums
{
    [MixedFlag(6, 3, 127)]
    public enum ZITStateEnum : long
    {
        /// <summary>
        /// SyntaxError through SB0SB1SB2 use bits 0 to 5 (values 1 to 32). No member uses bits 6
        /// and 7, and OverflowedSums picks up at bit 8 (256).
        /// </summary>
        [Display("strSyntaxЕrror")]
        SyntaxError = 1,
        [Display("strCommandNotValid")]
        InvalidCommandNumber = 2,
        [Display("strClockIsNotSet")]
        ClockNotSet = 4,
        [Display("strConnectedClientDisplay")]
        ConnectedClientDisplay = 8,
        /// <summary>
        /// PrintingMechanismError is the only member without a Display attribute, so code that
        /// reads display keys gets no key for it.
        /// </summary>
        PrintingMechanismError = 16,
        [Display("strCommonErrorPreventingCommandFromExecuting")]
        SB0SB1SB2 = 32,
        [Display("strOverFlowedSums")]
        OverFlowedSums =256,
        [Display("strCommandIsNotSupportedInCurrentFiscalMode")]
        CommandIsNotSupportedInCurrentFiscalMode = 512,
        [Display("strMemoryIsFormated")]
        MemoryIsFormated = 1024,
        [Display("strErrorInCutter")]
        ErrorInCutter = 8192,
        [Display("strWrongPassword")]
        WrongPassword = 16384,
        [Display("strNoPaperGetNewPaper")]
        NoPaper = 65536,
        [Display("strNearPaperEnd")]
        NearPaperEnd = 131072,
        [Display("strKLENIsFull")]
        KLENIsFull = 262144,

        [Display("strFiscalReceiptIsOpened")]
        FiscalReceiptIsOpened = 524288,
        [Display("strKLENIsAlmostFull")]
        KLENIsAlmostFull = 1048576,
        [Display("strNonFiscalDocumentIsOpened")]
        NonFiscalDocumentIsOpened = 2097152,
        /// <summary>
        /// IsPrintEnabled is bit 22, the last low flag. Bit 23 stays unused, so these flags never
        /// touch the code field that starts at bit 24.
        /// </summary>
        [Display("strPrintIsEnabled")]
        IsPrintEnabled = 4194304,
        /// <summary>
        /// From here to KLENIsFullORKLENIsAlmostFull the values are codes, not bits: Overflow is 1
        /// &lt;&lt; 24 (code 1), OverflowOperation 50331648 is 3 &lt;&lt; 24 and OverflowPayments
        /// is 4 &lt;&lt; 24. Code 3 shares code 1's bit, so a test such as (state &amp; Overflow)
        /// != 0 is also true for OverflowOperation. Mask with 127 &lt;&lt; 24 and compare for
        /// equality instead.
        /// </summary>
        [Display("strOverflow")]
		Overflow = 16777216,
        [Display("strOverflowOperation")]
        OverflowOperation = 50331648,
        [Display("strOverflowPayments")]
        OverflowPayments = 67108864,
        [Display("strZeroTotal")]
        ZeroTotal = 83886080,
        [Display("strStartedPaymant")]
        StartedPaymant = 100663296,
        [Display("strProhibitedOperationInCurrentMode")]
        ProhibitedOperationInCurrentMode = 117440512,
        [Display("strProhibitedTaxGroup")]
        ProhibitedTaxGroup = 134217728,
        [Display("strNoInvoiceRange")]
        NoInvoiceRange = 150994944,
        [Display("strWrongDate")]
        WrongDate = 167772160,
        [Display("strMultiplePointSeparators")]
        MultiplePointSeparators = 184549376,
        [Display("strMultipleSigns")]
        MultipleSigns = 201326592,
        [Display("strWrongSignPosition")]
        WrongSignPosition = 218103808,
        [Display("strWrongSimbol")]
        WrongSimbol = 234881024,
        [Display("strWrongFormatPrecision")]
        WrongFormatPrecision = 251658240,
        [Display("strWrongSimbolCount")]
        WrongSimbolCount = 268435456,
        [Display("strOpenedReceipt")]
        OpenedReceipt = 318767104,
        [Display("strWrongKey")]
        WrongKey = 352321536,
        [Display("strOutOfRangeValue")]
        OutOfRangeValue = 369098752,
        [Display("strProhibitedOperation")]
        ProhibitedOperation = 385875968,
        [Display("strProhibitedVoid")]
        ProhibitedVoid = 402653184,
        [Display("strPaymentWithoutItems")]
        PaymentWithoutItems = 419430400,
        [Display("strItemOutOfStock")]
        ItemOutOfStock = 436207616,
        [Display("strScaleError")]
        ScaleError = 452984832,
        [Display("strZeroItem")]
        ZeroItem = 469762048,
        [Display("strFiscalMemoryIsFullSB3")]
        FiscalMemoryIsFullSB3 = 503316480,
        [Display("strBarcodeCheckSum")]
        BarcodeCheckSum = 687865856,
        [Display("strEmptyBarcode")]
        EmptyBarcode = 704643072,
        [Display("strProhibitedWeightBarcode")]
        ProhibitedWeightBarcode = 721420288,
        [Display("strBarcodeNotExist")]
        BarcodeNotExist = 738197504,
        [Display("strBarcodeAlreadyExist")]
        BarcodeAlreadyExist = 754974720,
        /// <summary>
        /// 1023410176 is 61 × 16777216, so this is code 61. No member holds codes 62 to 69, so
        /// those field values match no name before NoFiscalMemory at code 70.
        /// </summary>
        [Display("strKLENError")]
        KLENError  = 1023410176,
        [Display("strNoFiscalMemory")]
        NoFiscalMemory = 1174405120,

        [Display("strWrongDataInFiscalMemory")]
        WrongDataInFiscalMemory = 1191182336,
        
        [Display("strWriteFiscalMemoryError")]
        WriteFiscalMemoryError = 1207959552,
       
        [Display("strNoNapInformation")]
        NoNapInformation = 1275068416,
        [Display("strOverflowDailyReport")]
        OverflowDailyReport = 1358954496,
        [Display("strDailyReportNeeded")]
        DailyReportNeeded = 1375731712,
        [Display("strOverflowOperatorsReport")]
        OverflowOperatorsReport = 1392508928,
        [Display("strOverflowItemsReport")]
        OverflowItemsReport = 1409286144,
        [Display("strOverflowPeriodReport")]
        OverflowPeriodReport = 1426063360,
        [Display("strPeriodReportNeeded")]
        PeriodReportNeeded = 1509949440,
        [Display("strDailyReportResetNeeded")]
        DailyReportResetNeeded = 1526726656,
        [Display("strOperatorsReportResetNeeded")]
        OperatorsReportResetNeeded = 1543503872,
        [Display("strItemsReportResetNeeded")]
        ItemsReportResetNeeded = 1560281088,
        [Display("strProhibitedChange")]
        ProhibitedChange = 1627389952,
        [Display("strNapServerSandDataError")]
        NapServerSandDataError = 1644167168,
        [Display("strModemError")]
        ModemError = 1711276032,
        [Display("strSimError")]
        SimError = 1795162112,
        [Display("strWrongPass")]
        WrongPass = 1811939328,
        [Display("strNewSim")]
        NewSim = 1845493760,
        [Display("strNapServerCommunicationError")]
        NapServerCommunicationError = 1862270976,
        [Display("strNapServerNoResponse")]
        NapServerNoResponse = 1895825408,
        [Display("strModemRegistrationError")]
        ModemRegistrationError = 1962934272,
        [Display("strForbiddenOperation")]
        ForbiddenOperation = 1979711488,
        [Display("strEmptyField")]
        EmptyField = 2013265920,
        [Display("strBrokenKLEN")]
        BrokenKLEN = 2063597568,
        [Display("strKLENChengedError)")]
        KLENChengedError = 2080374784,
        /// <summary>
        /// NoKLEN is code 125 shifted by 24 bits, in line with the neighbouring values.
        /// </summary>
        [Display("strNoKLEN")]
        NoKLEN = 2097152000,
        /// <summary>
        /// 2113929216 is code 126, the highest. Any code up to 127 stays below bit 31, so the field
        /// never reaches the bit flags that start at 1L &lt;&lt; 32.
        /// </summary>
        [Display("strKLENIsFullORKLENIsAlmostFull")]
        KLENIsFullORKLENIsAlmostFull = 2113929216,
        /// <summary>
        /// The 1L makes the shift 64-bit. With an int, 1 &lt;&lt; 32 masks the shift count to 0 and
        /// yields 1, the same value as SyntaxError.
        /// </summary>
        [Display("strErrorWrittingInFiscalMemory")]
        ErrorWrittingInFiscalMemory = 1L << 32,
        [Display("strTaxTerminalError")]
        TaxTerminalError = 1L << 33,
        [Display("strWrongFiscalMemoryRecord")]
        WrongFiscalMemoryRecord = 1L << 34,
        [Display("strFiscalMemoryIsAlmostFull")]
        FiscalMemoryIsAlmostFull = 1L << 35,
        [Display("strFiscalMemoryIsFull")]
        FiscalMemoryIsFull = 1L << 36,
        [Display("strSB4SB5")]
        SB4SB5 = 1L << 37,
        [Display("strFiscalMemoryOverflow")]
        FiscalMemoryOverflow = 1L << 40,
        [Display("strFiscalMode")]
        FiscalMode = 1L << 43,
        [Display("strTaxRatesAreSet")]
        TaxRatesAreSet = 1L << 44,
        [Display("strDeviseSerialNumberAndFiscalMemoryNumberAreSet")]
        DeviseSerialNumberAndFiscalMemoryNumberAreSet = 1L << 45,
        [Display("strFiscalMemoryIsReady")]
        FiscalMemoryIsReady = 1L << 46
    }
}
