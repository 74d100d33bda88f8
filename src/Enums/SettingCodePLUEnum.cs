/*
 * Five single-letter codes numbered 0 to 4 by position, with P as the default.
 */
namespace PrinterService.Enums
{
	public enum SettingCodePLUEnum
	{
		P,
		D,
		R,
		F,
		N
	}
}
