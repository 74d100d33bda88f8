/*
 * Names single-bit status conditions in a long, byte by byte: bits 0–5, 8–14, 16–21, 32–37 and
 * 40–45, with nothing in the fourth byte. Unlike ElectronicaStateEnum there is no byte of error
 * codes, so any mix of members is a plain OR of distinct bits. Many names and values match the
 * other state enums, but some shared bits carry different names.
 */
using Common.Helpers;

namespace PrinterService.Enums
{
	[MixedFlagAttribute(syntax:6)]
	public enum EltradeStateEnum : long
	{
		[Display("strDataSyntaxError")]                                   SyntaxError = 0x00000001,
		[Display("strInvalidCommandNumber")]                              InvalidCommandNumber = 0x00000002,
		[Display("strClockNotSet")]                                       ClockNotSet = 0x00000004,
		[Display("strConnectedClientDisplay")]                            ConnectedClientDisplay = 0x00000008,
		[Display("strErrorInPrintingMechanism")]                          ErrorInPrintingMechanism = 0x00000010,
		[Display("strCommonErrorPreventingCommandFromExecuting")]         SB0SB1SB2 = 0x00000020,
		[Display("strOverFlowedSumsDuringCommandExecuting")]              OverFlowedSums = 0x00000100,
		[Display("strCommandIsNotPermitted")]                             CommandIsNotSupportedInCurrentFiscalMode = 0x00000200,
		/// <summary>
		/// Bit 10 is RAMMemoryHasBeenReset here, MemoryIsFormated in ElectronicaStateEnum and
		/// RAMMemoryIsReset in IncotexState.
		/// </summary>
		[Display("strRAMMemoryHasBeenReset")]                             RAMMemoryHasBeenReset = 0x00000400,
		[Display("strLowBatteryLevel")]                                   LowBatteryLevel = 0x00000800,
		[Display("strErrorInRAMMemory")]                                  ErrorInRAMMemory = 0x00001000,
		[Display("strNonFiscalReveiptIsOpenForPrinting90Degree")]         NonFiscalReveiptIsOpenForPrinting90Degree = 0x00002000,
		[Display("strTaxTerminalNotResponding")]                          TaxTerminalNotResponding = 0x00004000,
		[Display("strNoPaperLeft")]                                       NoPaper = 0x00010000,
		[Display("strNearPaperEnd")]                                      PaperAlmostGone = 0x00020000,
		[Display("strKLENIsFull")]                                        KLENIsFull = 0x00040000,
		[Display("strFiscalReceiptIsOpened")]                             FiscalReceiptIsOpened = 0x00080000,
		[Display("strKLENIsAlmostFull")]                                  KLENIsAlmostFull = 0x00100000,
		[Display("strNonFiscalDocumentIsOpened")]                         NonFiscalDocumentIsOpened = 0x00200000,
		[Display("strErrorWrittingInFiscalMemory")]                       ErrorWrittingInFiscalMemory = 0x100000000,
		/// <summary>
		/// EIKIsSet and FiscalNumberIsSet take bits 33 and 34, which ElectronicaStateEnum uses for
		/// TaxTerminalError and WrongFiscalMemoryRecord.
		/// </summary>
		[Display("strEIKIsSet")]                                          EIKIsSet = 0x200000000,
		[Display("strFiscalNumberIsSet")]                                 FiscalNumberIsSet = 0x400000000,
		[Display("strFiscalMemoryIsAlmostFull")]                          FiscalMemoryIsAlmostFull = 0x800000000,
		[Display("strFiscalMemoryIsFull")]                                FiscalMemoryIsFull = 0x1000000000,
		[Display("strSB4SB5")]                                            SB4SB5 = 0x2000000000,
		/// <summary>
		/// FiscalMemoryIsReadOnly is bit 40 here but bit 41 in IncotexState. In this enum, bit 41
		/// is FiscalMemoryIsFormated.
		/// </summary>
		[Display("strFiscalMemoryIsReadOnly")]                            FiscalMemoryIsReadOnly = 0x10000000000,
		[Display("strFiscalMemoryIsFormated")]                            FiscalMemoryIsFormated = 0x20000000000,
		[Display("strLastRecordInFiscalMemoryIsNotSaved")]                LastRecordInFiscalMemoryIsNotSaved = 0x40000000000,
		[Display("strFiscalMode")]                                        FiscalMode = 0x80000000000,
		[Display("strTaxRatesAreSet")]                                    TaxRatesAreSet = 0x100000000000,
		[Display("strErroInReadingFromFiscalMemory")]                     ErroInReadingFromFiscalMemory = 0x200000000000
	}
}
