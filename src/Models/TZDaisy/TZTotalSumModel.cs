using PrinterService.Enums;

namespace PrinterService.Models.TZDaisy
{
    /// <summary>
    /// Класс, для очарвания чека или получения итоговой суммы чека.
    /// </summary>
	public class TZTotalSumModel
	{
        /// <summary>
        /// Первые 20 символов следующие за печатью чека.
        /// </summary>
        public string Text1 { get; set; }

        /// <summary>
        /// Втоарые 20 символов следующие за печатью чека.
        /// </summary>
        public string Text2 { get; set; }

        /// <summary>
        /// Вид оплаты
        /// </summary>
        PaymentEnum PaymentEnumValue { get; set; }
    }
}
