using System;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using Common.Interfaces;
using System.Threading.Tasks;
using System.Collections.Generic;
using PrinterService.Helpers.SystemPrinters;
using System.Linq;
using Common.Enums;
using System.Globalization;
using Common.Resources;
using System.Security.Cryptography;
using Common.Service;

namespace PrinterService.BasePrinterServices
{
    /// <summary>
    /// Base for platform printer drivers: each public async method runs its synchronous abstract
    /// counterpart on a thread-pool task, and device log writes are queued as tasks that
    /// WaitEndAllTask later joins.
    /// </summary>
    internal abstract class PlatformSpecificPrinterService : IPrinterService, IDisposable
    {
        private int nonFiscalLineLenght;

        /// <summary>
        /// Sequence counter for device log entries; each StartedTask call takes the current value
        /// and then increments it, so entries are numbered 0, 1, 2 and so on in call order.
        /// </summary>
        private int numTread;

        public abstract bool ThrowCommunicationException { get; }
        public abstract string[] DateTimeFormats { get; }
        public abstract string FirmwareDateTimeFormat { get; }
        public abstract int MaxResponseLength { get; }
        public abstract int MaxCommandLength { get; }
        public abstract int MaxCommandDataLength { get; }
        /// <summary>
        /// Public mutable field with no synchronization, shared by every task that runs on this
        /// instance.
        /// </summary>
        public PrintData<ItemPrintData> _printData;
        /// <summary>
        /// Virtual so a driver can clamp or compute the line width; the base version stores
        /// whatever it is given without checking it.
        /// </summary>
        public virtual int NonFiscalLineLenght
        {
            get
            {
                return this.nonFiscalLineLenght;
            }
            set
            {
                nonFiscalLineLenght = value;
            }
        }

        /// <summary>
        /// Структура  съобщения за статусите съобщения от принтера , свързанa с логирнето  в device log 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public struct StructMessage<T>
        {
            /// <summary>
            /// Име на метода, който се извършва в отделна задача
            /// </summary>
            public string name;
            /// <summary>
            /// Поредният номер на задачата за запис в device log
            /// </summary>
            public int index;
            /// <summary>
            /// Съобщението, което се записва в device log
            /// </summary>
            public T message;
            /// <summary>
            /// Начин на комуникция от аспект запис на device log в за конкретният сепаререн тред : TX , RX 
            /// </summary>
            public TypeCommunicationEnum? type;

            /// <summary>
            /// The second argument is stored as the entry's sequence index, not as a time value;
            /// StartedTask passes the running counter here.
            /// </summary>
            public StructMessage(string name, int dateTime, T arr, TypeCommunicationEnum? type)
            {
                this.name = name;
                this.index = dateTime;
                this.message = arr;
                this.type = type;
            }
        }
        /// <summary>
        /// Device log tasks build up in this list and are only joined and read in WaitEndAllTask;
        /// nothing here removes finished tasks, so the list grows with every StartedTask call.
        /// </summary>
        private List<Task> task = new List<Task>();

        /// <summary>
        /// Сервиз за работа с device log 
        /// </summary>
        private CommonServiceMonitor commonApplicationMonitor = new CommonServiceMonitor();
        #region Data
        /// <summary>
        /// Helper class containing printing template file data
        /// </summary>
        public PrintTemplateHelper _TemplateHelper { get; set; }

        /// <summary>
        /// Set once in the constructor; derived drivers use it to build device commands and cannot
        /// replace it later.
        /// </summary>
        protected readonly IPrinterCommandsGenerator commandGenerator;
        /// <summary>
        /// Transport shared by every call on this instance; the async wrappers do not serialize
        /// access, so overlapping calls reach it concurrently.
        /// </summary>
        protected readonly ICommunicator communicator;
        private CultureInfo printerCulture;
        #endregion

        #region Delegates
        /// <summary>
        /// Method that asks the end user if he wants to continue
        /// Input - The Message the user should read
        /// Output - True if we should continue,
        ///          False if we should stop
        /// </summary>
        protected Func<string, string[], bool> userInterventionRequired;

        /// <summary>
        /// Method that shows warning messages
        /// </summary>
        protected Action<string, string[]> warningVisualizer;
        #endregion

        #region Instance Properties

