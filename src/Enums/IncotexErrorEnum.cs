/*
 * Names one-byte error numbers from 0x01 to 0x4F, each with a Display string, on a long base type
 * with the same MixedFlag(error: 1) marking as ElectronicaErrorEnum. Values are whole numbers, not
 * bits, and the same number can mean a different error than in ElectronicaErrorEnum. For example,
 * 0x02 is OverflowDailyReport here but has no member there, and 0x03 is WrongOperation here but
 * OverflowOperation there.
 */
using Common.Helpers;

namespace PrinterService.Enums
{
	[MixedFlag(error: 1)]
	public enum IncotexErrorEnum : long
	{
		[Display("strOverflowByМultiplication")]                          OverflowByМultiplication = 0x0000001,
		[Display("strDailyReportOverflow")]				                  OverflowDailyReport = 0x0000002,
		/// <summary>
		/// 0x03 equals 0x01 | 0x02, yet it names its own error rather than the two members above
		/// combined, so a value is matched by equality, not by masking.
		/// </summary>
		[Display("strWrongOperation")]					                  WrongOperation = 0x0000003,
		[Display("strDiscountIsBiggerThanPaidAmount")]                    DiscountIsBiggerThanPaidAmount = 0x0000004,
		[Display("strZeroedAmount")]				                      ZeroedAmount = 0x0000005,
		[Display("strOverflowFiscalReceipt")]				              OverflowFiscalReceipt = 0x0000006,
		[Display("strOverflowQuantity")]				                  OverflowQuantity = 0x0000007,
		[Display("strOverflowPrice")]					                  OverflowPrice = 0x0000008,
		[Display("strZeroedValue")]					                      ZeroedValue = 0x0000009,
		[Display("strFreePriceAreNotPossibleForThisGood")]                FreePriceAreNotPossibleForThisGood = 0x000000A,
		[Display("strFractionalQuantitiesAreNotAllowed")]                 FractionalQuantitiesAreNotAllowed = 0x000000B,
		[Display("strTheMaximumNumberOfOperationsInFiscalReceiptHasBeenReached")] TheMaximumNumberOfOperationsInFiscalReceiptHasBeenReached = 0x000000C,
		[Display("strDiscountValueIsOutOfRange")]                         DiscountValueIsOutOfRange = 0x000000D,
		[Display("strOperationIsForbidden")]                              OperationIsForbidden = 0x000000E,
		[Display("strCannotAccsesItem")]					              CannotAccsesItem = 0x000000F,
		[Display("strAvailableQuantityIsLessThenInputed")]                AvailableQuantityIsLessThenInputed = 0x0000010,
		/// <summary>
		/// The list skips 0x11 and 0x14; casting such a number to this enum still succeeds and
		/// gives a value with no name.
		/// </summary>
		[Display("strNoRegistarationInFiscalReceipt")]                    NoRegistarationInFiscalReceipt = 0x0000012,
		[Display("strOverflowPeriodReport")]				              OverflowPeriodReport = 0x0000013,
		[Display("strAvailableAmountIsInsufficient")]                     AvailableAmountIsInsufficient = 0x0000015,
		[Display("strOverflowReportByOperators")]				          OverflowReportByOperators = 0x0000016,
		[Display("strForbiddenOperationsForThisOperator")]                ForbiddenOperationsForThisOperator = 0x0000017,
		[Display("strOverflowFiscalMemory")]				              OverflowFiscalMemory = 0x0000018,
		[Display("strWrongRangeForReport")]				                  WrongRangeForReport = 0x0000019,
		[Display("strOverflowReportByGoods")]				              OverflowReportByGoods = 0x000001A,
		[Display("strCannotPrintDuplicate")]                              CannotPrintDuplicate = 0x000001C,
		[Display("strInvoiceArePrintedAfterFiscalization")]               InvoiceArePrintedAfterFiscalization = 0x000001D,
		[Display("strBarcodeIsProgrammedForOtherGood")]                   BarcodeIsProgrammedForOtherGood = 0x0000020,
		[Display("strNeededReportByGood")]				                  NeededReportByGood = 0x0000021,
		[Display("strOverflowReportByStockGroups")]                       OverflowReportByStockGroups = 0x0000022,
		/// <summary>
		/// Unlike every other member, this Display argument is literal text without the str prefix.
		/// </summary>
		[Display("Недостатъчна наличност")]                               InsufficientAvailability = 0x0000024,
		[Display("strWrongTaxGroup")]                                     WrongTaxGroup = 0x0000025,
		[Display("strPaymentIsForbidden")]				                  PaymentIsForbidden = 0x000002A,
		[Display("strTheInvoiceNumbersAreOutOfRange")]				      TheInvoiceNumbersAreOutOfRange = 0x000002B,
		/// <summary>
		/// Numbering jumps from 0x2B to 0x49, so codes 0x2C to 0x48 and 0x4A have no member.
		/// </summary>
		[Display("strBatteryError")]					                  BatteryError = 0x0000049,
		[Display("strAmountIsBiggerThenProgrammedLimit")]                 AmountIsBiggerThenProgrammedLimit = 0x000004B,
		[Display("strErrorInClock")]					                  ErrorInClock = 0x000004C,
		[Display("strKLENCommunicationError")]				              KLENCommunicationError = 0x000004D,
		[Display("strOverflowKLEN")]					                  OverflowKLEN = 0x000004E,
		/// <summary>
		/// 0x4F is the highest code here, below ElectronicaErrorEnum's highest, 0x7E.
		/// </summary>
		[Display("strKLENNotFound")]					                  KLENNotFound = 0x000004F
	}
}
