/*
 * Talks to printers that answer with framed packets. QueryPrinter sends a command, resends it on
 * NAK, reads and checks the reply frame, and decodes its six status bytes into a
 * ZITFiscalStatusObject. AddDeteailToFiscalReceipt walks the receipt items, printing template
 * lines around each item and sending one sale command per real item through QueryPrinter. It
 * updates the base service's LastCommandResult and LastStatus after each sale command.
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
using PrinterService.Models.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PrinterService.BasePrinterServices
{
    internal class ZITFiscalPrinterService : BasePrinterService
    {
        /// <summary>
        /// NAK makes QueryPrinter resend the command; the other bytes delimit the parts of the
        /// reply frame.
        /// </summary>
        private const byte NAK = 0x15;
        private const byte SOH = 0x01;
        private const byte EOT = 0x04;
        private const byte ENQ = 0x05;
        private const byte ETX = 0x03;

        #region Ctor

        protected ZITFiscalPrinterService
           (IPrinterCommandsGenerator commandGenerator,
            ICommunicator communicator,
            Func<string, string[], bool> userInterventionRequired,
            Action<string, string[]> warningVisualizer,
            IMandatoryPropertyPrinterService mandatoryProperty
            )
            : base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        #endregion Ctor

        public override int MaxResponseLength
        {
            get
            {
                return 217;
            }
        }

        public override int MaxCommandLength
        {
            get
            {
                return 69 + 141;
            }
        }

        public override int MaxCommandDataLength
        {
            get
            {
                return 200;
            }
        }

        public override string[] DateTimeFormats { get { return new string[2] { "dd.MM.yy HH:mm:ss", "dd-MM-yy HH:mm:ss" }; } }

        public override int CommunicationTimeout
        {
            get
            {
                if (communicator.ConnectionType == SupportedCommunicationEnum.ComPort)
                {
                    return 5000;
                }
                else
                {
                    return base.CommunicationTimeout;
                }
            }
        }

        /// <summary>
        /// The reply is read in this order: SOH, length, sequence, command, data, EOT, six status
        /// bytes, ENQ, four checksum digits, ETX. The data part is returned separately from the
        /// full frame.
        /// </summary>
        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            List<byte> response = new List<byte>();
            int retryCounter;
            // Sends the command at most three times. A NAK as the first byte resends it, a third
            // NAK throws TimedOut, and any other byte ends the loop and is kept as the start of
            // the reply.
            for (retryCounter = 0; retryCounter <= 2; retryCounter++)
            {
                WriteCommand(command);

                if (extendedTimeOutMilliseconds != 0)
                {
                    // The event is never set, so WaitOne simply pauses for the extended timeout
                    // before the first byte is read.
                    using (var waitHandle = new ManualResetEvent(false))
                    {
                        waitHandle.WaitOne(TimeSpan.FromMilliseconds(extendedTimeOutMilliseconds));
                    }
                }

                response = new List<byte> { (byte)ReadByte() };
                if (response[0] == NAK)
                {
                    if (retryCounter == 2)
                        throw new CommunicationException(CommunicationStatusEnum.TimedOut);
                }
                else
                {
                    break;
                }
            }

            int counter = 1;

            // Skips bytes until SOH, overwriting slot 0 each time; more than MaxResponseLength
            // (217) bytes without SOH throws InvalidResponse.
            while (response[0] != SOH)
            {
                if (counter++ > MaxResponseLength)
                {
                    throw new CommunicationException(CommunicationStatusEnum.InvalidResponse);
                }
                response[0] = (byte)ReadByte();
            }
            int sum = 0;
            // The length byte is 43 more than the number of data bytes, so a value below 43 is
            // rejected; for example, 48 means five data bytes.
            int messageSize = ReadByte();
            if (messageSize < 43)
            {
                throw new CommunicationException(CommunicationStatusEnum.TimedOut);
            }

            response.Add((byte)messageSize);
            messageSize -= 43;
            byte sequence = (byte)ReadByte();
            response.Add(sequence);
            response.Add((byte)ReadByte());
            for (int i = 0; i < messageSize; i++)
            {
                response.Add((byte)ReadByte());
            }
            response.Add((byte)ReadByte());
            if (response[response.Count - 1] != EOT)
            {
                throw new CommunicationException(CommunicationStatusEnum.TimedOut);
            }
            for (int i = 0; i < 6; i++)
            {
                response.Add((byte)ReadByte());
            }
            response.Add((byte)ReadByte());
            if (response[response.Count - 1] != ENQ)
            {
                throw new CommunicationException(CommunicationStatusEnum.TimedOut);
            }

            // The checksum covers every byte after SOH up to and including ENQ, and is summed
            // before the check digits are read.
            for (int i = 1; i < response.Count; i++)
            {
                sum += response[i];
            }

            response.Add((byte)ReadByte());
            response.Add((byte)ReadByte());
            response.Add((byte)ReadByte());
            response.Add((byte)ReadByte());
            response.Add((byte)ReadByte());

            if (response[response.Count - 1] != ETX)
            {
                throw new CommunicationException(CommunicationStatusEnum.TimedOut);
            }

            // Each of the four check bytes is '0' plus one hex nibble, most significant first, as
            // SplitNumber produces. Subtracting them from the sum leaves zero only when they
            // match. Example: a sum of 0x01A3 arrives as 0x30, 0x31, 0x3A, 0x33.
            int result = sum;
            result -= (response[response.Count - 5] - '0') << 12;
            result -= (response[response.Count - 4] - '0') << 8;
            result -= (response[response.Count - 3] - '0') << 4;
            result -= (response[response.Count - 2] - '0');

            if (result != 0)
            {
                throw new CommunicationException(CommunicationStatusEnum.TimedOut);
            }

            // The six bytes after EOT are padded with two zero bytes and read by BitConverter, so
            // on a little-endian machine the first status byte becomes the lowest byte.
            ulong stStateZIT = BitConverter.ToUInt64(new[] { response[response.IndexOf(EOT) + 1], response[response.IndexOf(EOT) + 2], response[response.IndexOf(EOT) + 3], response[response.IndexOf(EOT) + 4], response[response.IndexOf(EOT) + 5], response[response.IndexOf(EOT) + 6], (byte)0, (byte)0 }, 0);
            var status = new ZITFiscalStatusObject(stStateZIT);

            this.StartedTask("ReadByte", response);

            // The data starts at index 4, after SOH, length, sequence and command, and its length
            // is the length byte minus 43.
            return new QueryPrinterResult(new byte[][] { command }, response.ToArray(), response.GetRange(4, messageSize).ToArray(), status, commandGenerator);
        }



        /// <summary>
        /// An item whose GetPrinterStatus check fails is skipped entirely, template lines included.
        /// PrintableDetailText is indexed by the same position as items, so the two lists must line
        /// up.
        /// </summary>
        protected override void AddDeteailToFiscalReceipt<T>(List<T> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (GetPrinterStatus(PrinterCommandsEnum.AddItemToFiscalDocument))
                {
                    if (!items[i].IsCommentlessItem)
                    {

                        foreach (var item in _printTemplate.PrintableDetailText[i].Where(w => w.Item3 == PrintOrderEnum.PreFix))
                        {
                            WriteFiscalLine(item.Item1);
                        }

                    }
                    // Items flagged IsFakeItem print only their prefix template lines, once, and
                    // send no sale command to the printer.
                    if (items[i].IsFakeItem)
                    {
                        foreach (var item in _printTemplate.PrintableDetailText[i].Where(w => items[i].IsCommentlessItem && w.Item3 == PrintOrderEnum.PreFix))
                        {
                            WriteFiscalLine(item.Item1);
                        }
                    }
                    else
                    {
                        // The VAT letter comes from VATGroups at the item's VAT index; a missing
                        // price or discount is sent as 0.
                        LastCommandResult = QueryPrinter(commandGenerator.AddItemToFiscalDocument(items[i].ItemName, commandGenerator.VATGroups[items[i].VAT.Index], items[i].SinglePrice.GetValueOrDefault(), items[i].Quantity, items[i].DiscountPercent.GetValueOrDefault())[0]);
                        LastStatus = LastCommandResult.Status;

                        // A ZeroItem state calls CancelFiscalDocument and aborts the loop. The
                        // result is copied first, so the exception reports the sale response even
                        // if the cancel replaces LastCommandResult.
                        if (LastCommandResult.Status is ZITFiscalStatusObject zitStatus && zitStatus.States.Any(s => s == ZITStateEnum.ZeroItem))
                        {
                            QueryPrinterResult lastResult = LastCommandResult;
                            CancelFiscalDocument();
                            throw new CommandCanNotBeExcutedException(lastResult, LocalizationService.GetValue("strNotEnoughMoney"));
                        }
                    }

                    // Any status error message throws and stops the loop, so later items are not
                    // sent.
                    if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                    {
                        throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                    }

                    // Postfix template lines follow the sale only for items that are not
                    // commentless.
                    if (!items[i].IsCommentlessItem)
                    {
                        foreach (var item in _printTemplate.PrintableDetailText[i].Where(w => w.Item3 == PrintOrderEnum.PostFix))
                        {
                            WriteFiscalLine(item.Item1);
                        }
                    }
                }
            }
        }
    }
}
