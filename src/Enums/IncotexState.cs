/*
 * Names single-bit status conditions in a long, grouped by byte like the other two state enums.
 * Bits are used in the first three bytes and at bits 32, 34–37, 41 and 43–45, with none in the
 * fourth byte. All members are distinct bits, so they can be combined with OR and tested with
 * masks without overlap.
 */
using Common.Helpers;

namespace PrinterService.Enums
{
	[MixedFlagAttribute(syntax: 6)]
	public enum IncotexState : long
	{
		[Display("strDataSyntaxError")]                                   SyntaxError = 0x00000001,
		[Display("strInvalidCommandNumber")]                              InvalidCommandNumber = 0x00000002,
		[Display("strClockNotSet")]                                       ClockNotSet = 0x00000004,
		[Display("strCommonErrorPreventingCommandFromExecuting")]         SB0SB1SB2 = 0x00000020,
		[Display("strCommandNotSupportedInCurrentFiscalMode")]            CommandIsNotSupportedInCurrentFiscalMode = 0x00000200,
		[Display("strRAMMemoryIsReset")]                                  RAMMemoryIsReset = 0x00000400,
		/// <summary>
		/// Bit 11 (0x800) is RangeForInvoiceIsNotSet here but LowBatteryLevel in EltradeStateEnum.
		/// </summary>
		[Display("strRangeForInvoiceIsNotSet")]                           RangeForInvoiceIsNotSet = 0x00000800,
		[Display("strThreeTimesSetWrongPasswprd")]                        ThreeTimesSetWrongPasswprd = 0x00002000,
		[Display("strNoPaperGetNewPaper")]                                NoPaper = 0x00010000,
		[Display("strFiscalReceiptIsOpened")]                             FiscalReceiptIsOpened = 0x00080000,
		[Display("strNonFiscalDocumentIsOpened")]                         NonFiscalDocumentIsOpened = 0x00200000,
		[Display("strErrorWrittingInFiscalMemory")]                       ErrorWrittingInFiscalMemory = 0x100000000,
		[Display("strWrongFiscalMemoryRecord")]                           WrongRecordInFiscalMemory = 0x400000000,
		[Display("strFiscalMemoryIsAlmostFull")]                          FiscalMemoryIsAlmostFull = 0x800000000,
		[Display("strFiscalMemoryIsFull")]                                FiscalMemoryIsFull = 0x1000000000,
		[Display("strSB4SB5")]                                            SB4SB5 = 0x2000000000,
		[Display("strFiscalMemoryReadOnly")]                              FiscalMemoryIsReadOnly = 0x20000000000,
		[Display("strFiscalMode")]                                        FiscalMode = 0x80000000000,
		[Display("strTaxRatesAreSet")]                                    TaxRatesAreSet = 0x100000000000,
		/// <summary>
		/// Bit 45 is the highest member. ElectronicaStateEnum puts
		/// DeviseSerialNumberAndFiscalMemoryNumberAreSet on the same bit, while EltradeStateEnum
		/// uses it for ErroInReadingFromFiscalMemory.
		/// </summary>
		[Display("strTheIndividualNumberofFiscalMemoryAndFiscalDeviceAreSet")] TheIndividualNumberofFiscalMemoryAndFiscalDeviceAreSet = 0x200000000000
	}
}
