/*
 * States valued 0 (none) to 10 (External) in declaration order.
 */
namespace PrinterService.Enums
{
	public enum MacrosStateEnum
	{
		none,
		Aligment,
		BrAligment,
		Limit,
		Propery,
		FixedPosition,
		Method,
		Resource,
		Text,
		DrawSetings,
		External,
	}
}
