/*
 * Implements the same printer-facing steps for Incotex devices, with framing like the Eltrade
 * service but different details. QueryPrinter allows more resends and waits briefly before
 * rereading after a 0x16 prefix. If byte 3 of the reply does not match the command, it sends the
 * command once more. It packs the six status bytes after the first 0x04 into a UInt64 error code
 * for IncotexFiscalStatusObject. The command methods send only the first generated command through
 * it and read the printer's error message from the returned status.
 */
using Common;
using Common.Enums;
using Common.Exceptions;
using Common.Interfaces;
using Common.Models;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace PrinterService.BasePrinterServices
{
    abstract class IncotexFiscalPrinterService : BasePrinterService
    {
        protected IncotexFiscalPrinterService(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], Boolean> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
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
        /// Two patterns are offered: the dash form with seconds, and a month-abbreviation form
        /// without seconds.
        /// </summary>
        public override string[] DateTimeFormats { get { return new string[] { "dd-MM-yy HH:mm:ss", "MMM dd yyyy HH:mm" }; } }

        /// <summary>
        /// Null or whitespace text feeds paper instead of printing a line.
        /// </summary>
        protected override void WriteNonFiscalLine(string text = null)
        {
            QueryPrinter(string.IsNullOrWhiteSpace(text) ? commandGenerator.MovePaper().First() : commandGenerator.WriteNonFiscalLine(text).First());
        }

        protected override ulong GetLastPrintedDocumentNumber()
        {
            // Decimal reply text is parsed. Unparsable text throws only when the status has an
            // error message, and otherwise gives 0.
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
            // The close command is sent only when the status check passes. Otherwise the error
            // check below looks at the previously stored LastCommandResult.
            if (GetPrinterStatus(PrinterCommandsEnum.CloseFiscalDocument))
            {
                LastCommandResult = QueryPrinter(commandGenerator.CloseFiscalDocument().First());
            }

            // In an emergency close, errors are not thrown.
            var shouldThrow = !emergency && !string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage);
            if(shouldThrow)
            {
                throw new Models.Exceptions.CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
        }

        protected override void WriteFiscalLine(string text = null)
        {
            QueryPrinter(string.IsNullOrWhiteSpace(text) ? commandGenerator.MovePaper().First() : commandGenerator.WriteFiscalLine(text).First());
        }
        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            WriteCommand(command);

            var response = new List<byte>(Read());
            // The loop resends at most three times, once per 0x15 reply; a 0x15 reply to the third
            // resend throws.
            for (int i = 0; i < 4; i++)
            {
                if (response[0] == 0x15 && i < 3)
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
            while (response[0] == 0x16)
            {
                response.RemoveAt(0);

                if (response.Count < 1)
                {
                    // A 60 ms pause comes before the next read once the 0x16 bytes have emptied
                    // the list.
                    using (EventWaitHandle handle = new ManualResetEvent(false))
                    {
                        handle.WaitOne(TimeSpan.FromMilliseconds(60));
                    }
                    response = new List<byte>(Read());
                }
            }
            // Appending chunks until a trailing 0x03 joins a reply split across reads.
            while (response[response.Count - 1] != 0x03)
            {
                response.AddRange(Read());
            }

            // Byte 3 of the reply is compared with byte 3 of the command. On a mismatch, the
            // command is sent once more and the single chunk read back replaces the reply without
            // repeating the 0x15, 0x16 or 0x03 handling.
            if (command[3] != response[3])
            {               
                    WriteCommand(command);
                    response = new List<byte>(Read());            
            }

            // For example, a second byte of 0x2F gives 4 data bytes, starting at index 4.
            int lenght = response[1];
            lenght -= 0x2B;

            // The six bytes after the first 0x04, padded with two zeros, are read by BitConverter
            // in the machine's byte order.
            UInt64 errorCode = BitConverter.ToUInt64(new byte[] { response[response.IndexOf(0x04) + 1], response[response.IndexOf(0x04) + 2], response[response.IndexOf(0x04) + 3], response[response.IndexOf(0x04) + 4], response[response.IndexOf(0x04) + 5], response[response.IndexOf(0x04) + 6], 0, 0 }, 0);

            var status = new Models.IncotexFiscalStatusObject(errorCode);

            StartedTask("Read", response.ToArray(), TypeCommunicationEnum.Receive);
            return new Models.QueryPrinterResult(new byte[][] { command }, response.ToArray(), response.GetRange(4, lenght).ToArray(), status, commandGenerator);
        }
    }
}
