/*
 * Three refund reasons with text keys, numbered 0 to 2 in declaration order.
 */
namespace PrinterService.Enums
{
	using Common.Helpers;

	[MixedFlag]
	public enum RefundReasonEnum
	{
		[Display("strReturn")]
		Return,
		[Display("strOperatorMistake")]
		OperatorMistake,
		[Display("strReduceTaxBase")]
		ReduceTaxBase
	}
}
