/*
 * Exchanges one command with a DatecsFP700X fiscal printer and checks the framed reply byte by
 * byte. QueryPrinter sends the command, re-sends after a NAK or a missing byte, and waits through
 * SYN bytes. It then finds the 0x01 preamble and decodes a hex-digit length, the sequence byte and
 * the command code, comparing each with the request. Next it collects the data up to 0x04 and the
 * status bytes up to 0x05, and verifies a four-digit checksum and the 0x03 terminator. Any
 * mismatch throws CommunicationException. Otherwise the reply, its data slice and a
 * DatecsXFiscalStatusObject holding eight status bytes and a parsed error code are returned.
 */
using Common.Exceptions;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.DatecsXCommandsGenerators;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace PrinterService.PrintersServices.DatecsXPrinterServices
{
    internal class DatecsFP700XPrinterService : DatecsXFiscalPrinterServices
    {
        public DatecsFP700XPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(new DatecsFP700XPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {

        }

        /// <summary>
        /// Изпълнение на команда с отговор от принтера
        /// </summary>
        /// <param name="command">Команда</param>
        /// <param name="extendedTimeOutMilliseconds"></param>
        /// <returns>Резултат</returns>
        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            List<byte> result = new List<byte>();
            // needToSend becomes false only after a SYN, so the method keeps waiting for the reply
            // without sending the command again.
            bool needToSend = true;
            // numberOfSyns counts resends after a NAK or a failed read; the fourth such failure
            // throws, so the command goes out at most four times.
            int numberOfSyns = 0;
            int data;

            while (true)
            {
                if (needToSend)
                {
                    this.WriteCommand(command);
                    Debug.WriteLine(string.Join(" ", command));
                }

                // A non-zero extendedTimeOutMilliseconds delays every read in this loop, including
                // the reads that follow a SYN.
                if (extendedTimeOutMilliseconds != 0)
                {
                    using (EventWaitHandle waitHandler = new ManualResetEvent(false))
                        waitHandler.WaitOne(TimeSpan.FromMilliseconds(extendedTimeOutMilliseconds));
                }

                data = this.ReadByte();

                if (data == 0x15 || data == -1)
                {
                    if (numberOfSyns == 3)
                    {
                        Debug.WriteLine(string.Join(" ", result));
                        throw new CommunicationException(Common.Enums.CommunicationStatusEnum.Failed);
                    }

                    needToSend = true;
                    numberOfSyns++;
                    continue;
                }
                else if (data == 0x16)
                {
                    // On 0x16 the method waits 60 ms and reads again without re-sending the
                    // command.
                    using (EventWaitHandle waitHandler = new ManualResetEvent(false))
                        waitHandler.WaitOne(TimeSpan.FromMilliseconds(60));

                    needToSend = false;
                    continue;
                }
                else
                {
                    // The first byte that is not NAK, SYN or a failed read is kept in result[0];
                    // the preamble search below overwrites it if it is not 0x01.
                    result.Add((byte)data);
                    break;
                }
            }

            int numberOfInformationFieldBytes = 1;

            // Bytes are skipped until the 0x01 preamble arrives; at most MaxResponseLength bytes
            // are read here before InvalidResponse is thrown.
            while (result[0] != 0x01)
            {
                if (MaxResponseLength < numberOfInformationFieldBytes++)
                {
                    Debug.WriteLine(string.Join(" ", result));
                    throw new CommunicationException(Common.Enums.CommunicationStatusEnum.InvalidResponse);
                }

                result[0] = (byte)this.ReadByte();
            }

            // Each of the four length bytes minus 0x30 is one hex digit: 0x30 0x30 0x33 0x3A give
            // 0, 0, 3 and A, that is 0x003A = 58.
            StringBuilder lenBuilder = new StringBuilder();
            for (int position = 0; position < 4; position++)
            {
                byte lenByte = (byte)this.ReadByte();
                result.Add(lenByte);
                lenBuilder.Append((lenByte - 0x30).ToString("X"));
            }

            int lenResponse = int.Parse(lenBuilder.ToString(), System.Globalization.NumberStyles.HexNumber);

            if (lenResponse < 0x31)
            {
                Debug.WriteLine(string.Join(" ", result));
                throw new CommunicationException(Common.Enums.CommunicationStatusEnum.Failed);
            }


            int packageSeqNumber = this.ReadByte();

            // The reply must carry the same sequence byte as the request, which is read from index
            // 5 of command.
            if (packageSeqNumber != command[5])
            {
                Debug.WriteLine(string.Join(" ", result));
                throw new CommunicationException(Common.Enums.CommunicationStatusEnum.Failed);
            }

            result.Add((byte)packageSeqNumber);

            StringBuilder commandTagBuilder = new StringBuilder();
            for (int position = 0; position < 4; position++)
            {
                byte lenByte = (byte)this.ReadByte();
                result.Add(lenByte);
                commandTagBuilder.Append((lenByte - 0x30).ToString("X"));
            }

            // The reply's command code is decoded from four bytes into a PrinterCommandsEnum in
            // the same way as the length.
            PrinterCommandsEnum commandTag = (PrinterCommandsEnum)int.Parse(commandTagBuilder.ToString(), System.Globalization.NumberStyles.HexNumber);

            // The request's command code occupies bytes 6 to 9 and is decoded the same way, so the
            // two codes can be compared.
            commandTagBuilder = new StringBuilder();
            for (int position = 6; position < 10; position++)
            {
                byte lenByte = command[position];
                commandTagBuilder.Append((lenByte - 0x30).ToString("X"));
            }

            if ((int)commandTag != int.Parse(commandTagBuilder.ToString(), System.Globalization.NumberStyles.HexNumber))
            {
                Debug.WriteLine(string.Join(" ", result));
                throw new CommunicationException(Common.Enums.CommunicationStatusEnum.Failed);
            }

            // dataLength counts the bytes of the data field up to the 0x04 separator; that count
            // later selects the data slice.
            int dataLength = 0;
            while ((data = this.ReadByte()) != 0x04)
            {
                if (data == -1)
                {
                    Debug.WriteLine(string.Join(" ", result));
                    throw new CommunicationException(Common.Enums.CommunicationStatusEnum.Failed);
                }

                result.Add((byte)data);
                dataLength++;
            }

            result.Add((byte)data);

            // The bytes between 0x04 and 0x05 are the status bytes; the status read below takes
            // the first eight of them.
            int dataEndLength = 0;
            while ((data = this.ReadByte()) != 0x05)
            {
                if (data == -1)
                {
                    Debug.WriteLine(string.Join(" ", result));
                    throw new CommunicationException(Common.Enums.CommunicationStatusEnum.Failed);
                }

                result.Add((byte)data);
                dataEndLength++;
            }

            result.Add((byte)data);

            if (result[result.Count - 1] != 0x05)
            {
                Debug.WriteLine(string.Join(" ", result));
                throw new CommunicationException(Common.Enums.CommunicationStatusEnum.Failed);
            }

            // The checksum covers every byte after the 0x01 preamble, up to and including the 0x05
            // marker.
            int checksumCalc = 0;

            for (int indexResult = 1; indexResult < result.Count; indexResult++)
            {
                checksumCalc += result[indexResult];
            }

            // Four checksum digits follow, and then the 0x03 terminator.
            result.Add((byte)this.ReadByte());
            result.Add((byte)this.ReadByte());
            result.Add((byte)this.ReadByte());
            result.Add((byte)this.ReadByte());
            result.Add((byte)this.ReadByte());


            if (result[result.Count - 1] != 0x03)
            {
                Debug.WriteLine(string.Join(" ", result));
                throw new CommunicationException(Common.Enums.CommunicationStatusEnum.Failed);
            }

            // The four digits form a 16-bit value: 0x30 0x34 0x3B 0x32 give 0x04B2 = 1202, which
            // must equal the byte sum exactly.
            checksumCalc = checksumCalc - (((result[result.Count - 5] - 0x30) << 12) + ((result[result.Count - 4] - 0x30) << 8) + ((result[result.Count - 3] - 0x30) << 4) + (result[result.Count - 2] - 0x30));

            if (checksumCalc != 0)
            {
                Debug.WriteLine(string.Join(" ", result));
                throw new CommunicationException(Common.Enums.CommunicationStatusEnum.Failed);
            }

            // BitConverter combines the eight bytes after the first 0x04 in host byte order.
            ulong status = BitConverter.ToUInt64(
                new byte[]
                {
                    result[result.IndexOf(0x04) + 1],
                    result[result.IndexOf(0x04) + 2],
                    result[result.IndexOf(0x04) + 3],
                    result[result.IndexOf(0x04) + 4],
                    result[result.IndexOf(0x04) + 5],
                    result[result.IndexOf(0x04) + 6],
                    result[result.IndexOf(0x04) + 7],
                    result[result.IndexOf(0x04) + 8]
                }, 0);

            // The data begins at index 10, after one preamble byte, four length bytes, one
            // sequence byte and four command bytes.
            string[] error = this.commandGenerator.Encoding.GetString(
                result.GetRange(10, dataLength)
                      .ToArray(),
                      0,
                      result.GetRange(0, dataLength)
                            .ToArray()
                            .Length)
                .Split('\t');


            // The complete raw reply is reported as a READ event before the result is built.
            this.StartedTask<byte[]>("Read", result.ToArray(), Common.Enums.TypeCommunicationEnum.READ);

            Debug.WriteLine(string.Join(" ", result));
            return new QueryPrinterResult(
                new byte[][] { command },
                result.ToArray(),
                result.GetRange(10, dataLength).ToArray(),
                new DatecsXFiscalStatusObject(status, this.GetErrorCode(error)),
                this.commandGenerator);
        }
    }
}
