/*
 * Names status conditions laid out byte by byte in a long, following the SB0 to SB5 grouping
 * marked in the code, with SB0 as the lowest byte. SB0 (bits 0–5), SB1 (bits 8–14) and SB2 (bits
 * 16–22) hold single-bit conditions, so several can be set at once. The fourth byte, SB3, holds
 * one error number instead of bits, and each such member is an ElectronicaErrorEnum number shifted
 * left 24 bits. Bits 32–37, 40 and 43–46 again hold single-bit conditions. Many names and bits
 * match EltradeStateEnum and IncotexState, but some shared bits carry different names, so which
 * enum a status is cast to decides its meaning.
 */
using Common.Helpers;

namespace PrinterService.Enums
{
	[MixedFlagAttribute(syntax: 6, invalidCommandNumber: 3, sb0sb1sb2: 127)]
	public enum ElectronicaStateEnum : long
	{
		//SB0
		[Display("strSyntaxЕrror")]                                SyntaxError = 0x00000001,
		/// <summary>
		/// SB0 uses bits 0x01 to 0x20; bits 6 and 7 have no member.
		/// </summary>
		[Display("strInvalidCommandNumber")]                       InvalidCommandNumber = 0x00000002,
		[Display("strClockIsNotSet")]                              ClockNotSet = 0x00000004,
		[Display("strConnectedClientDisplay")]                     ConnectedClientDisplay = 0x00000008,
		/// <summary>
		/// This is the only member in this enum without a Display attribute.
		/// </summary>
		PrintingMechanismError = 0x00000010,
		/// <summary>
		/// SB0SB1SB2 is bit 5 of SB0, with the same name and value as in EltradeStateEnum and
		/// IncotexState.
		/// </summary>
		[Display("strCommonErrorPreventingCommandFromExecuting")]  SB0SB1SB2 = 0x0000020,
		
		//SB1
		[Display("strOverFlowedSums")]                             OverFlowedSums = 0x00000100,
		[Display("strCommandIsNotSupportedInCurrentFiscalMode")]   CommandIsNotSupportedInCurrentFiscalMode = 0x00000200,
		[Display("strMemoryIsFormated")]                           MemoryIsFormated = 0x00000400,
		/// <summary>
		/// SB1 skips bits 11 and 12 (0x800 and 0x1000), which EltradeStateEnum uses for
		/// LowBatteryLevel and ErrorInRAMMemory.
		/// </summary>
		[Display("strErrorInCutter")]                              ErrorInCutter = 0x00002000,
		/// <summary>
		/// Bit 0x4000 is WrongPassword here but TaxTerminalNotResponding in EltradeStateEnum, and
		/// it is unrelated to ElectronicaErrorEnum.WrongPassword (0x42).
		/// </summary>
		[Display("strWrongPassword")]                              WrongPassword = 0x00004000,
		
		//SB2
		[Display("strNoPaperGetNewPaper")]                         NoPaper = 0x00010000,
		[Display("strNearPaperEnd")]                               NearPaperEnd = 0x00020000,
		[Display("strKLENIsFull")]                                 KLENIsFull = 0x00040000,
		[Display("strFiscalReceiptIsOpened")]                      FiscalReceiptIsOpened = 0x00080000,
		[Display("strKLENIsAlmostFull")]                           KLENIsAlmostFull = 0x00100000,
		[Display("strNonFiscalDocumentIsOpened")]                  NonFiscalDocumentIsOpened = 0x00200000,
		/// <summary>
		/// IsPrintEnabled (bit 22) is the top SB2 bit. No member uses bit 23, and bits 24 to 31
		/// belong to the SB3 code byte.
		/// </summary>
		[Display("strPrintIsEnabled")]                             IsPrintEnabled = 0x00400000,
		
