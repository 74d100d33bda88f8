/*
 * Tremol status as a 64-bit mask in which every member is a single power of two, so a status word
 * holding several conditions is tested with bitwise AND; for example, 0x220000 has
 * OpenedFiscalReceipt (0x20000) and KLENIsAlmostFull (0x200000) set. Read as bytes, the members
 * fill the low seven bytes, and bit 7 of every byte is left unused.
 */
namespace PrinterService.Enums
{
	using Common.Helpers;

	[MixedFlag(6)]
	public enum TremolStateEnum : ulong
	{
		[Display("strReadOnlyFiscalMemory")]
		FiscalMemoryIsReadOnly = 0x01,
		[Display("strPowerDownInOpenedFiscalReceipt")]
		PowerDownInOpenedFiscalReceipt = 0x02,
		[Display("strPrinterNotReadyOverheat")]
		PrinterNotReadyOverHeat = 0x04,
		[Display("strDateTimeNotSet")]
		DateTimeNotSet = 0x08,
		[Display("strDateTimeIsWrong")]
		DateTimeWrong = 0x10,
		[Display("strRамReset")]
		RамReset = 0x20,
		[Display("strHardwareClockError")]
		HardwareClockError = 0x40,
		/// <summary>
		/// Second byte begins, bits 8 to 14; neither 0x80 nor 0x8000 is a member.
		/// </summary>
		[Display("strPrinterNotReadyNoPaper")]
		PrinterNotReadyNoPaper = 0x100,
		[Display("strReportsRegistersOverflow")]
		ReportsRegistersOverflow = 0x200,
		[Display("strCustomerReportNotZeroed")]
		CustomerReportNotZeroed = 0x400,
		[Display("strDailyReportNotZeroed")]
		DailyReportNotZeroed = 0x800,
		[Display("strStockReportNotZeroed")]
		ArticleReportNotZeroed = 0x1000,
		[Display("strOperatorReportNotZeroed")]
		OperatorReportNotZeroed = 0x2000,
		[Display("strDuplicatePrinted")]
		DuplicatePrinted = 0x4000,
		/// <summary>
		/// Third byte, bits 16 to 22; 0x800000 has no member.
		/// </summary>
		[Display("strOpenedNonFiscalReceipt")]
		OpenedNonFiscalReceipt = 0x10000,
		[Display("strOpenedFiscalReceipt")]
		OpenedFiscalReceipt = 0x20000,
		[Display("strOpenedFiscalDetailedReceipt")]
		OpenedFiscalDetailedReceipt = 0x40000,
		[Display("strOpenedFiscalVATReceipt")]
		OpenedFiscalVATReceipt = 0x80000,
		[Display("strOpenedInvoiceFiscalReceipt")]
		OpenedInvoiceFiscalReceipt = 0x100000,
		[Display("strKLENAlmostFull")]
		KLENIsAlmostFull = 0x200000,
		[Display("strFullKLEN")]
		KLENIsFull = 0x400000,
		/// <summary>
		/// Fourth byte, bits 24 to 30; nothing uses 0x80000000.
		/// </summary>
		[Display("strNoFiscalMemoryModule")]
		NoFiscalMemoryModule = 0x01000000,
		[Display("strErrorInFiscalMemory")]
		FiscalMemoryError = 0x2000000,
		[Display("strFiscalMemoryFull")]
		FiscalMemoryFull = 0x4000000,
		[Display("strFiscalMemoryAlmostFull")]
		FiscalMemoryAlmostFull = 0x8000000,
		[Display("strDecimalPoint")]
		DecimalPoint = 0x10000000,
		[Display("strFiscalMemoryFiscalized")]
		FiscalMemoryFiscalized = 0x20000000,
		[Display("strFiscalMemoryReplaced")]
		FiscalMemoryProduced = 0x40000000,
		/// <summary>
		/// From here values pass 32 bits and would not fit an int, so the ulong base type is
		/// needed; bits 32 to 34, 36 and 37 are used.
		/// </summary>
		[Display("strPrinterAutoCutting")]
		PrinterAutoCutting = 0x100000000,
		[Display("strNotConnectedClientDisplay")]
		ConnectedClientDisplay = 0x200000000,
		[Display("strSpeedError")]
		SpeedError = 0x400000000,
		[Display("strDrawerAutoOpen")]
		DrawerAutoOpen = 0x1000000000,
		[Display("strCustomerLogoIncluded")]
		CustomerLogoIncluded = 0x2000000000,
		/// <summary>
		/// Sixth byte: bits 40 to 42, 45 and 46.
		/// </summary>
		[Display("strWrongSimCard")]
		WrongSimCard = 0x10000000000,
		[Display("strBlockingDaysWithoutMobileOperator")]
		BlockingDaysWithoutMobileOperator = 0x20000000000,
		[Display("strNoNapSync")]
		NoNapSync = 0x40000000000,
		/// <summary>
		/// Written with a leading zero, 0x0200000000000 equals 0x200000000000, which is bit 45.
		/// </summary>
		[Display("strErrorInKLEN")]
		KLENError = 0x0200000000000,
		[Display("strUnregisteredDevice")]
		Deregistered = 0x0400000000000,
		/// <summary>
		/// Seventh byte, bits 48 to 53; UnsentData at bit 53 is the highest member.
		/// </summary>
		[Display("strNoSimCard")]
		NoSimCard = 0x1000000000000,
		[Display("strNoGPRSModem")]
		NoGPRSModem = 0x2000000000000,
		[Display("strNoMobileOperator")]
		NoMobileOperator = 0x4000000000000,
		[Display("strNoGPRSService")]
		NoGPRSService = 0x8000000000000,
		[Display("strNearEndPaper")]
		NearEndPaper = 0x10000000000000,
		[Display("strUnsentData")]
		UnsentData = 0x20000000000000
	}
}
