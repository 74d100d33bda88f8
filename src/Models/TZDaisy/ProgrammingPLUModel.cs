using PrinterService.Enums;

namespace PrinterService.Models.TZDaisy
{
    /// <summary>
    /// Класс программирования PLU
    /// </summary>
    public class ProgrammingPLUModel
    {
        /// <summary>
        /// Вид работы с ПЛУ
        /// </summary>
        public SettingCodePLUEnum CodePLUEnum { get; set; }

        /// <summary>
        /// Подразделение
        /// </summary>
        public string TaxGroup { get; set; }

        /// <summary>
        /// Номер ПЛУ
        /// </summary>
        public int PLUNum { get; set; }

        /// <summary>
        /// Разделить символом "\n" чтобы указать до какого символа будет напечатан чек
        /// </summary>
        public string NamePLU { get; set; }

        /// <summary>
        /// Цена товара
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Номер отдела
        /// </summary>
        public int Dept { get; set; }

        /// <summary>
        /// Вид окончания строки печати. Если в конце строки символом является <CR><LF>, поле не заполняется. 
        /// Если в конце строки должен быть только символ перевода строки <LF>, для этого поля вставляется символ <LF> - 0x0A
        /// </summary>
        public char CR { get; set; } = '\n';

        /// <summary>
        /// Штрих код. Номер от 1500 до 2999 содержит массив из 500 штрих - кодов. 
        /// Для экономии памяти программы рекомендуется, чтобы штрих - код ПЛУ равнялся его номеру, уменьшенному на 1500.
        /// </summary>
        public string Barcode { get; set; } = "0";

        /// <summary>
        /// Фракционное колличество товара (целое)
        /// </summary>
        public int FracQty { get; set; } = 1;

        /// <summary>
        /// Фракционное колличество товара (дробное)
        /// </summary>
        public decimal StockQty { get; set; } = 999999999 * 0.001m;
    }
}
