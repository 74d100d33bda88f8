/*
 * Adapts BasePrinterService to Datecs fiscal printers, with their own size limits and timeouts and
 * a QueryPrinter that retries a failed first read. Each exchange writes a command and resends it
 * after a read exception or NACK replies. It then strips leading 22 bytes, reads until ETX and
 * cuts the reply at its first byte equal to 1 before extracting the data and a
 * DatecsFiscalStatusObject. The reply is kept in the response field, so each query replaces the
 * previous one. The payment, closing, document-number and firmware methods send commandGenerator
 * output through QueryPrinter, and a non-empty status ErrorMessage is turned into
 * CommandCanNotBeExcutedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Common.Enums;
using Common.Exceptions;
using Common.Interfaces;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;
#pragma warning disable IDE1006

namespace PrinterService.BasePrinterServices
{
    internal abstract class DatecsFiscalPrinterServices : BasePrinterService
    {
        private List<Byte> response = new List<Byte>(); 
        protected DatecsFiscalPrinterServices(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }

        public override bool ThrowCommunicationException => false;

        public override int MaxResponseLength => 235;

        public override int MaxCommandLength => 223;

        public override int MaxCommandDataLength => 213;

        public override string[] DateTimeFormats => new string[] { "dd-MM-yy HH:mm:ss" };

        public override int CommunicationTimeout
        {
            get
            {
                // Only COM connections get 1000; other connection types use the base timeout.
                switch (communicator.ConnectionType)
                {
                    case SupportedCommunicationEnum.COM:
                        return 1000;
                }

                return base.CommunicationTimeout;
            }
        }

        protected override int TimeOutSeconds => 200;

        protected override void WriteNonFiscalLine(string text = null)
        {
            QueryPrinter(string.IsNullOrWhiteSpace(text) ? commandGenerator.MovePaper()[0] : commandGenerator.WriteNonFiscalLine(text)[0]);
        }

        /// <summary>
        /// The document number is the whole data part of the reply, decoded with the generator's
        /// encoding. Text that does not parse as a ulong returns 0, unless the status carries an
        /// error message, which is thrown instead.
        /// </summary>
        protected override ulong GetLastPrintedDocumentNumber()
        {
            QueryPrinterResult reuslt = QueryPrinter(commandGenerator.GetNumberOfLastPrintedDocument()[0]);

            if (ulong.TryParse(commandGenerator.Encoding.GetString(reuslt.ResponseData, 0, reuslt.ResponseData.Length), out ulong number))
            {
                return number;
            }
            else
            {
                if (!String.IsNullOrEmpty(reuslt.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(reuslt, reuslt.Status.ErrorMessage);
                }
                return 0;
            }
        }

        protected override void CloseFiscalDocument(bool emergency = false)
        {
            LastCommandResult = QueryPrinter(commandGenerator.CloseFiscalDocument()[0]);

            // With emergency set, the reply's error message is not checked and the method returns
            // normally.
            if (!emergency && !string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
        }

        protected override void WriteFiscalLine(string text = null)
        {
            QueryPrinter(string.IsNullOrWhiteSpace(text) ? commandGenerator.MovePaper()[0] : commandGenerator.WriteFiscalLine(text)[0]);
        }

        /// <summary>
        /// A failed first read is retried: any exception from Read leads to a 50 ms pause, a
        /// resend, another 50 ms pause and a second read, whose exception is not caught.
        /// extendedTimeOutMilliseconds is not used here.
        /// </summary>
        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            WriteCommand(command);
            try
            {
                response = new List<Byte>(Read());
            }
            catch (Exception)
            {
                using (EventWaitHandle mre = new ManualResetEvent(false))
                {
                    mre.WaitOne(TimeSpan.FromMilliseconds(50));
                }
                WriteCommand(command);

                using (EventWaitHandle mre = new ManualResetEvent(false))
                {
                    mre.WaitOne(TimeSpan.FromMilliseconds(50));
                }
                response = new List<Byte>(Read());
            }

            // Up to two resends after NACK; a NACK to the second resend throws.
            for (int i = 0; i < 3; i++)
            {
                if (response[0] == StopSequence.NACK && i < 2)
                {
                    WriteCommand(command);
                    response = new List<Byte>(Read());
                }
                else if (response[0] == StopSequence.NACK)
                {
                    throw new CommunicationException(CommunicationStatusEnum.Communication_Error);
                }
                else
                {
                    break;
                }

            }

            // Leading 22 bytes are stripped; if that empties the list, the code waits 60 ms and
            // reads again.
            while (response[0] == 22)
            {
                response.RemoveAt(0);
                if (response.Count < 1)
                {
                    using (EventWaitHandle mre = new ManualResetEvent(false))
                    {
                        mre.WaitOne(TimeSpan.FromMilliseconds(60));
                    }
                    response = new List<Byte>(Read());
                }
            }
            // Reads are appended until the last byte is ETX, so a reply split across reads is
            // joined.
            while (response[response.Count - 1] != StopSequence.ETX)
            {
                var restParts = new List<Byte>(Read());
                restParts.ForEach(x => response.Add(x));
            }

            // Bytes before the first byte equal to 1 are dropped, so response[1] and the data
            // offset of 4 count from that byte.
            while (response[0] != 1)
            {
                response.RemoveAt(0);
            }

            // The data length is response[1] minus 43; for example, 50 gives 7 bytes taken from
            // index 4.
            int length = response[1];
            length -= 43;
            // The six bytes after the first byte equal to 4 are the status, padded with two zero
            // bytes to eight.
            DatecsFiscalStatusObject status = new DatecsFiscalStatusObject(new Byte[] {response[response.IndexOf(4) + 1],
                                                                                        response[response.IndexOf(4) + 2],
                                                                                        response[response.IndexOf(4) + 3],
                                                                                        response[response.IndexOf(4) + 4],
                                                                                        response[response.IndexOf(4) + 5],
                                                                                        response[response.IndexOf(4) + 6],
                                                                                        0x00,
                                                                                        0x00 });

            StartedTask<byte[]>("Read", response.ToArray());
            QueryPrinterResult result = new QueryPrinterResult(new Byte[][] { command }, response.ToArray(), response.GetRange(4, length).ToArray(), status, commandGenerator);
            return result;
        }

        /// <summary>
        /// Each byte is written as two lowercase hex digits, then the regex adds a space after
        /// every pair, so {0x0A, 0xFF} gives "0a ff " with a trailing space.
        /// </summary>
        public static string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba) hex.AppendFormat("{0:x2}", b);
            return Regex.Replace(hex.ToString(), "(.{2})", "$1 ");
        }

        /// <summary>
        /// Returns true once every payment has been sent, and false if the status check fails
        /// without an error message.
        /// </summary>
        protected override bool FiscalPayment(params TotalPrintHelper[] totals)
        {
            if (GetPrinterStatus(PrinterCommandsEnum.FiscalPayment))
            {
                // Only an explicit null becomes a single zero payment; a call with no arguments
                // passes an empty array and sends no payment.
                if (totals == null)
                {
                    totals = new TotalPrintHelper[] { TotalPrintHelper.GetZeroPayment() };
                }

                foreach (var item in totals)
                {
                    LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.FiscalPayment(item.PaymentType, item.PaidАmount)[0])).Status;
                    // This state is reported as not enough money: the receipt is cancelled, and
                    // the result saved beforehand is thrown with the message.
                    if (LastStatus is DatecsFiscalStatusObject data && data.States.Any(s => s == DatecsStateEnum.CommandIsNotSupportedInCurrentFiscalMode))
                    {
                        var lastresult = LastCommandResult;
                        CancelFiscalDocument();
                        throw new CommandCanNotBeExcutedException(lastresult, LocalizationService.GetValue("strNotEnoughMoney"));
                    }
                }
                return true;
            }
            else
            {
                // The status check failed, so LastCommandResult, as earlier calls left it, decides
                // between throwing and returning false.
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
                return false;
            }
        }

        public override string GetPrinterFirmwareRevision()
        {
            Connect();

            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterFirmwareRevision))
            {
                string response;
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFirmwareRevision()[0]);
                // The revision is the first space-separated token of the second reply value.
                response = LastCommandResult[1];
                return response.Split(' ')[0];
            }
            return string.Empty;
        }
    }
}
