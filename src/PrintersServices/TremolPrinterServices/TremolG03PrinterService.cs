/*
 * Tremol G03 fiscal service that overrides fiscal receipts, daily reports and the status check. A
 * fiscal receipt connects, sets the clock, resolves the serial number and predicts the receipt
 * number. It then opens the document and writes its content in a country-specific order before
 * paying and closing. Header and footer text comes from a PrintTemplateHelper buffer filtered by
 * semantic role and position, while items go through the command generator. The receipt and report
 * paths share LastCommandResult and LastStatus, and GetPrinterStatus keeps asking the user to act
 * until the printer stops requesting it.
 */
using System;
using System.Linq;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators;
using Common.Enums;
using PrinterService.Helpers;

namespace PrinterService.PrintersServices.TremolPrinterServices
{
    class TremolG03PrinterService : TremolFiscalPrinterService
    {
        public TremolG03PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new TremolG03PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                  communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }


        public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            if (supportedDocuments == SupportedDocumentsEnum.Default)
                supportedDocuments = SupportedDocumentsEnum.FiscalReceipt;
            _FiscalDevicePassword = printData.UserPassword;
            // The as-cast yields null when T is not ItemPrintData. The line width comes from the
            // command generator.
            _printTemplate = new Helpers.SystemPrinters.PrintTemplateHelper(commandGenerator.VATGroups, printData as PrintData<ItemPrintData>, _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);
            // Connect comes before every printer query. Setting the clock must succeed before any
            // document is opened, otherwise the receipt is aborted.
            Connect();
            if (!SetDateTime(null))
            {
                throw new Models.Exceptions.CommandCanNotBeExcutedException(LastCommandResult, Common.Resources.LocalizationService.GetValue("strCanNotSetDateTime"));
            }
            // A serial number supplied by the caller is kept. Otherwise it is read from the
            // printer, and a value that is still blank stops the receipt before anything is
            // opened.
            if (string.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
            {
                printData.SerialDeviceNumber = GetPrinterSerialNumber();
                if (string.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
                {
                    throw new Models.Exceptions.CommandCanNotBeExcutedException(LastCommandResult, Common.Resources.LocalizationService.GetValue("strCanNotGetSerialDeviceNumber"));
                }

            }
            // The receipt number is predicted as the last printed document number plus one, read
            // before the document opens. For example, a last number of 1234 gives 1235.
            _fiscalResult = new FiscalResult
            {
                DeviceNumber = printData.SerialDeviceNumber,
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                TotalReceipt=printData.Total,
            };
            OpenFiscalDocument(printData.UserNumber, printData.UserPassword, printData.UnicOperationNumber);             
                      
            switch (supportedCountriesEnum)
            {
                case SupportedCountriesEnum.Bulgaria:
                    // Bulgarian receipts write header prefix lines, then header postfix lines,
                    // then items, then footer prefix lines, subtotal and payment, and finally
                    // footer postfix lines. Footer postfix text therefore prints after the
                    // payment.
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PreFix))
                    {//Ако има хедър от бъфера го принтира като текст 
                        WriteFiscalLine(item.Text);
                    }
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PostFix))
                    {//Ако има хедър от бъфера го принтира като текст 
                        WriteFiscalLine(item.Text);
                    }
                    AddDeteailToFiscalReceipt(printData.Items);

                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PreFix))
                    {
                        WriteFiscalLine(item.Text);
                    }

                    // A null calculated discount is sent as 0.
                    SubTotal(printData.DiscountValueCalculated ?? 0);
                    FiscalPayment(printData.TotalAmounts.ToArray());                    
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PostFix))
                    {
                        WriteFiscalLine(item.Text);
                    }
                    break;
                case SupportedCountriesEnum.Macedonia:
                    // Macedonian items are sent one at a time, using only the first command the
                    // generator returns for each item. No header or footer text is written.
                    foreach (var item in printData.Items)
                    {
                        QueryPrinter(commandGenerator.GenericPrinterCommand<PrinterCommandsEnum, T>(PrinterCommandsEnum.AddItemToFiscalDocument, item)[0]);
                    }
                    break;
                // Any other country writes no items and no text here, and goes straight to
                // subtotal and payment.
                default:
                    break;
            }

            // The other countries are paid here; the Bulgarian branch has paid already.
            if (supportedCountriesEnum != SupportedCountriesEnum.Bulgaria)
            {
                SubTotal(printData.DiscountValueCalculated ?? 0);
                FiscalPayment(printData.TotalAmounts.ToArray());
            }
            // The document is closed before sales are recorded, so an exception in any earlier
            // step leaves pay memory unchanged.
            CloseFiscalDocument();
            // The "as" cast yields null when T is not ItemPrintData.
            PayMemoryHelper.AddItemsSale(printData as PrintData<ItemPrintData>);
            return _fiscalResult;
        }

        /// <summary>
        /// Runs an X or Z report only when GetPrinterStatus allows a daily report. Otherwise it
        /// returns null without sending the report command.
        /// </summary>
        public override FiscalResult PrintDailyReport(bool isZReport)
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.DailyReport))
            {
                // Serial number, fiscal memory number and next document number are read before the
                // report command, so they describe the printer just before the report.
                FiscalResult currentFR = new FiscalResult()
                {
                    DeviceNumber = GetPrinterSerialNumber(),
                    FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                    ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                    DocumentDateTime = DateTime.Now
                };
                // Only the first generated command is sent. A non-empty error message in the
                // returned status becomes an exception.
                LastCommandResult = QueryPrinter(commandGenerator.DailyReport(isZReport)[0]);
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new PrinterService.Models.Exceptions.CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
                return currentFR;
            }
            return null;
        }

        /// <summary>
        /// Reads the status bytes and returns false when the command cannot run, leaving the
        /// reasons in lastStopMessages. If the printer needs action, it asks the user and re-reads
        /// the status. It throws on a status error, shows any warnings through warningVisualizer,
        /// and returns true.
        /// </summary>
        protected override bool GetPrinterStatus(PrinterCommandsEnum command)
        {
            IStatusObject tempStatus;
            LastCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
            LastStatus = tempStatus = LastCommandResult.Status;
            if (!tempStatus.CanExecuteCommand(command, out lastStopMessages))
            {
                return false;
            }
            if (LastStatus.NeedUserInteraction(command, out lastInteractionMessages))
            {
                // Each pass re-reads the status after the user confirms. A refusal throws, so the
                // loop ends only when the printer no longer asks for action or the user declines.
                do
                {
                    if (!userInterventionRequired(Common.Resources.LocalizationService.GetValue("strWarning"), LastInteractionMessages))
                    {
                        throw new Models.Exceptions.UserInterventionRequiredException(LastCommandResult, Common.Resources.LocalizationService.GetValue("strUserInterventionRequired"));
                    }
                    LastCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
                    LastStatus = tempStatus = LastCommandResult.Status;
                }
                while (tempStatus.NeedUserInteraction(command, out lastInteractionMessages));
            }

            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                // The status error message is used as the localization key for the exception text.
                throw new PrinterService.Models.Exceptions.CommandCanNotBeExcutedException(LastCommandResult, Common.Resources.LocalizationService.GetValue(LastStatus.ErrorMessage));
            }

            if (LastStatus.HasWarnings(command, out lastWarningMessages))
            {
                warningVisualizer(Common.Resources.LocalizationService.GetValue("strWarning"), LastWarningMessages);
            }

            return true;
        }


    }
}
