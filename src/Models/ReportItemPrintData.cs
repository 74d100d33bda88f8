using PrinterService.Interfaces;

namespace PrinterService.Models
{
	/// <summary>
	/// Представлява данни за запис/стойности в касов бон.
	/// </summary>
	public class ReportItemPrintData : IReportItemPrintData
	{
		
		/// <summary>
		/// Текст на артикула.
		/// </summary>
		public string Text
		{
			get;
			set;
		}
	}
}