		//SB3
		[Display("strOverflow")]                                   Overflow = 0x01000000,
		/// <summary>
		/// SB3 codes are whole byte numbers, so they overlap: OverflowOperation 0x03000000 contains
		/// Overflow's bit 0x01000000, and HasFlag(Overflow) is true for it too. Masking with
		/// 0xFF000000 and comparing for equality isolates the code even when other bytes carry
		/// bits, e.g. (0x03000000 | NoPaper 0x10000) &amp; 0xFF000000 = 0x03000000.
		/// </summary>
		[Display("strOverflowOperation")]                          OverflowOperation = 0x03000000,
		[Display("strOverflowPayments")]                           OverflowPayments = 0x04000000,
		[Display("strZeroTotal")]                                  ZeroTotal = 0x05000000,
		[Display("strStartedPaymant")]                             StartedPaymant = 0x06000000,
		[Display("strProhibitedOperationInCurrentMode")]           ProhibitedOperationInCurrentMode = 0x07000000,
		[Display("strProhibitedTaxGroup")]                         ProhibitedTaxGroup = 0x08000000,
		[Display("strNoInvoiceRange")]                             NoInvoiceRange = 0x09000000,
		[Display("strWrongDate")]                                  WrongDate = 0x0A000000,
		[Display("strMultiplePointSeparators")]                    MultiplePointSeparators = 0x0B000000,
		[Display("strMultipleSigns")]                              MultipleSigns = 0x0C000000,
		[Display("strWrongSignPosition")]                          WrongSignPosition = 0x0D000000,
		[Display("strWrongSimbol")]                                WrongSimbol = 0x0E000000,
		[Display("strWrongFormatPrecision")]                       WrongFormatPrecision = 0x0F000000,
		/// <summary>
		/// WrongSimbolCount has a single bit set, yet it is a whole code, not a flag.
		/// OpenedReceipt, 0x13000000, contains both this bit and Overflow's 0x01000000.
		/// </summary>
		[Display("strstrWrongSimbolCount")]                        WrongSimbolCount = 0x10000000,
		[Display("strOpenedReceipt")]                              OpenedReceipt = 0x13000000,
		[Display("strWrongKey")]                                   WrongKey = 0x15000000,
		[Display("strOutOfRangeValue")]                            OutOfRangeValue = 0x16000000,
		[Display("strProhibitedOperation")]                        ProhibitedOperation = 0x17000000,
		[Display("strProhibitedVoid")]                             ProhibitedVoid = 0x18000000,
		[Display("strPaymentWithoutItems")]                        PaymentWithoutItems = 0x19000000,
		[Display("strItemOutOfStock")]                             ItemOutOfStock = 0x1A000000,
		[Display("strScaleError")]                                 ScaleError = 0x1B000000,
		[Display("strZeroItem")]                                   ZeroItem = 0x1C000000,
		[Display("strFiscalMemoryIsFullSB3")]                      FiscalMemoryIsFullSB3 = 0x1E000000,
		[Display("strBarcodeCheckSum")]                            BarcodeCheckSum = 0x29000000,
		[Display("strEmptyBarcode")]                               EmptyBarcode = 0x2A000000,
		[Display("strProhibitedWeightBarcode")]                    ProhibitedWeightBarcode = 0x2B000000,
		[Display("strBarcodeNotExist")]                            BarcodeNotExist = 0x2C000000,
		[Display("strBarcodeAlreadyExist")]                        BarcodeAlreadyExist = 0x2D000000,
		[Display("strKLENError")]                                  KLENError = 0x3D000000,
		[Display("strNoFiscalMemory")]                             NoFiscalMemory = 0x46000000,
		[Display("strWrongDataInFiscalMemory")]                    WrongDataInFiscalMemory = 0x47000000,
		[Display("strWriteFiscalMemoryError")]                     WriteFiscalMemoryError = 0x48000000,
		[Display("strNoNapInformation")]                           NoNapInformation = 0x4C000000,
		[Display("strOverflowDailyReport")]                        OverflowDailyReport = 0x51000000,
		[Display("strDailyReportNeeded")]                          DailyReportNeeded = 0x52000000,
		[Display("strOverflowOperatorsReport")]                    OverflowOperatorsReport = 0x53000000,
		[Display("strOverflowItemsReport")]                        OverflowItemsReport = 0x54000000,
		[Display("strOverflowPeriodReport")]                       OverflowPeriodReport = 0x55000000,
		[Display("strPeriodReportNeeded")]                         PeriodReportNeeded = 0x5A000000,
		[Display("strDailyReportResetNeeded")]                     DailyReportResetNeeded = 0x5B000000,
		[Display("strOperatorsReportResetNeeded")]                 OperatorsReportResetNeeded = 0x5C000000,
		[Display("strItemsReportResetNeeded")]                     ItemsReportResetNeeded = 0x5D000000,
		[Display("strProhibitedChange")]                           ProhibitedChange = 0x61000000,
		[Display("strNapServerSandDataError")]                     NapServerSandDataError = 0x62000000,
		[Display("strModemError")]                                 ModemError = 0x66000000,
		[Display("strSimError")]                                   SimError = 0x6B000000,
		[Display("strWrongPass")]                                  WrongPass = 0x6C000000,
		[Display("strNewSim")]                                     NewSim = 0x6E000000,
		[Display("strNapServerCommunicationError")]                NapServerCommunicationError = 0x6F000000,
		[Display("strNapServerNoResponse")]                        NapServerNoResponse = 0x71000000,
		[Display("strModemRegistrationError")]                     ModemRegistrationError = 0x75000000,
		[Display("strForbiddenOperation")]                         ForbiddenOperation = 0x76000000,
		[Display("strEmptyField")]                                 EmptyField = 0x78000000,
		[Display("strBrokenKLEN")]                                 BrokenKLEN = 0x7B000000,
		[Display("strKLENChengedError)")]                          KLENChengedError = 0x7C000000,
		/// <summary>
		/// This value is code 0x7D in SB3, like the other SB3 codes.
		/// </summary>
		[Display("strNoKLEN")]                                     NoKLEN = 0x7D000000,
		/// <summary>
		/// 0x7E000000 is the highest SB3 code, so bit 31 is never set by any member.
		/// </summary>
		[Display("strKLENIsFullORKLENIsAlmostFull")]               KLENIsFullORKLENIsAlmostFull = 0x7E000000,
		
		
		/// <summary>
		/// From here the values pass 32 bits, since 0x100000000 is 2 to the 32nd, which an int base
		/// type could not hold. These members fill the fifth byte.
		/// </summary>
		[Display("strErrorWrittingInFiscalMemory")]                ErrorWrittingInFiscalMemory = 0x100000000,
		/// <summary>
		/// Bit 33 is TaxTerminalError here but EIKIsSet in EltradeStateEnum.
		/// </summary>
		[Display("strTaxTerminalError")]                           TaxTerminalError = 0x200000000,
		[Display("strWrongFiscalMemoryRecord")]                    WrongFiscalMemoryRecord = 0x400000000,
		[Display("strFiscalMemoryIsAlmostFull")]                   FiscalMemoryIsAlmostFull = 0x800000000,
		[Display("strFiscalMemoryIsFull")]                         FiscalMemoryIsFull = 0x1000000000,
		/// <summary>
		/// SB4SB5 is bit 37, with the same name and value as in EltradeStateEnum and IncotexState.
		/// </summary>
		[Display("strSB4SB5")]                                     SB4SB5 = 0x2000000000,
		/// <summary>
		/// FiscalMemoryOverflow is bit 40, the lowest bit of the sixth byte, the same byte as the
		/// members that follow. In EltradeStateEnum the same value is FiscalMemoryIsReadOnly.
		/// </summary>
		[Display("strFiscalMemoryOverflow")]                       FiscalMemoryOverflow = 0x10000000000,
		//SB5
		[Display("strFiscalMode")]                                 FiscalMode = 0x80000000000,
		[Display("strTaxRatesAreSet")]                             TaxRatesAreSet = 0x100000000000,
		[Display("strDeviseSerialNumberAndFiscalMemoryNumberAreSet")] DeviseSerialNumberAndFiscalMemoryNumberAreSet = 0x200000000000,
		/// <summary>
		/// This is the highest member, at bit 46. Bits 38, 39, 41 and 42 have no member in this
		/// enum.
		/// </summary>
		[Display("strFiscalMemoryIsReady")]                        FiscalMemoryIsReady = 0x400000000000
	}
}
