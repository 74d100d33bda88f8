/*
 * Implements the Datecs X framing on top of BasePrinterService, along with the device info,
 * payment and duplicate commands that rely on it. QueryPrinter writes a frame built by the command
 * generator, resends it on NAK or silence, and waits through SYN. It then reads and checks a reply
 * whose header, data, status and checksum use hex-digit bytes offset by 0x30. Each public query
 * calls Connect and then, in most cases, GetPrinterStatus for the command, and stores the parsed
 * reply in the shared LastCommandResult before reading comma- or tab-separated fields from it. The
 * printer's error code is taken from the first tab field of the data and is carried with the
 * status in DatecsXFiscalStatusObject.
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
using System.Text;
using System.Threading;

namespace PrinterService.BasePrinterServices
{
    internal abstract class DatecsXFiscalPrinterServices : BasePrinterService
    {
        public FiscalResult _fiscalResult = new FiscalResult();

        protected DatecsXFiscalPrinterServices(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        #region Properties
        //Дали коя да е комуникация с принтера трябва да хвърля exception ако принтера не върне грешка 
        public override bool ThrowCommunicationException => false;

        #region Measure
        //1-MaxCommandDataLength<-ResponseData
        public override int MaxResponseLength => 247 - 4;//243

        //1-MaxCommandDataLength<-Command
        public override int MaxCommandLength => 233 - 4;//229

        //MaxCommandDataLength столько максимум можа да бъде данните на една команда
        public override int MaxCommandDataLength => 213 - 0;
        #endregion

        #region Format
        /// <summary>
        /// GetDateTime and GetPrinterFirmwareDate try these in order and return the first exact
        /// match under the invariant culture.
        /// </summary>
        public override string[] DateTimeFormats => new string[] { "dd-MM-yy HH:mm:ss", "ddMMMyy HHmm" };

        public override int CommunicationTimeout
        {
            get
            {
                // Wireless links get a fixed 2000 ms timeout, and every other connection type
                // keeps the base value.
                if (communicator.ConnectionType == SupportedCommunicationEnum.WLAN)
                    return 2000;
                else
                    return base.CommunicationTimeout;
            }
        }
        #endregion Format
        #endregion Properties

        #region PrinterActions
        /// <summary>
        /// Sends one command frame and returns its validated reply. The response list ends up
        /// holding STX, four length digits, the sequence byte, four command digits, the data, EOT,
        /// the status bytes, ENQ, four checksum digits and ETX, which puts the data at offset 10.
        /// Any framing, sequence, command or checksum mismatch throws CommunicationException. A
        /// nonzero extendedTimeOutMilliseconds adds a wait before each first-byte read.
        /// </summary>
        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            List<byte> response = new List<byte>();
            // write is cleared after SYN so the loop reads again without resending. err counts
            // failed reads, so with the check at 3 the command is written at most four times.
            bool write = true;
            int err = 0;
            while (true)
            {
                if (write)
                    WriteCommand(command);

                if (extendedTimeOutMilliseconds != 0)
                {
                    using (EventWaitHandle waitHandle = new ManualResetEvent(false))
                    {
                        waitHandle.WaitOne(TimeSpan.FromMilliseconds(extendedTimeOutMilliseconds));
                    }
                }

                var datac = ReadByte();

                // A ReadByte result of -1 means no byte arrived, and it is handled like NAK by
                // resending the frame.
                if (datac == (byte)SpecialCharactersEnum.NAK || datac == -1)
                {
                    if (err == 3)//за третия опит не прочитахме отговор от принтера
                        throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);

                    write = true;
                    err++;
                }
                else if (datac == (byte)SpecialCharactersEnum.SYN)
                {
                    // SYN means the printer is still working, so the loop pauses 60 ms and reads
                    // again without writing the command.
                    using (EventWaitHandle waitHandle = new ManualResetEvent(false))
                    {
                        waitHandle.WaitOne(TimeSpan.FromMilliseconds(60));
                    }
                    write = false;
                    continue;
                }
                else
                {
                    // Any other first byte is kept and ends the loop; the STX search below
                    // replaces it unless it is already STX.
                    response.Add((byte)datac);
                    break;
                }
            }

            int errorMessageIndex = 1;
            // Discards bytes until STX arrives, giving up after MaxResponseLength (243) extra
            // reads.
            while (response[0] != (byte)SpecialCharactersEnum.STX)
            {
                if (MaxResponseLength < errorMessageIndex++)
                {
                    throw new CommunicationException(CommunicationStatusEnum.RECEIVE_ERROR);
                }
                response[0] = (byte)ReadByte();
            }


            #region Header;
            #region Length
            // Each length byte carries one hex digit as value plus 0x30. Bytes 0x30,0x30,0x33,0x35
            // give "0035", which is 0x35 = 53, and a byte 0x3B gives 11, written "B".
            StringBuilder commandLength = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                byte c = (byte)ReadByte();
                response.Add(c);
                commandLength.Append(((c - 0x30)).ToString("X"));
            }
            //Благодаря тази проверка се гарантира че валидната команда е по- голяма или равна на 50, като спомагателна да знаем общия размер на команадта 
            int lenght = int.Parse(commandLength.ToString(), NumberStyles.HexNumber);
            if (lenght < 49)
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);
            #endregion

            #region Sequence
            int sequenceNumber = ReadByte();
            // command[5] is the sequence byte of the sent frame, so a reply with any other
            // sequence is rejected.
            if (sequenceNumber != command[5])
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);

            response.Add((byte)sequenceNumber);
            #endregion

            //validation of command+status==command+status
            StringBuilder commandCode = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                byte c = (byte)ReadByte();
                response.Add(c);
                commandCode.Append(((c - 0x30)).ToString("X"));
            }
            // The echoed command code is decoded like the length and compared with bytes 6 to 9 of
            // the sent frame, decoded the same way.
            PrinterCommandsEnum command1 = (PrinterCommandsEnum)int.Parse(commandCode.ToString(), NumberStyles.HexNumber);

            commandCode = new StringBuilder();
            for (int i = 6; i < 10; i++)
            {
                byte c = command[i];
                commandCode.Append(((c - 0x30)).ToString("X"));
            }

            if ((int)command1 != int.Parse(commandCode.ToString(), NumberStyles.HexNumber))
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);
            #endregion Header

            #region Data
            // dataLength counts the bytes between the header and EOT, and it sizes the data slice
            // taken from offset 10.
            int dataLength = 0;
            while (true)
            {
                int b = ReadByte();
                if (b == -1)
                    throw new CommunicationException(CommunicationStatusEnum.RECEIVE_ERROR);
                byte c = (byte)b;

                if (c == (byte)SpecialCharactersEnum.EOT)//4
                {
                    response.Add(c);
                    break;
                }

                response.Add(c);
                dataLength++;
            }

            // The bytes after EOT up to ENQ are the status block; the status parsing below uses
            // the eight bytes right after EOT.
            while (true)
            {
                int b = ReadByte();
                if (b == -1)
                    throw new CommunicationException(CommunicationStatusEnum.RECEIVE_ERROR);
                byte c = (byte)b;

                if (c == (byte)SpecialCharactersEnum.ENQ)//5
                {
                    response.Add(c);
                    break;
                }

                response.Add(c);
            }


            if (response[response.Count - 1] != (byte)SpecialCharactersEnum.ENQ)
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);
            #endregion Data

            #region Validation
            // The checksum covers every byte after STX up to and including ENQ, and it is summed
            // before the trailing five bytes are read so they stay out of the total.
            int sum = 0;
            for (int i = 1; i < response.Count; i++)
            {
                sum += response[i];
            }

            #region CRC
            // Reads four checksum digits followed by ETX.
            response.Add((byte)ReadByte());//00
            response.Add((byte)ReadByte());
            response.Add((byte)ReadByte());//00
            response.Add((byte)ReadByte());
            response.Add((byte)ReadByte());
            #endregion
            if (response[response.Count - 1] != (byte)SpecialCharactersEnum.ETX)
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);

            // Subtracting the four digits as nibbles weighted 4096, 256, 16 and 1 leaves zero only
            // when they match the sum. For a sum of 0x1A3 the printer sends 0x30,0x31,0x3A,0x33,
            // and 419 - 0 - 256 - 160 - 3 = 0.
            sum -= ((response[response.Count - 5] - 0x30) << 12);
            sum -= ((response[response.Count - 4] - 0x30) << 8);
            sum -= ((response[response.Count - 3] - 0x30) << 4);
            sum -= (response[response.Count - 2] - 0x30);

            if (sum != 0)
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);
            #endregion Validation

            // Packs the eight bytes after EOT into one ulong in BitConverter's byte order, which
            // puts the first status byte lowest on little-endian hosts.
            ulong status = BitConverter.ToUInt64
                (
                    new byte[] {
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 1],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 2],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 3],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 4],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 5],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 6],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 7],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 8]
            }, 0);

            // Decodes the dataLength data bytes starting at offset 10 and splits them on tabs so
            // GetErrorCode can read the first field.
            string commandResult = commandGenerator.Encoding.GetString(response.GetRange(10, dataLength).ToArray(), 0, response.GetRange(0, dataLength).ToArray().Length);
            string[] valueByMessage = commandResult.Split('\t');
            

            StartedTask<byte[]>("Read", response.ToArray());


            return new QueryPrinterResult(
                /*Command parsing*/
                new byte[][] { command },
                /*Data parsing*/
                response.ToArray(),
                response.GetRange(10, dataLength).ToArray(),
                /**Status parser*/
                new DatecsXFiscalStatusObject(status, GetErrorCode(valueByMessage)),
                /*Message translator*/
                commandGenerator
            );         
        }

        /// <summary>
        /// Turns the first tab field into a positive error code. A negative value such as "-111017"
        /// gives 111017, while a zero, positive, empty or non-numeric field gives 0.
        /// </summary>
        public long GetErrorCode(string[] value)
        {
            int errorCode;
            if (!string.IsNullOrEmpty(value[0]) && int.TryParse(value[0], out errorCode) && errorCode < 0)
            {
                return -1 * errorCode;
            }
            return 0;
        }

        #region INFO

        /// <summary>
        /// Requests the clock and requires the first tab field to be "0". It then strips any DST
        /// marker from the second field and tries each DateTimeFormats entry, throwing
        /// NotSupportedException when none matches.
        /// </summary>
        public override DateTime GetDateTime()
        {
            Connect();
            if (!GetPrinterStatus(PrinterCommandsEnum.GetCurrentDateTime))
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCannotSetDateTime"));

            LastCommandResult = QueryPrinter(commandGenerator.GetDateTime()[0]);
            string value = commandGenerator.Encoding.GetString(LastCommandResult.ResponseData, 0, LastCommandResult.ResponseData.Length);
            string[] valueByMessage = value.Split('\t');

            if (valueByMessage[0] != "0")
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCannotSetDateTime"));

            value = valueByMessage[1].Replace("DST", "").Trim();
            foreach (var format in DateTimeFormats)
            {
                if (DateTime.TryParseExact(s: value,
                    format: format,
                    provider: CultureInfo.InvariantCulture, style: DateTimeStyles.None, result: out DateTime result))
                {
                    return result;
                }
            }
            throw new NotSupportedException(LocalizationService.GetValue("strWrongDatTimeFormat"));
        }

        /// <summary>
        /// Sends one payment command per total. It returns false without sending anything when the
        /// status check refuses payment, and a null array becomes a single zero payment.
        /// </summary>
        protected override bool FiscalPayment(params TotalPrintHelper[] totals)
        {
            if (GetPrinterStatus(PrinterCommandsEnum.FiscalPayment))
            {
                if (totals == null)
                    totals = new TotalPrintHelper[] { TotalPrintHelper.GetZeroPayment() };

                foreach (var item in totals)
                {
                    var queryResult = LastCommandResult = QueryPrinter(commandGenerator.FiscalPayment(item.PaymentType, item.PaidАmount)[0]);

                    // On error 111017 the open fiscal document is cancelled before throwing, so no
                    // later total in the array is sent.
                    if (queryResult.Error == 111017)//Недостатъчна наличност!
                    {
                        CancelFiscalDocument();
                        throw new CommandCanNotBeExcutedException(queryResult, LocalizationService.GetValue("strNotEnoughMoney"));
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Takes the second comma field of the reply and returns its text up to the first space.
        /// </summary>
        public override string GetPrinterFirmwareRevision()
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterFirmwareRevision))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterSerialNumber()[0]);

                string value = commandGenerator.Encoding.GetString(LastCommandResult.ResponseData, 0, LastCommandResult.ResponseData.Length).Split(',')[1];
                return value.Split(' ')[0];
            }
            else
            {
                return string.Empty;
            }
        }

        public override string GetPrinterSerialNumber()
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterSerialNumber))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterSerialNumber()[0]);
                // The serial number is the fifth comma-separated field of the reply.
                return commandGenerator.Encoding.GetString(LastCommandResult.ResponseData, 0, LastCommandResult.ResponseData.Length).Split(',')[4];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Unlike the other info getters, this one sends its query without a GetPrinterStatus
        /// check. The fiscal memory number is the sixth comma field.
        /// </summary>
        public override string GetPrinterFiscalMemoryNumber()
        {
            Connect();
            LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFiscalMemoryNumber()[0]);
            return commandGenerator.Encoding.GetString(LastCommandResult.ResponseData, 0, LastCommandResult.ResponseData.Length).Split(',')[5];
        }

        /// <summary>
        /// Takes the second comma field, drops everything up to its first space and parses the rest
        /// with DateTimeFormats. A refused status check or an unmatched format both end in
        /// NotSupportedException.
        /// </summary>
        public override DateTime GetPrinterFirmwareDate()
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterFirmwareDate))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFirmwareDate()[0]);
                string value = commandGenerator.Encoding.GetString(LastCommandResult.ResponseData, 0, LastCommandResult.ResponseData.Length).Split(',')[1];
                value = value.Substring(value.IndexOf(' ') + 1);
                foreach (var format in DateTimeFormats)
                {
                    if (DateTime.TryParseExact(s: value,
                        format: format,
                        provider: CultureInfo.InvariantCulture, style: DateTimeStyles.None, result: out DateTime result))
                    {
                        return result;
                    }
                }
            }
            throw new NotSupportedException(LocalizationService.GetValue("strWrongDatTimeFormat"));
        }
        #endregion INFO
        #endregion PrinterActions

        #region Command
        /// <summary>
        /// The returned FiscalResult is filled before the duplicate prints: ReceiptNumber is the
        /// last printed document number plus one (41 gives 42), and DocumentDateTime is local time.
        /// The method returns null when the status check refuses and throws when the reply carries
        /// an error message.
        /// </summary>
        public override FiscalResult PrintDuplicate()
        {
            Connect();
            FiscalResult result = new FiscalResult
            {
                DeviceNumber = GetPrinterSerialNumber(),
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                DocumentDateTime = DateTime.Now
            };

            if (GetPrinterStatus(PrinterCommandsEnum.PrintFiscalDuplicate))
            {
                LastCommandResult = QueryPrinter(commandGenerator.PrintFiscalDuplicate()[0]);

                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);

                return result;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Queries the first journal record for the given range and throws when the reply carries
        /// an error message.
        /// </summary>
        public override string[] GetJournal(DateTime startDate, DateTime endDate)
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.GetJournalReport))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetJournalFirstRecord(startDate, endDate)[0]);

                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
            return null;
        }
        #endregion Command

        /// <summary>
        /// Queries the last printed document number. A second field that is not a ulong yields 0,
        /// because TryParse sets result to 0 on failure, and a null reply also returns 0.
        /// </summary>
        protected override ulong GetLastPrintedDocumentNumber()
        {
            Connect();
            LastCommandResult = QueryPrinter(commandGenerator.GetNumberOfLastPrintedDocument()[0]);
            ulong result = 0;

            if (LastCommandResult == null)
                return result;

            ulong.TryParse(LastCommandResult[1], out result);

            return result;
        }

    }
}