        /// <summary>
        /// Задължителни настройки на принтера
        /// </summary>
        public IMandatoryPropertyPrinterService _mandatoryProperty { get; set; }

        /// <summary>
        /// Result of the last executed command
        /// </summary>

        public QueryPrinterResult LastCommandResult { get; protected set; }
        /// <summary>
        /// Status of the printer - from the last execution
        /// </summary>
        public IStatusObject LastStatus { get; protected set; }
        #endregion

        #region Fields

        protected string[] lastInteractionMessages;

        protected string[] lastWarningMessages;

        protected string[] lastStopMessages;

        #endregion

        #region Properties
        /// <summary>
        /// Printer communication timeout
        /// </summary>
        public virtual int CommunicationTimeout { get => 2000; }

        /// <summary>
        /// Language (enum) - used by Visualizer
        /// </summary>
        public SupportedLanguagesEnum Language { get; private set; }

        /// <summary>
        /// PrinterCulture (Bulgarian or English)
        /// NOTE: This property must never be null.
        /// </summary>
        public CultureInfo PrinterCulture
        {
            get
            {
                // Lazily defaults to bg-BG when no culture was set, so readers always get a
                // non-null culture even if the settings supplied null.
                if (printerCulture == null)
                {
                    printerCulture = new System.Globalization.CultureInfo("bg-BG");
                }

                return printerCulture;
            }

            private set
            {
                if (printerCulture != value)
                {
                    printerCulture = value;
                }
            }
        }

        /// <summary>
        /// Last Interaction messages - to show to the user
        /// NOTE: This property must never be null.
        /// </summary>
        public string[] LastInteractionMessages
        {
            get
            {
                // Replaces null with an empty array on first read, so callers can enumerate the
                // messages without a null check.
                if (this.lastInteractionMessages == null)
                {
                    this.lastInteractionMessages = new string[0];
                }

                return this.lastInteractionMessages;
            }

            protected set
            {
                if (this.lastInteractionMessages != value)
                {
                    this.lastInteractionMessages = value;
                }
            }
        }

        /// <summary>
        /// Warning messages - to show to the user
        /// NOTE: This property must never be null.
        /// </summary>
        public string[] LastWarningMessages
        {
            get
            {
                // Same empty-array fallback as the interaction messages, so callers can iterate
                // the warnings without a null check.
                if (this.lastWarningMessages == null)
                {
                    this.lastWarningMessages = new string[0];
                }

                return this.lastWarningMessages;
            }

            protected set
            {
                if (this.lastWarningMessages != value)
                {
                    this.lastWarningMessages = value;
                }
            }
        }

        /// <summary>
        /// ErrorMessages - to show to the user
        /// NOTE: This property must never be null.
        /// </summary>
        public string[] LastStopMessages
        {
            get
            {
                // Same empty-array fallback, so a stop check on an unset field sees zero messages
                // and does not throw.
                if (this.lastStopMessages == null)
                {
                    this.lastStopMessages = new string[0];
                }

                return this.lastStopMessages;
            }

            protected set
            {
                if (this.lastStopMessages != value)
                {
                    this.lastStopMessages = value;
                }
            }
        }

        /// <summary>
        /// Has no setter and is not assigned in this base constructor, so it keeps its default
        /// value unless a derived type overrides or shadows it.
        /// </summary>
        public string SerialNumber { get; }

        /// <summary>
        /// Country of the printer settings
        /// </summary>
        public SupportedCountriesEnum supportedCountriesEnum { get; }

        /// <summary>
        /// Information about the device
        /// </summary>
        public FiscalInfo DeviceFiscalInfo { get; }

