/*
 * Four transfer kinds, valued 0 (CashIn) to 3 in declaration order.
 */
namespace PrinterService.Enums
{
	public enum MoneyTransferEnum
	{
        CashIn,
		CashOut,
		ForeignCurrencsyIN,
		ForeignCurrencsyOut
	}
}
