/*
 * Tremol error codes stored as a long, merging two numbering schemes: 1 to 8 match
 * TremolCommandError, and 10 to 150 in steps of ten match TremolFDError times ten, with no member
 * at 0.
 */
namespace PrinterService.Enums
{
	using Common.Helpers;

	[MixedFlag(6)]
	public enum TremolErrorEnum : long
	{
		[Display("strInvalidCommand")]
		InvalidCommand = 1,
		[Display("strIllegalCommand")]
		IllegalCommand = 2,
		[Display("strZReportNeededToBeDone")]
		ZReportNeeded = 3,
		[Display("strErrorInSyntax")]
		SyntaxError = 4,
		[Display("strInputRegistersOverflow")]
		InputRegistersOverflow = 5,
		[Display("strZeroRegisters")]
		ZeroRegisters = 6,
		[Display("strUnavailableTransctionForCorrection")]
		UnavailableTransctionForCorrection = 7,
		[Display("strNotEnoughCash")]
		InsufficientAmount = 8,
		/// <summary>
		/// From here each value is the TremolFDError member at the same position times ten, e.g.
		/// ClockFailure 3 matches IncorectDateTime 30 and OverflowEJ 14 matches 140.
		/// </summary>
		[Display("strEmptyPaper")]
		NoPaper = 10,
		[Display("strRegistersOverflow")]
		RegistersOverflow = 20,
		[Display("strWrongDate")]
		IncorectDateTime = 30,
		[Display("strOpenFiscalDocument")]
		OpenFiscalDocument = 40,
		[Display("strPaymentResidueAccount")]
		PaymentResidueAccount = 50,
		[Display("strOpenNonFiscalDocument")]
		OpenNonFiscalDocument = 60,
		[Display("strRegisteredPaymentButNotClosedReceipt")]
		RegisteredPaymentButNotClosedReceipt = 70,
		[Display("strFiscalMemoryError")]
		FiscalMemoryFailure = 80,
		[Display("strPasswordIsWrong")]
		WrongPassword = 90,
		[Display("strMissingExternalDisplay")]
		MissingExternalDisplay = 100,
		[Display("strMissingZReport")]
		MissingZReport = 110,
		[Display("strOverheatedPrinter")]
		OverheatedPrinter = 120,
		[Display("strInterruptPowerSupply")]
		InterruptPowerSupply = 130,
		[Display("strOverflowEJ")]
		OverflowEJ = 140,
		[Display("strInsufficientConditions")]
		InsufficientConditions = 150
	}
}
