/*
 * Code-page names, valued 0 to 11 in declaration order; reordering changes their numbers.
 */
namespace PrinterService.Enums
{
	public enum EncodingEnum
	{
        Windows1250,
        Windows1251,
		Windows1252,
		Windows1253,
		Windows1254,
		Windows1255,
		Windows1256,
		Windows1257,
		Windows1258,
		Windows874,
        CP866,
		CP852
	}
}
