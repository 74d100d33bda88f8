/*
 * Prints sale receipts, refunds, non-fiscal receipts and daily reports on a fiscal printer by
 * sending commands built by PortFKZFiscalPrinterCommandsGenerator through the inherited
 * QueryPrinter. Each print method first builds a PrintTemplateHelper from the print data and the
 * template chosen for the document type. It then connects, opens the document, writes header
 * lines, item details, footer prefix lines, totals, footer postfix lines, and closes the document.
 * The print methods store _printData and openReciptModel in fields, and OpenFiscalDocument,
 * CheckDFRNeeded and Check24hBlock read those fields later in the same call chain.
 * LastCommandResult and LastStatus are overwritten by almost every step and hold the state that
 * the error checks inspect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrinterService.Models;
using PrinterService.Models.GenericCommand;
using PrinterService.Interfaces;
using PrinterService.BaseCommandsGenerators;
using Common.Interfaces;
using PrinterService.Enums;
using Common.Resources;
using PrinterService.Models.Exceptions;
using PrinterService.Helpers;
using PrinterService.Helpers.SystemPrinters;

namespace PrinterService.BasePrinterServices
{
    /// <summary>
    /// ПФЗ 
    /// </summary>
    internal class PortFKZFiscalPrinterService : DatecsXFiscalPrinterServices
    {
        #region Fields

        /// <summary>
        /// Set by each print method with an `as` cast to PrintData&lt;ItemPrintData&gt;, so it is
        /// null for any other item type. CheckDFRNeeded and the code that builds openReciptModel
        /// read it.
        /// </summary>
        PrintData<ItemPrintData> _printData;
        /// <summary>
        /// Информация для фискализации документа
        /// </summary>
        private OpenReceiptModel openReciptModel = new OpenReceiptModel();

        #endregion
        #region Constructors

        /// <summary>
        /// Конструктор типового класса
        /// </summary>
        /// <param name="encoding"></param>
        /// <param name="communicator"></param>
        /// <param name="userInterventionRequired"></param>
        /// <param name="warningVisualizer"></param>
        /// <param name="mandatoryProperty"></param>
        public PortFKZFiscalPrinterService
            (
                EncodingEnum encoding,
                ICommunicator communicator,
                Func<string, string[], bool> userInterventionRequired,
                Action<string, string[]> warningVisualizer,
                IMandatoryPropertyPrinterService mandatoryProperty
            )
            : base
                    (
                        new PortFKZFiscalPrinterCommandsGenerator
                        (
                            new BasePropertyCommandGenerator
                            (
                                    encoding,
                                    mandatoryProperty.selectedSettings.SupportedCountriesEnum,
                                    null
                            )
                        ),
                        communicator,
                        userInterventionRequired,
                        warningVisualizer,
                        mandatoryProperty
                    )
        {
        }
        #endregion
        #region BaseMethods

        /// <summary>
        /// Виртуальный метод, печати фискального чека
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData"></param>
        /// <param name="supportedDocumentsEnum"></param>
        /// <returns></returns>
        public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocumentsEnum)
        {
            // Default is replaced by FiscalReceipt, and that value is the key used to pick the
            // template from TemplateСollection.
            if (supportedDocumentsEnum == SupportedDocumentsEnum.Default)
                supportedDocumentsEnum = SupportedDocumentsEnum.FiscalReceipt;
            _printData = printData as PrintData<ItemPrintData>;
            // The template is built before any printer I/O, using the generator's VAT groups and
            // non-fiscal line length, so header, footer and detail lines are known before the
            // document is opened.
            _printTemplate = new PrintTemplateHelper(
                commandGenerator.VATGroups,
                printData as PrintData<ItemPrintData>,
                _mandatoryProperty.TemplateСollection[supportedDocumentsEnum],
                commandGenerator.NonFiscalLineLenght);
            // The clock is set before anything is printed, and failing to set it aborts the whole
            // receipt.
            Connect();
            if (!SetDateTime(null))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotSetDateTime"));
            }
            // The serial number is queried only when the caller left it blank, and the value found
            // is written back into printData for later use.
            if (string.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
            {
                printData.SerialDeviceNumber = GetPrinterSerialNumber();
                if (string.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotGetSerialDeviceNumber"));
                }
            }
            // The receipt number is read once the document is open, after any forced Z report or
            // DFR document that opening prints.
            _fiscalResult = new FiscalResult
            {
                DeviceNumber = printData.SerialDeviceNumber,
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                TotalReceipt = printData.Total,
                DocumentDateTime = DateTime.Now
            };

            if (string.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
            {
                printData.SerialDeviceNumber = GetPrinterSerialNumber();
                if (string.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotGetSerialDeviceNumber"));
                }
            }

            // OpenFiscalDocument sends this field rather than its own arguments, so the field must
            // be assigned before that call. ReceiptType 0 is used for sales, and PrintRefund sends
            // 1.
            openReciptModel = new OpenReceiptModel
            {
                UserCode = _printData.UserNumber,
                UserPassword = _printData.UserPassword,
                OperationNumber = _printData.OperationNumber,
                ReceiptType = 0
            };
            OpenFiscalDocument(
                openReciptModel.UserCode,
                openReciptModel.UserPassword,
                openReciptModel.OperationNumber.ToString(),
                false);
            // Example: if the printer reports 41 as the last printed document, this receipt is
            // recorded as 42.
            _fiscalResult.ReceiptNumber = GetLastPrintedDocumentNumber() + 1;

            // Header prefix lines are written before header postfix lines, and both are written
            // inside the open fiscal document.
            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PreFix))
            {
                WriteFiscalLine(line.Text);
            }
            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PostFix))
            {
                WriteFiscalLine(line.Text);
            }

            // Item i is paired with PrintableDetailText[i], so the template's detail list must
            // line up with Items by position.
            AddDeteailToFiscalReceipt(printData.Items);

            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PreFix))
            {
                WriteFiscalLine(line.Text);
            }

            // A subtotal command is sent only for a positive discount, and it must come after all
            // items and before payment.
            SubTotal(printData.DiscountValueCalculated);
            FiscalPayment(printData.TotalAmounts.ToArray());

            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PostFix))
            {
                WriteFiscalLine(line.Text);
            }

            // The document is closed only after the footer postfix lines, so those lines print
            // inside the receipt.
            CloseFiscalDocument(false);

            return _fiscalResult;
        }

        /// <summary>
        /// Виртуальный метод, печати детельной информации в фискальном чеке
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        protected override void AddDeteailToFiscalReceipt<T>(List<T> items)
        {
            // The index i addresses both items and _printTemplate.PrintableDetailText, so both
            // lists must have at least items.Count entries.
            for (int i = 0; i < items.Count; i++)
            {
                // Commentless items skip their prefix and postfix template lines here. The only
                // exception is the fake-item branch below.
                if (!items[i].IsCommentlessItem)
                {
                    foreach (var line in _printTemplate.PrintableDetailText[i].Where(x => x.PrintOrderEnum == PrintOrderEnum.PreFix))
                    {
                        WriteFiscalLine(line.Text);
                    }
                }
                // For a fake item the prefix lines are written in place of a sale command (unless
                // written above), so such an item puts no amount on the receipt, only text.
                if (items[i].IsFakeItem)
                {
                    // The filter includes items[i].IsCommentlessItem, so this loop writes lines
                    // only for fake items that are commentless. Other fake items already had their
                    // prefix lines written above.
                    foreach (var line in _printTemplate.PrintableDetailText[i].Where(x => items[i].IsCommentlessItem && x.PrintOrderEnum == PrintOrderEnum.PreFix))
                    {
                        WriteFiscalLine(line.Text);
                    }
                }
                else
                {
                    // Only the first command that the generator returns is sent. A null price or
                    // discount becomes 0, and the VAT group is taken by the item's VAT.Index
                    // position in VATGroups.
                    LastCommandResult = QueryPrinter(
                        commandGenerator.AddItemToFiscalDocument(
                            items[i].ItemName,
                                commandGenerator.VATGroups[items[i].VAT.Index],
                                items[i].SinglePrice.GetValueOrDefault(),
                                items[i].Quantity,
                                items[i].DiscountPercent.GetValueOrDefault()
                            ).First(), 0);
                    LastStatus = LastCommandResult.Status;

                    // Any error text on the sale reply stops the receipt before that item's
                    // postfix lines are printed.
                    if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                    {
                        throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                    }
                }
                if (!items[i].IsCommentlessItem)
                {
                    foreach (var line in _printTemplate.PrintableDetailText[i].Where(x => x.PrintOrderEnum == PrintOrderEnum.PostFix))
                    {
                        WriteFiscalLine(line.Text);
                    }
                }
                // This checks whichever command last stored LastCommandResult. For a fake item
                // that is not the sale command, because none was sent.
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Виртуальный метод, печати не фискального чека
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData"></param>
        /// <returns></returns>
        public override FiscalResult PrintNonFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments)
        {
            // Default is replaced by NonFiscalReceipt, and that value selects the template.
            if (supportedDocuments == SupportedDocumentsEnum.Default)
                supportedDocuments = SupportedDocumentsEnum.NonFiscalReceipt;
            _printData = printData as PrintData<ItemPrintData>;
            _printTemplate = new PrintTemplateHelper(
                commandGenerator.VATGroups,
                _printData,
                _mandatoryProperty.TemplateСollection[supportedDocuments],
                commandGenerator.NonFiscalLineLenght);
            // The result is built before Connect, and its receipt number is read before the
            // document opens. DeviceNumber is left empty and TotalReceipt is 0.
            FiscalResult fiscalResult = new FiscalResult
            {
                DeviceNumber = "",
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                TotalReceipt = 0,
                DocumentDateTime = DateTime.Now
            };
            // The user's password is stored in the inherited field before connecting.
            _FiscalDevicePassword = printData.UserPassword;
            Connect();
            SetDateTime(null);

            OpenNonFiscalDocument(printData.UserNumber, printData.UserPassword);

            // Every template line, including header and footer, goes out as a non-fiscal line. No
            // subtotal or payment is sent for this document.
            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PreFix))
            {
                WriteNonFiscalLine(line.Text);
            }

            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PostFix))
            {
                WriteNonFiscalLine(line.Text);
            }

            AddDeteailToNonFiscalReceipt(printData.Items);

            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PreFix))
            {
                WriteNonFiscalLine(line.Text);
            }
            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PostFix))
            {
                WriteNonFiscalLine(line.Text);
            }

            // Closing comes after the footer postfix lines, matching the order used on the fiscal
            // path.
            CloseNonFiscalDocument();

            return fiscalResult;
        }



        /// <summary>
        /// Метод проверки необходимости записи ДФР
        /// </summary>
        private void CheckDFRNeeded()
        {
            // The "DFR_needed" programming value is read first. Its second reply field decides
            // whether an extra document is opened.
            QueryPrinterResult responseQuery = QueryPrinter(commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.Programming, "DFR_needed").First(), 0);
            // When the reply has no error and field 1 is "0", an open command with ReceiptType 4
            // is sent. It is built from _printData, not from openReciptModel, so _printData must
            // already be set.
            if (responseQuery.Error == 0 && responseQuery[1] == "0")
                responseQuery = QueryPrinter(
                    commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.OpenFiscalDocument, new OpenReceiptModel()
                    {
                        UserCode = _printData.UserNumber,
                        UserPassword = _printData.UserPassword,
                        OperationNumber = _printData.OperationNumber,
                        ReceiptType = 4
                    }).First(), 0);
        }

        private void Check24hBlock()
        {
            DateTime nowPrinterDateTime = GetDateTime();
            // Field 1 of the "Block24h" reply is parsed with Convert.ToDateTime, which uses the
            // current culture. A value that does not parse throws FormatException.
            QueryPrinterResult queryResult = QueryPrinter(commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.Programming, "Block24h").First(), 0);
            DateTime after24hBlock = Convert.ToDateTime(queryResult[1]);
            // The printer value is compared with the local computer clock. Example: a reply of
            // 10:00 at a local time of 11:00 gives -3600 seconds, so the cash-out and Z-report
            // branch runs.
            if ((Convert.ToDateTime(queryResult[1]) - DateTime.Now).TotalSeconds < 0)
            {
                queryResult = QueryPrinter(commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.Programming, "AutoPaidOutBeforeZ").First(), 0);
                // The automatic cash-out runs only when the "AutoPaidOutBeforeZ" reply has no
                // error and field 1 is "0".
                if (queryResult.Error == 0 && queryResult[1] == "0")
                {
                    // A cash-out of 0 is sent to read the cash amount from reply field 1, which is
                    // parsed with invariant culture. Example: "125.50" leads to a second cash-out
                    // of 125.50, while "0" sends nothing more.
                    queryResult = QueryPrinter(commandGenerator.MoneyTransfer(MoneyTransferEnum.CashOut, 0, "", "").First(), 0);
                    if (Convert.ToDecimal(queryResult[1], System.Globalization.CultureInfo.InvariantCulture) > 0)
                    {
                        QueryPrinter(
                            commandGenerator.MoneyTransfer(
                                MoneyTransferEnum.CashOut,
                                Convert.ToDecimal(queryResult[1], System.Globalization.CultureInfo.InvariantCulture), "", "").First(), 0);
                    }
                }
                // A Z report is printed whenever the stored time has passed, whether or not money
                // was taken out.
                PrintDailyReport(true);
            }
        }
        /// <summary>
        /// Метод печати дневного отчета
        /// </summary>
        /// <param name="isZReport"></param>
        /// <returns></returns>
        public override FiscalResult PrintDailyReport(bool isZReport)
        {
            // The report is sent only when GetPrinterStatus allows DailyReport. Otherwise nothing
            // is printed and null is returned.
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.DailyReport))
            {
                // The device number, fiscal memory number and next document number are read before
                // the report is printed. The receipt number is the last printed number plus one.
                FiscalResult fiscalResult = new FiscalResult
                {
                    DeviceNumber = GetPrinterSerialNumber(),
                    FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                    ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                    DocumentDateTime = DateTime.Now
                };

                QueryPrinterResult responseQuery = QueryPrinter(commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.Programming, "AutoPaidOutBeforeZ").First(), 0);
                LastCommandResult = QueryPrinter(commandGenerator.DailyReport(isZReport).First(), 0);
                // Error text on the report reply throws, except when the error code is 110109,
                // which is let through and still returns the result.
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage) && LastCommandResult.Error != 110109)
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
                return fiscalResult;
            }
            return null;
        }

        /// <summary>
        /// Виртуальный метод, печати промежуточной суммы
        /// </summary>
        /// <param name="discount"></param>
        /// <returns></returns>
        protected override bool SubTotal(decimal? discount)
        {
            // A null discount is treated as 0.
            discount = discount == null ? 0 : discount;


            // Zero and negative discounts send nothing. The check below then sees the result of
            // the last command that stored LastCommandResult.
            if (discount > 0)
            {
                LastCommandResult = QueryPrinter(commandGenerator.PrintSubTotal(discount.Value).First(), 0);
            }

            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
            return false;
        }

        /// <summary>
        /// Виртуальный метод, получения фискального номера принтера
        /// </summary>
        /// <returns></returns>
        public override string GetPrinterFiscalMemoryNumber()
        {
            // The method connects itself, so callers such as PrintNonFiscalReceipt can use it
            // before their own Connect call.
            Connect();
            // The response is split on commas and field index 5 is returned, so a reply with fewer
            // than six fields throws IndexOutOfRangeException rather than returning an empty
            // number.
            LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFiscalMemoryNumber().First(), 0);
            // The whole reply buffer is decoded with the generator's encoding. Example: a reply of
            // "a,b,c,d,e,X" returns "X".
            return commandGenerator.Encoding.GetString(LastCommandResult.ResponseData, 0, LastCommandResult.ResponseData.Length).Split(',')[5];
        }

        #endregion
        #region SpecificMethods
        /// <summary>
        /// Метод фискализации документа
        /// </summary>
        /// <param name="clerkNumber"></param>
        /// <param name="password"></param>
        /// <param name="unicOperationNumber"></param>
        /// <param name="isInvoice"></param>
        protected override void OpenFiscalDocument(string clerkNumber, string password, string unicOperationNumber, bool isInvoice = false)
        {

            // The status is read first so that a document left open is cancelled before a new one
            // starts.
            LastCommandResult = QueryPrinter(commandGenerator.GetStatusBytes().First(), 0);
            LastStatus = LastCommandResult.Status;
            if (LastStatus.HasOpennedDocument)
            {
                CancelDocuments();
            }
            // Both checks may print a Z report or send an open command, so they run before the
            // status is read again below.
            Check24hBlock();
            CheckDFRNeeded();
            // The status is refreshed because the checks above may have changed printer state.
            LastCommandResult = QueryPrinter(commandGenerator.GetStatusBytes().First(), 0);
            LastStatus = LastCommandResult.Status;
            if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
            }
            // The operator is asked again each time the refreshed status still needs intervention.
            // A refusal ends the call with UserInterventionRequiredException.
            if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages))
            {
                do
                {
                    if (!userInterventionRequired.Invoke(LocalizationService.GetValue("strWarning"), LastInteractionMessages))
                    {
                        throw new UserInterventionRequiredException(LastCommandResult, LocalizationService.GetValue("strUserInterventionRequired"));
                    }
                    LastCommandResult = QueryPrinter(commandGenerator.GetStatusBytes().First(), 0);
                    LastStatus = LastCommandResult.Status;
                }
                while (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages));
            }

            commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.PrintClientInformation, "");
            // The open command carries openReciptModel, whose user, password, operation number and
            // receipt type were set by the calling print method.
            LastCommandResult = QueryPrinter(commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.OpenFiscalDocument, openReciptModel).First(), 0);
            LastStatus = LastCommandResult.Status;
            // Either a request for intervention or a refusal to run the command leads to the
            // recovery steps below.
            if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages)
                || !LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
            {
                if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages))
                {
                    if (!userInterventionRequired.Invoke(LocalizationService.GetValue("strWarning"), LastInteractionMessages))
                    {
                        throw new UserInterventionRequiredException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                    }
                    // After the operator confirms, a Z report is printed and the document
                    // is opened again with the same receipt model.
                    PrintDailyReport(true);
                    LastCommandResult = QueryPrinter(commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.OpenFiscalDocument, openReciptModel).First(), 0);
                    LastStatus = LastCommandResult.Status;
                }
                // The command is still refused after the optional retry, so opening cannot go on.
                if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                }
                // A required daily report is printed, then the open command is sent again; its
                // result is stored, so the error check below sees the retry's status.
                if (LastStatus.DailyReportNeeded)
                {
                    PrintDailyReport(true);
                    LastCommandResult = QueryPrinter(commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.OpenFiscalDocument, openReciptModel).First(), 0);
                    LastStatus = LastCommandResult.Status;
                }
            }


            // The final check sees the last stored reply, which is the first open attempt or one
            // of the retries above.
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
            // Warnings are only shown to the operator and do not stop the document.
            if (LastStatus.HasWarnings(PrinterCommandsEnum.OpenFiscalDocument, out lastWarningMessages))
            {
                warningVisualizer.Invoke(LocalizationService.GetValue("strWarning"), LastWarningMessages);
            }

        }

        /// <summary>
        /// Метод печати возвратной квитанци
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="refundData"></param>
        /// <param name="supportedDocuments"></param>
        /// <returns></returns>
        public override FiscalResult PrintRefund<T>(RefundData<T> refundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {

            // _printData is taken from refundData so that openReciptModel and CheckDFRNeeded can
            // read the refund's user data.
            _printData = refundData as PrintData<ItemPrintData>;
            // Default is replaced by Refund, and that value selects the refund template.
            if (supportedDocuments == SupportedDocumentsEnum.Default)
                supportedDocuments = SupportedDocumentsEnum.Refund;
            _printTemplate = new PrintTemplateHelper(
                commandGenerator.VATGroups,
                refundData as RefundData<ItemPrintData>,
                _mandatoryProperty.TemplateСollection[supportedDocuments],
                commandGenerator.NonFiscalLineLenght);
            Connect();
            SetDateTime(null);
            // DeviceNumber is copied from refundData now and replaced below if the serial number
            // has to be fetched from the printer.
            FiscalResult fiscalResult = new FiscalResult
            {
                DeviceNumber = refundData.SerialDeviceNumber,
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                TotalReceipt = refundData.Total,
                DocumentDateTime = DateTime.Now
            };
            // A blank serial number is fetched from the printer. If that also comes back blank,
            // the refund is aborted before a document is opened.
            if (String.IsNullOrWhiteSpace(refundData.SerialDeviceNumber))
            {
                refundData.SerialDeviceNumber = GetPrinterSerialNumber();
                if (String.IsNullOrWhiteSpace(refundData.SerialDeviceNumber))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotGetSerialDeviceNumber"));
                }
                fiscalResult.DeviceNumber = refundData.SerialDeviceNumber;
            }

            // ReceiptType 1 is what the refund path sends in the open command, where sales send 0.
            openReciptModel = new OpenReceiptModel
            {
                UserCode = _printData.UserNumber,
                UserPassword = _printData.UserPassword,
                OperationNumber = _printData.OperationNumber,
                ReceiptType = 1
            };
            OpenFiscalDocument(
                openReciptModel.UserCode,
                openReciptModel.UserPassword,
                openReciptModel.OperationNumber.ToString(),
                false);
            fiscalResult.ReceiptNumber = GetLastPrintedDocumentNumber() + 1;   // after any forced Z report

            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PreFix))
            {
                WriteFiscalLine(line.Text);
            }
            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PostFix))
            {
                WriteFiscalLine(line.Text);
            }

            // Refund items go through the same detail logic as sales, including the fake-item and
            // commentless rules.
            AddDeteailToFiscalReceipt(refundData.Items);
            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PreFix))
            {
                WriteFiscalLine(line.Text);
            }

            // No subtotal is sent for refunds. A false result from the payment step aborts the
            // refund before the footer postfix lines and before the document is closed.
            if (!FiscalPayment(refundData.TotalAmounts.ToArray()))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
            }

            foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PostFix))
            {
                WriteFiscalLine(line.Text);
            }
            // The refund document is closed only after all footer lines have been written.
            CloseFiscalDocument(false);

            return fiscalResult;
        }

        #endregion
    }
}