        /// <summary>
        /// Last printed document number;
        /// </summary>
        protected abstract ulong GetLastPrintedDocumentNumber();
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="commandGenerator"></param>
        /// <param name="communicator"></param>
        /// <param name="userInterventionRequired"></param>
        protected PlatformSpecificPrinterService(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
        {
            this.commandGenerator = commandGenerator;
            this.communicator = communicator;
            this.userInterventionRequired = userInterventionRequired;
            this.warningVisualizer = warningVisualizer;
            // The culture must be set before LocalizationService.DictionaryCulture below, because
            // that line reads back through the PrinterCulture getter, which falls back to bg-BG
            // when the settings culture is null.
            this.PrinterCulture = mandatoryProperty.selectedSettings.Language;
            this.supportedCountriesEnum = mandatoryProperty.selectedSettings.SupportedCountriesEnum;
            // mandatoryProperty is dereferenced above before being stored, so a null argument
            // throws NullReferenceException before any field from it is kept.
            _mandatoryProperty = mandatoryProperty;
            // This sets a static culture, so the printer service constructed most recently decides
            // the localization culture for every instance.
            LocalizationService.DictionaryCulture = this.PrinterCulture;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Prints a duplicate of the last printed document
        /// </summary>
        /// <returns></returns>
        public virtual async Task<FiscalResult> PrintDuplicateAsync()
        {
            // Task.Run moves the blocking device exchange off the caller's thread; an exception
            // thrown by PrintDuplicate comes back when the returned task is awaited.
            return await Task.Run(() => this.PrintDuplicate());
        }

        /// <summary>
        /// Prints the diagnostic information of the device
        /// </summary>
        /// <returns>True if successful</returns>
        public virtual async Task<bool> PrintDiagnosticsAsync()
        {
            return await Task.Run(() => this.PrintDiagnostics());
        }

        /// <summary>
        /// Sets the datetime of the device
        /// </summary>
        /// <returns>True if successful</returns>
        public virtual async Task<bool> SetDateTimeAsync(DateTime? date = default(DateTime?))
        {
            return await Task.Run(() => this.SetDateTime(date));
        }

        /// <summary>
        /// Gets the datetime of the device
        /// </summary>
        /// <returns>DateTime if successful</returns>
        public virtual async Task<DateTime> GetDateTimeAsync()
        {
            return await Task.Run(() => this.GetDateTime());
        }

        /// <summary>
        /// Prints a Daily report or a Z report
        /// </summary>
        /// <param name="isZReport">if set to <c>true</c> prints a Zreport, otherwise prints a PFreport(Display)</param>
        /// <returns></returns>
        public virtual async Task<FiscalResult> PrintDailyReportAsync(bool isZReport)
        {
            return await Task.Run(() => this.PrintDailyReport(isZReport));
        }

        /// <summary>
        /// Prints the fiscal receipt
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData">The print data.</param>
        /// <param name="supportedDocumentEnum">The supported document enum.</param>
        /// <returns></returns>
        public virtual async Task<FiscalResult> PrintFiscalReceiptAsync<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocumentsEnum = SupportedDocumentsEnum.Default) where T : ItemPrintData
        {
            // The generic type is passed explicitly so the derived driver's overload for the exact
            // item type is called on the worker thread.
            return await Task.Run(() => this.PrintFiscalReceipt<T>(printData, supportedDocumentsEnum));
        }

        /// <summary>
        /// Prints the non-fiscal receipt
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData">The print data.</param>
        /// <param name="supportedDocumentEnum">The supported document enum.</param>
        /// <returns></returns>
        public virtual async Task<FiscalResult> PrintNonFiscalReceiptAsync<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocumentsEnum = SupportedDocumentsEnum.Default) where T : ItemPrintData
        {
            return await Task.Run(() => this.PrintNonFiscalReceipt<T>(printData, supportedDocumentsEnum));
        }

        /// <summary>
        /// Prints the report.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData">The print data.</param>
        /// <param name="supportedDocuments">The supported documents.</param>
        /// <returns></returns>
        public virtual async Task PrintReportAsync<T>(ReportPrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default) where T : class
        {
            // Awaiting the Task.Run task rethrows any exception from PrintReport to the caller
            // instead of leaving it unobserved.
            await Task.Run(() => this.PrintReport(printData, supportedDocuments));
        }

        /// <summary>
        /// Prints the document
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData">The print data.</param>
        /// <param name="documents">The documents.</param>
        /// <returns></returns>
        public virtual async Task PrintDocumentAsync<T>(T printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default) where T : class, IUserIdentification
        {
            await Task.Run(() => this.PrintDocument(printData, supportedDocuments));
        }

        /// <summary>
        /// Prints the refund
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="refundData">The refund data.</param>
        /// <param name="supportedDocumentEnum">The supported document enum.</param>
        /// <returns></returns>
        public virtual async Task<FiscalResult> PrintRefundAsync<T>(RefundData<T> refundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default) where T : ItemPrintData
        {
            return await Task.Run(() => this.PrintRefund(refundData, supportedDocuments));
        }

