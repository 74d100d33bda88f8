/*
 * Printer makers numbered by position, with Undefined as 0 and the default; a C# name cannot begin
 * with a digit, hence _3Logic.
 */
namespace PrinterService.Enums
{
	public enum SupportedPrinterManufacturers
	{
		Undefined,
		Datecs,
		Port,
		Daisy,
		Tremol,
		Eltrade,
		Incotex,
		ZIT,
		_3Logic,
		Electronica,
		Epson,
		Citizen,
		Zonerich,
		Star,
		AlgoBox,
		SystemPrinter
	}
}
