using System;
using System.Globalization;
using System.Threading.Tasks;
using Common.Enums;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.Interfaces
{
    /// <summary>
    /// Специализированный объект печати фискальных документов
    /// </summary>
    public interface IPrinterService : IDisposable
    {
        /// <summary>
        /// Интерфейс свойств обязательных к заполнению
        /// </summary>
        IMandatoryPropertyPrinterService _mandatoryProperty { get; }
        /// <summary>
        /// Поддерживаемая страна
        /// </summary>
        SupportedCountriesEnum supportedCountriesEnum { get; }
        /// <summary>
        /// Результат последней исполненной печатающим устройством команды
        /// </summary>
        QueryPrinterResult LastCommandResult { get; }
        /// <summary>
        /// Последний статус принтера
        /// </summary>
        IStatusObject LastStatus { get; }
        /// <summary>
        /// Сообщения отвечающие за взаимодействие с принтером
        /// </summary>
        string[] LastInteractionMessages { get; }
        /// <summary>
        /// Сообщения — предупреждения
        /// </summary>
        string[] LastWarningMessages { get; }
        /// <summary>
        /// Сообщения остановки
        /// </summary>
        string[] LastStopMessages { get; }
        /// <summary>
        /// Formats tried when parsing dates returned by the device.
        /// </summary>
        string[] DateTimeFormats { get; }
        /// <summary>
        /// Format used to parse the firmware date reply, which may differ from DateTimeFormats.
        /// </summary>
        string FirmwareDateTimeFormat { get; }
        /// <summary>
        /// Максимальная длина ответа принтера
        /// </summary>
        int MaxResponseLength { get; }
        /// <summary>
        /// Максимальная длина команды для принтера
        /// </summary>
        int MaxCommandLength { get; }
        /// <summary>
        /// Максимальная длина данных для принтера
        /// </summary>
        int MaxCommandDataLength { get; }
        /// <summary>
        /// Культура текстовой информации принтера
        /// </summary>
        CultureInfo PrinterCulture { get; }
        /// <summary>
        /// Each operation has an async and a blocking variant with the same meaning.
        /// </summary>
        Task<bool> PrintDiagnosticsAsync();
        bool PrintDiagnostics();

        /// <summary>
        /// Запись в ФП системной даты
        /// </summary>
        /// <param name="date">дата записываемая в ФП</param>
        Task<bool> SetDateTimeAsync(DateTime? date = null);
        /// <summary>
        /// A null date means the current system time is written.
        /// </summary>
        bool SetDateTime(DateTime? date = null);
        Task<DateTime> GetDateTimeAsync();
        DateTime GetDateTime();
        /// <summary>
        /// Печать X- или Z-отчета
        /// </summary>
        /// <param name="isZReport">
        /// <c>true</c>, если печатается Z-отчет, иначе -
        /// <c>false</c>
        /// </param>
        Task<FiscalResult> PrintDailyReportAsync(bool isZReport);
        /// <summary>
        /// Печать X- или Z-отчета
        /// </summary>
        /// <param name="isZReport">
        /// <c>true</c>, если печатается Z-отчет, иначе -
        /// <c>false</c>
        /// </param>
        FiscalResult PrintDailyReport(bool isZReport);
        /// <summary>
        /// Печать фискального чека
        /// </summary>
        /// <param name="printData">Объект печати чека</param>
        /// <param name="supportedDocuments">Поддерживаемые обязательные реквизиты</param>
        Task<FiscalResult> PrintFiscalReceiptAsync<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
            where T : ItemPrintData;
        /// <summary>
        /// Печать фискального чека
        /// </summary>
        /// <param name="printData">Объект печати чека</param>
        /// <param name="supportedDocuments">Поддерживаемые обязательные реквизиты</param>
        FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
            where T : ItemPrintData;
        /// <summary>
        /// Печать нефискального чека
        /// </summary>
        /// <param name="printData">Объект печати чека</param>
        /// <param name="supportedDocuments">Поддерживаемые обязательные реквизиты</param>
        Task<FiscalResult> PrintNonFiscalReceiptAsync<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
            where T : ItemPrintData;
        /// <summary>
        /// Печать нефискального чека
        /// </summary>
        /// <param name="printData">Объект печати чека</param>
        /// <param name="supportedDocuments">Поддерживаемые обязательные реквизиты</param>
        FiscalResult PrintNonFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
            where T : ItemPrintData;
        /// <summary>
        /// Печать фискального чека возврата
        /// </summary>
        /// <param name="RefundData">Объект печати чека возврата</param>
        /// <param name="supportedDocuments">Поддерживаемые обязательные реквизиты</param>
        Task<FiscalResult> PrintRefundAsync<T>(RefundData<T> RefundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
            where T : ItemPrintData;
        /// <summary>
        /// Печать фискального чека возврата
        /// </summary>
        /// <param name="RefundData">Объект печати чека возврата</param>
        /// <param name="supportedDocuments">Поддерживаемые обязательные реквизиты</param>
        FiscalResult PrintRefund<T>(RefundData<T> RefundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
            where T : ItemPrintData;
        /// <summary>
        /// Печать нефискального отчета
        /// </summary>
        /// <param name="printData">Объект печати отчета</param>
        /// <param name="supportedDocuments">Поддерживаемые обязательные реквизиты</param>
        Task PrintReportAsync<T>(ReportPrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default) where T : class;
        /// <summary>
        /// Печать нефискального отчета
        /// </summary>
        /// <param name="printData">Объект печати отчета</param>
        /// <param name="supportedDocuments">Поддерживаемые обязательные реквизиты</param>
        void PrintReport<T>(ReportPrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default) where T : class;
        /// <summary>
        /// Печать нефискального документа
        /// </summary>
        /// <param name="printData">Объект печати документа</param>
        /// <param name="supportedDocuments">Поддерживаемые обязательные реквизиты</param>
        Task PrintDocumentAsync<T>(T printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
            where T : class, IUserIdentification;
        /// <summary>
        /// Печать нефискального документа
        /// </summary>
        /// <param name="printData">Объект печати документа</param>
        /// <param name="supportedDocuments">Поддерживаемые обязательные реквизиты</param>
        void PrintDocument<T>(T printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
            where T : class, IUserIdentification;
        /// <summary>
        /// Запрос даты установленной прошивки принтера
        /// </summary>
        Task<DateTime> GetPrinterFirmwareDateAsync();
        /// <summary>
        /// Parsed using FirmwareDateTimeFormat.
        /// </summary>
        DateTime GetPrinterFirmwareDate();
        /// <summary>
        /// Запрос версии установленной прошивки принтера
        /// </summary>
        Task<string> GetPrinterFirmwareRevisionAsync();
        string GetPrinterFirmwareRevision();
        /// <summary>
        /// Печатает ФД об операции «Внесение денег», «Выплата денег»
        /// </summary>
        /// <param name="transferType">Тип операции («Внесение денег», «Выплата денег»)</param>
        /// <param name="amount">сумма внесения, выплаты</param>
        /// <param name="clerkNumber">Номер продавца</param>
        /// <param name="password">Пароль</param>
        Task<FiscalResult> MoneyTransferAsync(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password);
        /// <summary>
        /// Blocking variant of MoneyTransferAsync.
        /// </summary>
        FiscalResult MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password);

        /// <summary>
        /// Печать «Отчета для проверочных органов»
        /// </summary>
        /// <param name="startDate">Дата начала отчетного периода</param>
        /// <param name="endDate">Дата окончания отчетного периода</param>
        Task<FiscalResult> PrintSummaryMonthReportAsync(DateTime startDate, DateTime endDate);
        /// <summary>
        /// Blocking variant of PrintSummaryMonthReportAsync.
        /// </summary>
        FiscalResult PrintSummaryMonthReport(DateTime startDate, DateTime endDate);
        /// <summary>
        /// Функция считывания журнала
        /// </summary>
        /// <param name="startDate">Дата начала</param>
        /// <param name="endDate">Дата окончания</param>
        Task<string[]> GetJournalAsync(DateTime startDate, DateTime endDate);
        /// <summary>
        /// Returns journal records between the two dates, one string per record.
        /// </summary>
        string[] GetJournal(DateTime startDate, DateTime endDate);
        /// <summary>
        /// Печать дубликата (копии) последнего фискального, нефискального документа или контрольного слипа с терминала
        /// </summary>
        Task<FiscalResult> PrintDuplicateAsync();
        /// <summary>
        /// Reprints only the last document; older documents cannot be duplicated through this call.
        /// </summary>
        FiscalResult PrintDuplicate();
        Task<string> GetPrinterFiscalMemoryNumberAsync();
        /// <summary>
        /// Returns the fiscal memory number as text reported by the device.
        /// </summary>
        string GetPrinterFiscalMemoryNumber();
        Task<string> GetPrinterSerialNumberAsync();
        string GetPrinterSerialNumber();
    }
}
