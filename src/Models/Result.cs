namespace PrinterService.Models
{
	/// <summary>
	/// Представлява информация от резултата на отпечатаният касов бон. 
	/// </summary>
	public class Result
	{
		/// <summary>
		/// Only this assembly can create results and set the total.
		/// </summary>
		internal Result()
		{

		}

		/// <summary>
		/// Общо плащане по касов бон.
		/// </summary>
		public decimal TotalReceipt
		{
			get;
			internal set;
		}
	}
}
