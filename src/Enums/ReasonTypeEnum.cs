/*
 * Two reason kinds with text keys; Cash is 0 and Card is 1.
 */
namespace PrinterService.Enums
{
	using Common.Helpers;

	[MixedFlag]
	public enum ReasonTypeEnum
	{
		[Display("strTypeCash")]
		Cash,
		[Display("strTypeCard")]
		Card
	}
}