        /// <summary>
        /// Gets the printer serial number
        /// </summary>
        /// <returns></returns>
        public virtual async Task<string> GetPrinterSerialNumberAsync()
        {
            return await Task.Run(() => this.GetPrinterSerialNumber());
        }

        /// <summary>
        /// Gets the printer firmware date
        /// </summary>
        /// <returns></returns>
        public virtual async Task<DateTime> GetPrinterFirmwareDateAsync()
        {
            return await Task.Run(() => this.GetPrinterFirmwareDate());
        }

        /// <summary>
        /// Gets the printer firmware version
        /// </summary>
        /// <returns></returns>
        public virtual async Task<string> GetPrinterFirmwareRevisionAsync()
        {
            return await Task.Run(() => this.GetPrinterFirmwareRevision());
        }

        /// <summary>
        /// Gets the fiscal memory number
        /// </summary>
        /// <returns></returns>
        public virtual async Task<string> GetPrinterFiscalMemoryNumberAsync()
        {
            return await Task.Run(() => this.GetPrinterFiscalMemoryNumber());
        }

        /// <summary>
        /// Prints the summary month report
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="enddate">The enddate.</param>
        /// <returns></returns>
        public virtual async Task<FiscalResult> PrintSummaryMonthReportAsync(DateTime startDate, DateTime endDate)
        {
            return await Task.Run(() => this.PrintSummaryMonthReport(startDate, endDate));
        }

        /// <summary>
        /// Service In/Out
        /// </summary>
        /// <param name="transferType"></param>
        /// <param name="amount"></param>
        /// <param name="clerkNumber"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public virtual async Task<FiscalResult> MoneyTransferAsync(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password)
        {
            return await Task.Run(() => this.MoneyTransfer(transferType, amount, clerkNumber, password));
        }

        /// <summary>
        /// Gets the journal.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <returns></returns>
        public virtual async Task<string[]> GetJournalAsync(DateTime startDate, DateTime endDate)
        {
            return await Task.Run(() => this.GetJournal(startDate, endDate));
        }
        #endregion

        #region LowLevel

        /// <summary>
        /// Prints a duplicate of the last printed document
        /// </summary>
        /// <returns></returns>
        public abstract FiscalResult PrintDuplicate();

        /// <summary>
        /// Prints the diagnostic information of the device
        /// </summary>
        /// <returns>True if successful</returns>
        public abstract bool PrintDiagnostics();

        /// <summary>
        /// Sets the datetime of the device
        /// </summary>
        /// <returns>True if successful</returns>
        public abstract bool SetDateTime(DateTime? date = default(DateTime?));

        /// <summary>
        /// Gets the datetime of the device
        /// </summary>
        /// <returns>DateTime if successful</returns>
        public abstract DateTime GetDateTime();

        /// <summary>
        /// Prints a Daily report or a Z report
        /// </summary>
        /// <param name="isZReport">if set to <c>true</c> prints a Zreport, otherwise prints a PFreport(Display)</param>
        /// <returns></returns>
        public abstract FiscalResult PrintDailyReport(bool isZReport);

        /// <summary>
        /// Prints the fiscal receipt
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData">The print data.</param>
        /// <param name="documentType">Type of the document.</param>
        /// <returns></returns>
        public abstract FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default) where T : ItemPrintData;

