/*
 * Tremol device error codes 1 to 15 in unbroken order, each with a text key; no member is 0. Each
 * value times ten gives the TremolErrorEnum member at the same position, so 1 matches NoPaper 10
 * and 15 matches InsufficientConditions 150.
 */
namespace PrinterService.Enums
{
	using Common.Helpers;

	[MixedFlag]
	public enum TremolFDError
	{
		[Display("strEmptyPaper")]
		OutOfPaper = 1,
		[Display("strRegistersOverflow")]
		RegistersOverFlow = 2,
		[Display("strClockFailure")]
		ClockFailure = 3,
		[Display("strAFiscalReceiptIsOpened")]
		OpenedFiscalReceipt = 4,
		[Display("strNotEnoughCash")]
		NotEnoughMoney = 5,
		[Display("strNonFiscalReceiptIsOpened")]
		OpenedNonFiscalReceipt = 6,
		[Display("strRegisteredPaymentReceiptNotClosed")]
		RegisteredPaymentReceiptNotClosed = 7,
		[Display("strFiscalMemoryError")]
		FiscalМemoryFailure = 8,
		[Display("strIncorrectPassword")]
		IncorrectPassword = 9,
		[Display("strMissingExternalDisplay")]
		MissingExternalDisplay = 10,
		[Display("strZReportIsMissing")]
		MissingZReport = 11,
		[Display("strPrinterIsOverheated")]
		OverheatedPrinter = 12,
		[Display("strInterruptPowerSupply")]
		InterruptPowerSupply = 13,
		[Display("strOverflowEJ")]
		OverflowEJ = 14,
		[Display("strInvalidCondition")]
		InsufficientConditions = 15
	}
}
