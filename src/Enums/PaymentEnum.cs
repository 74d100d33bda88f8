/*
 * Names payment methods, each tied to a text key; members take values 0 to 9 in declaration order.
 */
namespace PrinterService.Enums
{
	using Common.Helpers;

	[MixedFlag]
	public enum PaymentEnum
	{
		[Display("strCardPayment")]
		WithDebitCard,
		[Display("strCashPayment")]
		Cash,
		[Display("strАccountPayment")]
		OnAccount,
		/// <summary>
		/// Shares strCardPayment with WithDebitCard, so the key alone cannot tell the two apart.
		/// </summary>
		[Display("strCardPayment")]
		WithCreditCard,
		[Display("strVoucherPayment")]
		VoucherPayment,
		[Display("strRecipePayment")]
		RecipePayment,
		[Display("strOtherPayment")]
		WithOther,
		[Display("strCouponPayment")]
		CouponPayment,
		[Display("strCheckPayment")]
		Check,
		[Display("strBankPayment")]
		Bank
	}
}
