using System;

namespace PrinterService.Models.Exceptions
{
	 /// <summary>
	 /// Base for printer errors, which can carry the command result that caused them.
	 /// </summary>
	 public abstract class BasePrinterException : Exception
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса Exception
        /// </summary>
        /// <param name="result">Результат команды</param>
        /// <param name="message">Текст сообщения об ошибке</param>
        protected BasePrinterException(QueryPrinterResult result, string message) : this(message)
        {
            // Left null when the message-only constructor is used.
            Result = result;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса Exception
        /// </summary>
        /// <param name="message">Текст сообщения об ошибке</param>
        protected BasePrinterException(string message) : base(message) { }

        /// <summary>
        /// Результат
        /// </summary>
        public QueryPrinterResult Result { get; private set; }
    }
}
