/*
 * Adapts BasePrinterService to Daisy fiscal printers by setting their size limits, date formats
 * and COM timeout, and by supplying the exchange that every operation here goes through.
 * QueryPrinter writes a command and resends it once if the reply starts with NACK. It then keeps
 * reading until the reply ends with ETX, and splits out the data bytes and a
 * DaisyFiscalStatusObject. The receipt, firmware and line-printing methods build bytes with
 * commandGenerator, take the first generated command and send it through QueryPrinter. Operations
 * are gated by GetPrinterStatus, and results are kept in LastCommandResult and LastStatus, which
 * later error checks read.
 */
using Common.Enums;
using Common.Exceptions;
using Common.Interfaces;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
#pragma warning disable IDE1006

namespace PrinterService.BasePrinterServices
{
    internal abstract class DaisyFiscalPrinterServices : BasePrinterService
    {
        protected DaisyFiscalPrinterServices(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }

        public override int MaxResponseLength => 217;

        public override int MaxCommandLength => 210;

        public override int MaxCommandDataLength => 200;

        /// <summary>
        /// The two accepted layouts differ only in the date separator, dot or dash.
        /// </summary>
        public override string[] DateTimeFormats => new string[] { "dd.MM.yy HH:mm:ss", "dd-MM-yy HH:mm:ss" };

        /// <summary>
        /// GetPrinterFirmwareDate uses this format to parse the tail of the firmware reply.
        /// </summary>
        public override string FirmwareDateTimeFormat => "dd-MM-yyyy HH:mm";

        public override int CommunicationTimeout
        {
            get
            {
                // Only a COM connection gets its own value of 5000; every other connection type
                // uses the base timeout.
                switch (communicator.ConnectionType)
                {
                    case SupportedCommunicationEnum.COM:
                        return 5000;
                }

                return base.CommunicationTimeout;
            }
        }
        static void ConsoleMessage(byte[] command)
        {
            Console.WriteLine("Write is Query");
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:MM:ss:fffffff"));
            
            String query1 = BitConverter.ToString(command).Replace("-", " ");
            String query2 = System.Text.Encoding.ASCII.GetString(command, 0, command.Length);
            Console.WriteLine(query1 + "    " + query2);
        }
        /// <summary>
        /// The reply is built up as a list because it may arrive across several reads, which are
        /// appended in order. extendedTimeOutMilliseconds is only the pause before re-reading when
        /// stripping leading 22 bytes leaves nothing; with the default of 0 there is no pause.
        /// </summary>
        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            
            WriteCommand(command);

            var response = new List<Byte>(Read());

            // A first NACK causes one resend, and the new reply replaces the old one. A NACK to
            // that resend throws a CommunicationException, and any other first byte ends the loop.
            for (int i = 0; i < 2; i++)
            {
                if (response[0] == StopSequence.NACK && i == 0)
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

            // Leading 22 bytes are stripped only while the reply is still incomplete, that is,
            // while its last byte is not ETX.
            while (response[response.Count - 1] != StopSequence.ETX)
            {
                while (response[0] == 22)
                {
                    response.RemoveAt(0);
                    // If stripping emptied the list, the code waits and reads afresh so that
                    // response[0] has a byte to test.
                    if (response.Count < 1)
                    {
                        using (EventWaitHandle mre = new ManualResetEvent(false))
                        {
                            mre.WaitOne(TimeSpan.FromMilliseconds(extendedTimeOutMilliseconds));
                        }
                        response = new List<Byte>(Read());
                    }
                }
                List<Byte> restParts = new List<Byte>();
                // The read after stripping may already have brought a complete reply, so more is
                // read only when ETX is still missing.
                if (response[response.Count - 1] != StopSequence.ETX)
                {
                    restParts = new List<Byte>(Read());
                }
                restParts.ForEach(x => response.Add(x));
            }

            // response[1] minus 43 gives the number of data bytes copied from index 4; for
            // example, a value of 50 yields 7 data bytes, indices 4 to 10.
            int length = response[1];
            length -= 43;
            // The six bytes after the first byte equal to 4 form the status, and two zero bytes
            // pad them to the eight that BitConverter.ToUInt64 needs.
            ulong statusBits = BitConverter.ToUInt64(new Byte[] {   response[response.IndexOf(4) + 1],
                                                                    response[response.IndexOf(4) + 2],
                                                                    response[response.IndexOf(4) + 3],
                                                                    response[response.IndexOf(4) + 4],
                                                                    response[response.IndexOf(4) + 5],
                                                                    response[response.IndexOf(4) + 6],
                                                                    0x00,
                                                                    0x00 }, 0);
            DaisyFiscalStatusObject status = new DaisyFiscalStatusObject(statusBits);
            StartedTask<byte[]>("Read", response.ToArray());
            // The result holds the sent command as a one-element array, the full raw reply, the
            // data slice and the decoded status.
            QueryPrinterResult result = new QueryPrinterResult(new Byte[][] { command }, response.ToArray(), response.GetRange(4, length).ToArray(), status, commandGenerator);
            return result;
        }

