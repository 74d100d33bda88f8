/*
 * Tremol command error codes 1 to 8, each with a text key; no member is 0, so
 * default(TremolCommandError) has no name. TremolErrorEnum reuses these same eight numbers.
 */
namespace PrinterService.Enums
{
	using Common.Helpers;

	[MixedFlag]
	public enum TremolCommandError
	{
		[Display("strCommandIsInvalid")]
		InvalidCommand = 1,
		[Display("strIllegalCommand")]
		IllegalCommand = 2,
		[Display("strZReportIsMissing")]
		MissingZReport = 3,
		[Display("strErrorInSyntax")]
		SyntaxЕrror = 4,
		[Display("strInputRegistersOverflow")]
		InputRegistersOverflow = 5,
		[Display("strZeroInputRegisters")]
		ZeroInputRegisters = 6,
		[Display("strUnavailableTransaction")]
		UnavailableTransaction = 7,
		[Display("strNotEnoughCash")]
		InsufficientAmount = 8
	}
}
