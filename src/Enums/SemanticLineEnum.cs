/*
 * Five line roles numbered 0 to 4 by position; Header is the default value.
 */
namespace PrinterService.Enums
{
	public enum SemanticLineEnum
	{
		Header,
		Detail,
		Total,
		VAT,
		Footer
	}
}
