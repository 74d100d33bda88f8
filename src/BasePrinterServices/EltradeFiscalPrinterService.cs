/*
 * Implements the printer-facing steps of a fiscal receipt for Eltrade devices on top of
 * BasePrinterService. Every command method sends only the first generated command through
 * QueryPrinter. QueryPrinter resends on a 0x15 reply, skips leading 0x16 bytes, keeps reading
 * until the reply ends in 0x03, and builds the status from the six bytes after the first 0x04.
 * Open, payment and close store their reply in LastCommandResult, and some also store LastStatus.
 * They turn a non-empty status error message into CommandCanNotBeExcutedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using Common.Enums;
using Common.Exceptions;
using Common.Interfaces;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.BasePrinterServices
{
    abstract class EltradeFiscalPrinterService : BasePrinterService
    {
        /// <summary>
        /// Passes every dependency to the base unchanged. OpenFiscalDocument uses the intervention
        /// callback's Boolean result to decide whether to go on or throw.
        /// </summary>
        protected EltradeFiscalPrinterService(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], Boolean> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        public override int MaxResponseLength
        {
            get
            {
                return 235;
            }
        }

        public override int MaxCommandLength
        {
            get
            {
                return 223;
            }
        }

        public override int MaxCommandDataLength
        {
            get
            {
                return 213;
            }
        }

        /// <summary>
        /// Only one pattern is offered: day, month and two-digit year with a dash, then a 24-hour
        /// time with seconds.
        /// </summary>
        public override string[] DateTimeFormats { get { return new string[] { "dd-MM-yy HH:mm:ss" }; } }

        /// <summary>
        /// Null, empty or whitespace-only text sends a paper feed instead of a text line. Only the
        /// first command of the generated sequence is sent.
        /// </summary>
        protected override void WriteNonFiscalLine(string text = null)
        {
            QueryPrinter(string.IsNullOrWhiteSpace(text) ? commandGenerator.MovePaper().First() : commandGenerator.WriteNonFiscalLine(text).First());
        }

        protected override ulong GetLastPrintedDocumentNumber()
        {
            // The reply data is read as decimal text. For example, the bytes of "1234" give 1234.
            var queryResult = QueryPrinter(commandGenerator.GetNumberOfLastPrintedDocument().First());
            UInt64 result;
            if (UInt64.TryParse(commandGenerator.Encoding.GetString(queryResult.ResponseData, 0, queryResult.ResponseData.Length), out result))
            {
                return result;
            }
            else if (!string.IsNullOrEmpty(queryResult.Status.ErrorMessage)) 
            {
                throw new Models.Exceptions.CommandCanNotBeExcutedException(queryResult, queryResult.Status.ErrorMessage);
            }
            else
            {
                return 0;
            }
        }

        protected override void CloseFiscalDocument(bool emergency = false)
        {
            // The reply is stored before checking, so callers can inspect LastCommandResult even
            // when this throws.
            LastCommandResult = QueryPrinter(commandGenerator.CloseFiscalDocument().First());

            // With emergency set, a printer error is kept in LastCommandResult but not thrown.
            var shouldThrow = !emergency && !string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage);
            if (shouldThrow)
            {
                throw new Models.Exceptions.CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
        }

        protected override void WriteFiscalLine(string text = null)
        {
            QueryPrinter(string.IsNullOrWhiteSpace(text) ? commandGenerator.MovePaper().First() : commandGenerator.WriteFiscalLine(text).First());
        }
        /// <summary>
        /// The returned result holds the sent command, the whole framed reply, the data slice and
        /// the parsed status.
        /// </summary>
        protected override Models.QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            WriteCommand(command);

            var response = new List<byte>(Read());
            // The loop resends at most twice, once per 0x15 reply; a 0x15 reply to the second resend
            // throws.
            for (int i = 0; i < 3; i++)
            {
                if (response[0] == 0x15 && i < 2)
                {
                    WriteCommand(command);

                    response = new List<byte>(Read());
                }
                else
                {
                    if (response[0] == 0x15)
                    {
                        throw new CommunicationException(CommunicationStatusEnum.CommandCanNotBeExecuted);
                    }
                    break;
                }
            }
            // Leading 0x16 bytes are dropped one by one. If that empties the list, a fresh chunk
            // is read and the check repeats on it.
            while (response[0] == 0x16)
            {
                response.RemoveAt(0);

                if (response.Count < 1)
                {
                    response = new List<byte>(Read());
                }
            }
            // Chunks are appended until the last byte is 0x03, so a reply split across several
            // reads is joined into one frame.
            while (response[response.Count -1] != 0x03)
            {
                var t = new List<byte>(Read());
                t.ForEach(x => response.Add(x));
            }

            // The data length comes from the second byte minus 0x2B. For example, 0x30 gives 5,
            // and the data is then bytes 4 to 8 of the frame.
            int lenght = response[1];
            lenght -= 0x2B;

            // The six bytes following the first 0x04 are padded with two zero bytes to eight for
            // the status object.
            var status = new Models.EltradeFiscalStatusObject(new byte[] { response[response.IndexOf(0x04) + 1], response[response.IndexOf(0x04) + 2], response[response.IndexOf(0x04) + 3], response[response.IndexOf(0x04) + 4], response[response.IndexOf(0x04) + 5], response[response.IndexOf(0x04) + 6], 0, 0 });

            StartedTask("Read", response.ToArray(), TypeCommunicationEnum.Receive);
            return new Models.QueryPrinterResult(new byte[][] { command }, response.ToArray(), response.GetRange(4, lenght).ToArray(), status, commandGenerator);
        }
        protected override Boolean FiscalPayment(params Helpers.TotalPrintHelper[] totals)
        {
            // When the status check fails, no payment is sent and false is returned.
            if (GetPrinterStatus(PrinterCommandsEnum.FiscalPayment))
            {
                // A null array is replaced by a single zero payment, so at least one payment
                // command is always sent.
                if (totals == null)
                    totals = new Helpers.TotalPrintHelper[] { Helpers.TotalPrintHelper.GetZeroPayment() };

                foreach (var total in totals)
                {
                    // Totals are sent in array order. The first refused one ends the loop by
                    // throwing.
                    LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.FiscalPayment(total.PaymentType, total.PaidАmount).First())).Status;

                    // A refused payment cancels the receipt before throwing so that no document
                    // is left open.
                    if (LastStatus is Models.EltradeFiscalStatusObject s && s.States.Any(a => a == Enums.EltradeStateEnum.CommandIsNotSupportedInCurrentFiscalMode))
                    {
                        var exresult = LastCommandResult;
                        CancelFiscalDocument();
                        throw new Models.Exceptions.CommandCanNotBeExcutedException(exresult, LocalizationService.GetValue("strNotEnoughMoney"));
                    }
                }
                return true;
            }
            return false;
        }

        protected override void OpenFiscalDocument(string clerkNumber, string password, string unicOperationNumber, bool isInvoice = false)
        {
            LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.OpenFiscalDocument(clerkNumber, password, unicOperationNumber).First())).Status;

            // Both checks also fill the message arrays that are later passed to the callbacks.
            if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages) || !LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
            {
                if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages))
                {
                    // Declining the intervention aborts with an exception. Accepting leads to a
                    // daily report and a second open attempt.
                    if (!userInterventionRequired(LocalizationService.GetValue("strWarning"), LastInteractionMessages))
                        throw new Models.Exceptions.UserInterventionRequiredException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));

                    PrintDailyReport(true);

                    LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.OpenFiscalDocument(clerkNumber, password, unicOperationNumber).First())).Status;
                }
                // The status checked here comes from the latest open attempt, which may be the
                // retry.
                if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
                    throw new Models.Exceptions.CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                else if (LastStatus.DailyReportNeeded)
                {
                    // A required daily report is printed, and the document is opened once more.
                    PrintDailyReport(true);
                    LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.OpenFiscalDocument(clerkNumber, password, unicOperationNumber).First())).Status;
                }
            }

            // After all retries, any error message still in the last reply's status aborts the
            // open.
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                throw new Models.Exceptions.CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);

            // Warnings do not stop the open. They are only shown through the visualizer.
            if (LastStatus.HasWarnings(PrinterCommandsEnum.OpenFiscalDocument, out lastWarningMessages))
            {
                warningVisualizer(LocalizationService.GetValue("strWarning"), LastWarningMessages);
            }
        }

        public override String GetPrinterSerialNumber()
        {
            LastCommandResult = QueryPrinter(commandGenerator.GetPrinterSerialNumber().First());
            // The reply is comma-separated, and the serial number is field index 5. For example,
            // "a,b,c,d,e,S,F" gives "S".
            return commandGenerator.Encoding.GetString(LastCommandResult.ResponseData, 0, LastCommandResult.ResponseData.Length).Split(',')[5];
        }

        public override String GetPrinterFiscalMemoryNumber()
        {
            // Unlike GetPrinterSerialNumber, this connects first. It reuses the same query, taking
            // field index 6 ("F" in the example above).
            Connect();
            LastCommandResult = QueryPrinter(commandGenerator.GetPrinterSerialNumber().First());
            return commandGenerator.Encoding.GetString(LastCommandResult.ResponseData, 0, LastCommandResult.ResponseData.Length).Split(',')[6];
        }
    }
}
