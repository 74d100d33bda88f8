/*
 * ZIT error codes stored as a long, each tied to a text key; numbers are set explicitly and leave
 * gaps, such as 2, 17, 18 and 20, and there is no 0. A code with no member still casts to
 * ZITErrorEnum, and since the enum lacks [Flags], ToString on (ZITErrorEnum)2 returns "2" rather
 * than a name.
 */
namespace PrinterService.Enums
{
	using Common.Helpers;

	[MixedFlag]
	public enum ZITErrorEnum : long
	{
		/// <summary>
		/// Codes 1 to 16 cover overflow, totals and number-format checks; 2 has no member.
		/// </summary>
		[Display("strOverflow")]
		Overflow = 1,
		[Display("strOverflowOperation")]
		OverflowOperation = 3,
		[Display("strOverflowPayments")]
		OverflowPayments = 4,
		[Display("strZeroTotal")]
		ZeroTotal = 5,
		[Display("strStartedPaymant")]
		StartedPaymant = 6,
		[Display("strProhibitedOperationInCurrentMode")]
		ProhibitedOperationInCurrentMode = 7,
		[Display("strProhibitedTaxGroup")]
		ProhibitedTaxGroup = 8,
		[Display("strNoInvoiceRange")]
		NoInvoiceRange = 9,
		/// <summary>
		/// strWrongDate is also the key of TremolErrorEnum.IncorectDateTime, so both share that
		/// key.
		/// </summary>
		[Display("strWrongDate")]
		WrongDate = 10,
		[Display("strMultiplePointSeparators")]
		MultiplePointSeparators = 11,
		[Display("strMultipleSigns")]
		MultipleSigns = 12,
		[Display("strWrongSignPosition")]
		WrongSignPosition = 13,
		[Display("strWrongSimbol")]
		WrongSimbol = 14,
		[Display("strWrongFormatPrecision")]
		WrongFormatPrecision = 15,
		[Display("strWrongSimbolCount")]
		WrongSimbolCount = 16,
		/// <summary>
		/// Codes jump from 16 to 19; 17 and 18 have no member.
		/// </summary>
		[Display("strOpenedReceipt")]
		OpenedReceipt = 19,
		[Display("strWrongKey")]
		WrongKey = 21,
		[Display("strOutOfRangeValue")]
		OutOfRangeValue = 22,
		[Display("strProhibitedOperation")]
		ProhibitedOperation = 23,
		[Display("strProhibitedVoid")]
		ProhibitedVoid = 24,
		[Display("strPaymentWithoutItems")]
		PaymentWithoutItems = 25,
		[Display("strItemOutOfStock")]
		ItemOutOfStock = 26,
		[Display("strScaleError")]
		ScaleError = 27,
		[Display("strZeroItem")]
		ZeroItem = 28,
		[Display("strFiscalMemoryIsFullSB3")]
		FiscalMemoryIsFullSB3 = 30,
		/// <summary>
		/// Barcode codes form the run 41 to 45, after a gap from 30.
		/// </summary>
		[Display("strBarcodeCheckSum")]
		BarcodeCheckSum = 41,
		[Display("strEmptyBarcode")]
		EmptyBarcode = 42,
		[Display("strProhibitedWeightBarcode")]
		ProhibitedWeightBarcode = 43,
		[Display("strBarcodeNotExist")]
		BarcodeNotExist = 44,
		[Display("strBarcodeAlreadyExist")]
		BarcodeAlreadyExist = 45,
		/// <summary>
		/// Codes 61, 70 to 72 and 76 follow, with gaps between them.
		/// </summary>
		[Display("strKLENError")]
		KLENError = 61,
		[Display("strNoFiscalMemory")]
		NoFiscalMemory = 70,
		[Display("strWrongDataInFiscalMemory")]
		WrongDataInFiscalMemory = 71,
		[Display("strWriteFiscalMemoryError")]
		WriteFiscalMemoryError = 72,
		[Display("strNoNapInformation")]
		NoNapInformation = 76,
		/// <summary>
		/// Report codes run 81 to 85 and then 90 to 93; 86 to 89 have no member.
		/// </summary>
		[Display("strOverflowDailyReport")]
		OverflowDailyReport = 81,
		[Display("strDailyReportNeeded")]
		DailyReportNeeded = 82,
		[Display("strOverflowOperatorsReport")]
		OverflowOperatorsReport = 83,
		[Display("strOverflowItemsReport")]
		OverflowItemsReport = 84,
		[Display("strOverflowPeriodReport")]
		OverflowPeriodReport = 85,
		[Display("strPeriodReportNeeded")]
		PeriodReportNeeded = 90,
		[Display("strDailyReportResetNeeded")]
		DailyReportResetNeeded = 91,
		[Display("strOperatorsReportResetNeeded")]
		OperatorsReportResetNeeded = 92,
		[Display("strItemsReportResetNeeded")]
		ItemsReportResetNeeded = 93,
		/// <summary>
		/// Codes from 97 to 126 are sparse; for instance, 99 to 101 and 103 to 106 have no member.
		/// </summary>
		[Display("strProhibitedChange")]
		ProhibitedChange = 97,
		[Display("strNapServerSandDataError")]
		NapServerSandDataError = 98,
		[Display("strModemError")]
		ModemError = 102,
		[Display("strSimError")]
		SimError = 107,
		[Display("strWrongPass")]
		WrongPass = 108,
		[Display("strNewSim")]
		NewSim = 110,
		[Display("strNapServerCommunicationError")]
		NapServerCommunicationError = 111,
		[Display("strNapServerNoResponse")]
		NapServerNoResponse = 113,
		[Display("strModemRegistrationError")]
		ModemRegistrationError = 117,
		[Display("strForbiddenOperation")]
		ForbiddenOperation = 118,
		[Display("strEmptyField")]
		EmptyField = 120,
		[Display("strBrokenKLEN")]
		BrokenKLEN = 123,
		[Display("strKLENChengedError")]
		KLENChengedError = 124,
		[Display("strNoKLEN")]
		NoKLEN = 125,
		/// <summary>
		/// 126 is the highest code, and one member stands for both a full and an almost-full KLEN.
		/// </summary>
		[Display("strKLENIsFullORKLENIsAlmostFull")]
		KLENIsFullORKLENIsAlmostFull = 126
	}
}