        /// <summary>
        /// Prints the non-fiscal receipt
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData">The print data.</param>
        /// <param name="documentType">Type of the document.</param>
        /// <returns></returns>
        public abstract FiscalResult PrintNonFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocumentsEnum = SupportedDocumentsEnum.Default) where T : ItemPrintData;

        /// <summary>
        /// Prints the report.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData">The print data.</param>
        /// <param name="supportedDocuments">The supported documents.</param>
        public abstract void PrintReport<T>(ReportPrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default) where T : class;

        /// <summary>
        /// Prints the document
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData">The print data.</param>
        public abstract void PrintDocument<T>(T printData, SupportedDocumentsEnum documentsEnum = SupportedDocumentsEnum.Default) where T : class, IUserIdentification;

        /// <summary>
        /// Prints the refund
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="refundData">The refund data.</param>
        /// <param name="documentType">Type of the document.</param>
        /// <returns></returns>
        public abstract FiscalResult PrintRefund<T>(RefundData<T> refundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default) where T : ItemPrintData;

        /// <summary>
        /// Gets the printer serial number
        /// </summary>
        /// <returns></returns>
        public abstract string GetPrinterSerialNumber();

        /// <summary>
        /// Gets the printer firmware date
        /// </summary>
        /// <returns></returns>
        public abstract DateTime GetPrinterFirmwareDate();

        /// <summary>
        /// Gets the printer firmware version
        /// </summary>
        /// <returns></returns>
        public abstract string GetPrinterFirmwareRevision();

        /// <summary>
        /// Gets the fiscal memory number
        /// </summary>
        /// <returns></returns>
        public abstract string GetPrinterFiscalMemoryNumber();

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Печат на обобщен месечен отчет за период
        /// </summary>
        /// <returns></returns>
        public abstract FiscalResult PrintSummaryMonthReport(DateTime startDate, DateTime endDate);

        /// <summary>
        /// Внасяне изтегляне на пари от кешади 
        /// </summary>
        /// <param name="transferType"></param>
        /// <param name="amount"></param>
        /// <param name="clerkNumber"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public abstract FiscalResult MoneyTransfer(MoneyTransferEnum transferType,
            decimal amount, string clerkNumber, string password);

        /// <summary>
        /// Рапорт за електронно КЛЕН 
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public abstract string[] GetJournal(DateTime startDate, DateTime endDate);

        /// <summary>
        /// Инициализиране на принтерът с настройките за  сериен или  TCP порт , Payment ,скоростта ...
        /// </summary>
        /// <returns></returns>
        protected abstract bool Initialize();

        /// <summary>
        /// Метод със параметър за инициализиране на устрйствата - 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        protected abstract bool InitializeProperti<Value>(Value value);

        #region Printer APP Devlopment LOG
        /// <summary>
        /// Метод за асинхронно записване на device log- /app log/ за параллелните задачи  /methods/ извършване от обекта в printer service 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="comment">Име на метод , който се извършва в отделен thread/task/ <see cref="Task.Run(new Action(()=> {}))"/></param>
        /// <param name="parameters">Информация  , която се изпраща и получава в commnication за конкретния метод в device log</param>
        /// <param name="communication">Начин за комуникация от гледна точка записване в device_log (TX,RX)</param>
        public void StartedTask<T>(String comment, T parameters, TypeCommunicationEnum? communication = null)
        {
            // Структура , която да държи данните за запис в device log
            var structBuffer = new StructMessage<T>(comment, numTread++, parameters, communication);

            // ПАРАЛЕЛНО: запис в device log в отделна задача
            task.Add(Task.Run(() => SendToDeviceLog<T>(commonApplicationMonitor, structBuffer)));
        }

        /// <summary>
        /// Метод за запис на device log статура за единичен thread
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="commonServiceMonitor">Синглетон за функционалност device log</param>
        /// <param name="mystruct">Структура /метод/ за запис в device log</param>
        private static void SendToDeviceLog<T>(CommonServiceMonitor commonServiceMonitor, StructMessage<T> mystruct)
        {
            // Any exception from the device log writer is swallowed, so a failing log write never
            // surfaces to the printing call, and the entry is simply lost.
            try
            {
                //Записваме в device log за единичен frame info за tx and rx 
                commonServiceMonitor.DeviceLogCommunication<T>(methodName: mystruct.name
                                                                                     , number: mystruct.index
                                                                                     , message: mystruct.message
                                                                                     , typeCommunication: mystruct.type);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Метод за приключване на всички асинхронни задачи - записване device log файлове
        /// </summary>
        public void WaitEndAllTask()
        {
            // Изчакай всички задачи  - асинхронен метод за device log  
            Task.WaitAll(task.ToArray());

            // Съобщение за завършващият процес на device log
            string messageCreateFile = string.Empty;

            // Текст който да се покаже в съобщение 
            string[] infomation = new string[0];

            // Записване на файлове в device log
            this.commonApplicationMonitor.CreateFile(out messageCreateFile , out infomation);

            // Визуализация на съобщението за device log
            this.warningVisualizer.Invoke(messageCreateFile, infomation);
        }
        #endregion
        #endregion
    }
}
