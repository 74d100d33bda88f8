using PrinterService.Enums;

namespace PrinterService.Models.TZDaisy
{
    /// <summary>
    /// Модель для продажи товара по ПЛУ
    /// </summary>
    public class SaleByPlusModel
    {
        /// <summary>
        /// Номер ПЛУ позиции
        /// </summary>
        public int PLUnumber { get; set; }

        /// <summary>
        /// Колличество продаваемого товара
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// Скидка/Наценка на позицию чека. Положительное число в поле указывает скидку, 
        /// а отрицательное - надбавку. Это поле может быть пустым, если скидка / наценка не устанавливается.
        /// </summary>
        public decimal Percent { get; set; }

        /// <summary>
        /// Сумма позиции со знаком “+” и скидками
        /// </summary>
        public decimal Netto { get; set; }

        /// <summary>
        /// Модификатор количества 
        /// </summary>
        public char Sign { get; set; } = '+';

        /// <summary>
        /// Цена товара
        /// </summary>
        public decimal Price { get; set; }
    }
}
