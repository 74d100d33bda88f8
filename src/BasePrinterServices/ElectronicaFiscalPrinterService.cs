/*
 * Implements the Electronica framing on top of BasePrinterService, along with item printing and
 * firmware queries that depend on it. QueryPrinter sends a frame up to three times on NAK, skips
 * ahead to STX and reads a reply sized by a single length byte. It checks the EOT, ENQ and ETX
 * markers and a checksum written as 0x30-offset hex digits. The six status bytes become an
 * ElectronicaFiscalStatusObject, and AddDeteailToFiscalReceipt inspects its states after each
 * sale. Results are kept in the shared LastCommandResult, which later error checks and the info
 * getters read.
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

namespace PrinterService.BasePrinterServices
{
    internal abstract class ElectronicaFiscalPrinterService : BasePrinterService
    {
        protected ElectronicaFiscalPrinterService(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        #region Properties
        #region Measure
        //1-MaxCommandDataLength<-ResponseData
        public override int MaxResponseLength => 220 - 3;//217

        //1-MaxCommandDataLength<-Command
        public override int MaxCommandLength => 213 - 3;//210

        //MaxCommandDataLength столько максимум можа да бъде данните на една команда
        public override int MaxCommandDataLength => 203 - 3;//200
        #endregion

        #region Format
        /// <summary>
        /// Both formats are tried in order, while FirmwareDateTimeFormat serves only the firmware
        /// date.
        /// </summary>
        public override string[] DateTimeFormats => new string[] { "dd.MM.yy HH:mm:ss", "dd-MM-yy HH:mm:ss" };
        public override string FirmwareDateTimeFormat => "dd-MM-yyyy HH:mm";

        public override int CommunicationTimeout
        {
            get
            {
                // TCP/IP connections get a fixed 5000 ms timeout, and other types keep the base
                // value.
                if (communicator.ConnectionType == SupportedCommunicationEnum.TCPIP)
                    return 5000;
                else
                    return base.CommunicationTimeout;
            }
        }
        #endregion Format
        #endregion Properties

        #region PrinterActions
        /// <summary>
        /// The reply lands in the response list as STX, the length byte, the command number byte,
        /// one more header byte, the data, EOT, six status bytes, ENQ, four checksum digits and
        /// ETX, so the data starts at offset 4. Any framing or checksum mismatch throws
        /// CommunicationException.
        /// </summary>
        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            List<byte> response = new List<byte>();
            // Allows three attempts: a NAK resends the frame, the third NAK throws, and any other
            // byte ends the loop as the candidate STX.
            for (int i = 0; i <= 2; i++)
            {
                WriteCommand(command);
                if (extendedTimeOutMilliseconds != 0)
                {
                    using (EventWaitHandle waitHandle = new ManualResetEvent(false))
                    {
                        waitHandle.WaitOne(TimeSpan.FromMilliseconds(extendedTimeOutMilliseconds));
                    }
                }

                response.Clear();
                response.Add((byte)ReadByte());

                if (response[0] == (byte)SpecialCharactersEnum.NAK)
                {
                    if (i == 2)
                        throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);

                    continue;
                }

                break;
            }
            int errorMessageIndex = 1;
            // Skips bytes until STX arrives, throwing after MaxResponseLength (217) extra reads.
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
            int checkSum = 0;//Контролната сума е байтова сума на всички данни включително края на текстов блок и ограничителя след контролната сума
            // The length byte counts 43 bytes of fixed framing plus the data, so a value of 53
            // means ten data bytes are read below, and anything under 43 is rejected.
            int dataAsciiLength = ReadByte();//2+(0..200)<-Лен
            if (dataAsciiLength < 43)//Дата(4)+номерКоманда(2)+кодКоманда(2)+кодГрешка(2)+Данни(1)+контролнаСума(4)+/Ограничител(1)
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);
            response.Add((byte)dataAsciiLength);
            #region Data length
            dataAsciiLength = dataAsciiLength - 43;
            #endregion Data length
            byte commandNumber = (byte)ReadByte();
            response.Add(commandNumber);

            #region Status
            response.Add((byte)ReadByte());
            #endregion Status
            #region Data
            //Останалите данни до края на текстов блок
            for (int i = 0; i < dataAsciiLength; i++)
            {
                byte c = (byte)ReadByte();
                response.Add(c);
            }
            response.Add((byte)ReadByte());
            if (response[response.Count - 1] != (byte)SpecialCharactersEnum.EOT)
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);
            #endregion data
            #endregion Length
            #region CRC
            // Reads six status bytes, followed by ENQ.
            for (int i = 0; i < 6; i++)
            {
                response.Add((byte)ReadByte());
            }
            response.Add((byte)ReadByte());
            if (response[response.Count - 1] != (byte)SpecialCharactersEnum.ENQ)
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);

            #region Checksum
            //Изчисля контролна  сумма
            for (int i = 1; i < response.Count; i++)
            {
                // Sums every byte after STX through ENQ; the checksum digits and ETX are read only
                // afterwards so they stay out of the sum.
                checkSum += response[i];
            }

            //Първите 4 симовола контролна  сумма
            response.Add((byte)ReadByte());
            response.Add((byte)ReadByte());
            response.Add((byte)ReadByte());
            response.Add((byte)ReadByte());

            response.Add((byte)ReadByte());

            if (response[response.Count - 1] != (byte)SpecialCharactersEnum.ETX)
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);

            //Ако контролната сума е валидна трябва да стане равна на 0, ако не има грешка при пренос
            checkSum = checkSum - ((response[response.Count - 5] - 0x30) << 12);
            checkSum = checkSum - ((response[response.Count - 4] - 0x30) << 8);
            checkSum = checkSum - ((response[response.Count - 3] - 0x30) << 4);
            checkSum = checkSum - (response[response.Count - 2] - 0x30);

            // Each digit byte minus 0x30 is one nibble weighted 4096, 256, 16 and 1. For example,
            // digits 0x30,0x31,0x3A,0x33 cancel a sum of 419 (0x1A3) exactly.
            if (checkSum != 0)
                throw new CommunicationException(CommunicationStatusEnum.COMMUNICATION_ERROR);

            #endregion CRC
            #endregion CRC
            #endregion Header
            #region Status

            //Дата от принтера. 6(YYMMDD) byte-а стойността представлява 4 byte-а Unsigned Integer (little-endian)
            ulong status = BitConverter.ToUInt64
                (
                    new byte[] {
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 1],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 2],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 3],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 4],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 5],
                        response[response.IndexOf((byte)SpecialCharactersEnum.EOT) + 6],
                        0,//линукс изисква 8 byte-на структура за uint64 тук слагаме 2 къдет нямам невати байтове
                        0
            }, 0);

            // The six bytes after EOT fill the low six bytes of status on little-endian hosts, and
            // the two padding bytes are zero.
            ElectronicaFiscalStatusObject statusObject = new ElectronicaFiscalStatusObject(status);
            StartedTask<byte[]>("ReadByte", response.ToArray());

            #endregion Status
            #region data

            // ResponseData is the dataAsciiLength bytes that follow the four header bytes.
            return new QueryPrinterResult(
                /*Command parsing*/
                new byte[][] { command },
                /*Data parsing*/
                response.ToArray(),
                response.GetRange(4, dataAsciiLength).ToArray(),
                /**Status parser*/
                statusObject,
                /*Message translator*/
                commandGenerator
            );
            #endregion data
        }

        /// <summary>
        /// Prints each item together with its template lines. Items and
        /// _printTemplate.PrintableDetailText are matched by index, so the template needs a line
        /// list for every item. An item whose status check fails is skipped entirely.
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

                    // A fake item prints its prefix lines (unless printed above) in place of a sale.
                    if (items[i].IsFakeItem)
                    {
                        // The filter passes lines only for commentless items, so a fake item's
                        // prefix lines print exactly once: above when it has comments, here when
                        // it does not.
                        foreach (var item in _printTemplate.PrintableDetailText[i].Where(w => items[i].IsCommentlessItem && w.Item3 == PrintOrderEnum.PreFix))
                        {
                            WriteFiscalLine(item.Item1);
                        }
                    }
                    else
                    {
                        // A missing price or discount is sent as 0, and the VAT group is looked up
                        // in the generator's table by the item's VAT index.
                        QueryPrinterResult queryResult = LastCommandResult = QueryPrinter(commandGenerator.AddItemToFiscalDocument(items[i].ItemName, commandGenerator.VATGroups[items[i].VAT.Index], items[i].SinglePrice.GetValueOrDefault(), items[i].Quantity, items[i].DiscountPercent.GetValueOrDefault())[0]);
                        LastStatus = queryResult.Status;

                        // A ZeroItem state in the reply cancels the whole receipt. failedResult is
                        // captured first so the exception carries the sale's result whatever the
                        // cancel stores.
                        if (LastStatus is ElectronicaFiscalStatusObject itemStatus && itemStatus.States.Any(s => s == ElectronicaStateEnum.ZeroItem))
                        {
                            QueryPrinterResult failedResult = LastCommandResult;
                            CancelFiscalDocument();
                            throw new CommandCanNotBeExcutedException(failedResult, LocalizationService.GetValue("strNotEnoughMoney"));
                        }
                    }

                    // Any error message in the last reply stops the receipt before the postfix
                    // lines print.
                    if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                        throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);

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
        #region INFO
        /// <summary>
        /// Takes the first reply field, drops its first two space-separated words and parses the
        /// remainder with FirmwareDateTimeFormat. A refused status check or a mismatch throws
        /// NotSupportedException.
        /// </summary>
        public override DateTime GetPrinterFirmwareDate()
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterFirmwareDate))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFirmwareDate()[0]);
                string value = LastCommandResult[0];
                value = value.Substring(value.IndexOf(' ') + 1);
                value = value.Substring(value.IndexOf(' ') + 1);

                if (DateTime.TryParseExact(s: value,
                       format: FirmwareDateTimeFormat,
                       provider: CultureInfo.InvariantCulture, style: DateTimeStyles.None, result: out DateTime result))
                {
                    return result;
                }
            }
            throw new NotSupportedException(LocalizationService.GetValue("strWrongDatTimeFormat"));
        }

        /// <summary>
        /// Returns the second space-separated word of the first reply field.
        /// </summary>
        public override string GetPrinterFirmwareRevision()
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterFirmwareRevision))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFirmwareRevision()[0]);
                return LastCommandResult[0].Split(' ')[1];
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion INFO
        #endregion PrinterActions
    }
}