        /// <summary>
        /// Items are matched to template text by index, so _printTemplate.PrintableDetailText[i]
        /// must describe items[i]. An item whose GetPrinterStatus check fails is skipped with
        /// nothing printed.
        /// </summary>
        protected override void AddDeteailToFiscalReceipt<T>(List<T> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (GetPrinterStatus(PrinterCommandsEnum.AddItemToFiscalDocument))
                {
                    // Prefix lines go before the sale for items that are not commentless.
                    if (!items[i].IsCommentlessItem)
                    {
                        foreach (var line in _printTemplate.PrintableDetailText[i].Where(w => w.Item3 == PrintOrderEnum.PreFix))
                        {
                            WriteFiscalLine(line.Item1);
                        }
                    }
                    // Fake items print only their prefix lines, here unless printed above; no sale
                    // command is sent for them.
                    if (items[i].IsFakeItem)
                    {
                        foreach (var line in _printTemplate.PrintableDetailText[i].Where(w => items[i].IsCommentlessItem && w.Item3 == PrintOrderEnum.PreFix))
                        {
                            WriteFiscalLine(line.Item1);
                        }
                    }
                    else
                    {
                        // VAT.Index picks the entry in commandGenerator.VATGroups, and a missing
                        // single price or discount is sent as zero.
                        LastCommandResult = QueryPrinter(commandGenerator.AddItemToFiscalDocument(items[i].ItemName,
                                                                                                commandGenerator.VATGroups[items[i].VAT.Index],items[i].SinglePrice ??0,
                                                                                                items[i].Quantity, items[i].DiscountPercent ?? 0.00M)[0]);

                        LastStatus = LastCommandResult.Status;
                        // A ZeroItem state cancels the receipt. The result is copied first so the
                        // exception carries the sale's result even if cancelling replaces
                        // LastCommandResult.
                        if (LastStatus is DaisyFiscalStatusObject data && data.States.Any(s => s == DaisyStateEnum.ZeroItem))
                        {
                            var lastresult = LastCommandResult;
                            CancelFiscalDocument();
                            throw new CommandCanNotBeExcutedException(lastresult, LocalizationService.GetValue("strNotEnoughMoney"));
                        }
                    }

                    // After a fake item no sale is sent here, and WriteFiscalLine does not set
                    // LastCommandResult, so this checks whatever result it already held.
                    if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                    {
                        throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                    }

                    // Postfix lines follow the sale, or the prefix lines of a fake item, only for
                    // items that are not commentless.
                    if (!items[i].IsCommentlessItem)
                    {
                        foreach (var line in _printTemplate.PrintableDetailText[i].Where(w => w.Item3 == PrintOrderEnum.PostFix))
                        {
                            WriteFiscalLine(line.Item1);
                        }
                    }
                }
            }
        }

        public override DateTime GetPrinterFirmwareDate()
        {
            Connect();

            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterFirmwareDate))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFirmwareDate()[0], 0);

                // Each Substring drops everything up to and including the next space, so for a
                // reply of the form "a b dd-MM-yyyy HH:mm" only the date and time remain to be
                // parsed.
                String s = LastCommandResult[0];
                s = s.Substring(s.IndexOf(' ') + 1);
                s = s.Substring(s.IndexOf(' ') + 1);
                if (DateTime.TryParseExact(s, FirmwareDateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt))
                {
                    return dt;
                }
            }

            // This is reached both when the status check fails and when the remaining text does
            // not match FirmwareDateTimeFormat.
            throw new NotSupportedException(LocalizationService.GetValue("strWrongDatTimeFormat"));
        }

        /// <summary>
        /// A null, empty or whitespace text feeds paper instead of printing a line, and the result
        /// is not stored in LastCommandResult.
        /// </summary>
        protected override void WriteNonFiscalLine(string text = null)
        {
            QueryPrinter(string.IsNullOrWhiteSpace(text) ? commandGenerator.MovePaper()[0] : commandGenerator.WriteNonFiscalLine(text)[0]);
        }

        /// <summary>
        /// This makes the same choice as WriteNonFiscalLine, but with the fiscal line command.
        /// </summary>
        protected override void WriteFiscalLine(string text = null)
        {
            QueryPrinter(string.IsNullOrWhiteSpace(text) ? commandGenerator.MovePaper()[0] : commandGenerator.WriteFiscalLine(text)[0]);
        }

        public override string GetPrinterFirmwareRevision()
        {
            Connect();

            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterFirmwareRevision))
            {
                string response;
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFirmwareRevision()[0]);
                response = LastCommandResult[0];
                // The revision is the second space-separated token of the first reply value; an
                // empty string means the status check failed.
                return response.Split(' ')[1];
            }
            return string.Empty;
        }
    }
}
