/*
 * Runs the Incotex 777 on the shared Incotex fiscal service but replaces how a reply is read.
 * QueryPrinter writes a command, resends it once after a NAK, reads a framed reply byte by byte,
 * checks each marker byte and a four-digit checksum, and decodes six status bytes. The base
 * command methods get back the raw reply, its data part and the parsed status.
 */
using System;
using PrinterService.Enums;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Models;
using PrinterService.BasePrinterServices;
using PrinterService.PrinterCommandsGenerators.IncotexCommandsGenerators;
using System.Collections.Generic;
using Common.Exceptions;
using PrinterService.Models.Exceptions;
using static System.BitConverter;
using PrinterService.Interfaces;
using System.Threading;

namespace PrinterService.PrintersServices.IncotexPrinterServices
{

    /// <summary>
    /// PrinterService for device Incotex 777
    /// Protocol - Incotex 777Fb FPrint protocol 2.xls
    /// </summary>
    class Incotex777PrinterService : IncotexFiscalPrinterService
    {
        public Incotex777PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new Incotex777PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding,
                                                                                           mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }

        /// <summary>
        /// Any framing, length or checksum mismatch throws CommunicationException. A nonzero
        /// extendedTimeOutMilliseconds adds a pause between writing the command and reading the
        /// first byte of each attempt.
        /// </summary>
        protected override QueryPrinterResult QueryPrinter(byte[] command, Int32 extendedTimeOutMilliseconds = 0)
        {
            List<Byte> response = new List<Byte>();
            Int32 countResponseBytes;

            // A NAK on the first attempt resends the command and a NAK on the second throws, so
            // the command is written at most twice; any other first byte ends the loop.
            for (Int32 i = 0; i <= 2; i++)
            {
                WriteCommand(command);

                if (extendedTimeOutMilliseconds != 0)
                {
                    // Nothing sets this event, so WaitOne blocks for the full extended timeout.
                    using (EventWaitHandle handle = new ManualResetEvent(false))
                    {
                        handle.WaitOne(TimeSpan.FromMilliseconds(extendedTimeOutMilliseconds));
                    }
                }

                response = new List<Byte> { (Byte)ReadByte() };

                if (response[0] == (Byte)ResponseByteEnum.NAK)
                {
                    if (i == 1) throw new CommunicationException(CommunicationStatusEnum.Undefined);
                }
                else break;
            }

            countResponseBytes = 1;
            // Bytes before SOH are discarded by overwriting slot 0. More than MaxResponseLength
            // reads without finding SOH throws InvalidResponse.
            while (response[0] != (Byte)ResponseByteEnum.SOH)
            {
                if (MaxResponseLength < countResponseBytes++) throw new CommunicationException(CommunicationStatusEnum.InvalidResponse);
                response[0] = (Byte)ReadByte();
            }

            Int32 checkSum = 0;
            Int32 dataLnght = ReadByte();
            // The length byte counts 43 framing bytes plus the data, so values below 43 are
            // rejected; for example, 50 leaves 7 data bytes.
            if (dataLnght < 43) throw new CommunicationException(CommunicationStatusEnum.Undefined);
            response.Add((Byte)dataLnght);
            dataLnght = dataLnght - 43;

            Byte unitNumber = (Byte)ReadByte();
            response.Add(unitNumber);
            response.Add((Byte)ReadByte());

            for (Int32 j = 0; j < dataLnght; j++)
            {
                response.Add((Byte)ReadByte());
            }

            response.Add((Byte)ReadByte());
            // The data must be followed by EOT, six status bytes and then ENQ.
            if (response[response.Count - 1] != (Byte)ResponseByteEnum.EOT) throw new CommunicationException(CommunicationStatusEnum.Undefined);

            for (Int32 index = 0; index < 6; index++)
            {
                response.Add((Byte)ReadByte());
            }
            response.Add((Byte)ReadByte());
            if (response[response.Count - 1] != (Byte)ResponseByteEnum.ENQ) throw new CommunicationException(CommunicationStatusEnum.Undefined);

            // The sum covers every byte after SOH, up to and including ENQ.
            for (Int32 index = 1; index < response.Count; index++)
            {
                checkSum = checkSum + response[index];
            }

            response.Add((Byte)ReadByte());
            response.Add((Byte)ReadByte());
            response.Add((Byte)ReadByte());
            response.Add((Byte)ReadByte());
            response.Add((Byte)ReadByte());
            if (response[response.Count - 1] != (Byte)ResponseByteEnum.ETX) throw new CommunicationException(CommunicationStatusEnum.Undefined);

            // The four bytes before ETX are hex digits offset by ASCII '0', most significant
            // first, and are subtracted from the sum. A sum of 0x0123 expects 0x30 0x31 0x32 0x33
            // and leaves zero.
            checkSum = checkSum - ((response[response.Count - 5] - 48) << 12);
            checkSum = checkSum - ((response[response.Count - 4] - 48) << 8);
            checkSum = checkSum - ((response[response.Count - 3] - 48) << 4);
            checkSum = checkSum - (response[response.Count - 2] - 48);

            if (checkSum != 0) throw new CommunicationException(CommunicationStatusEnum.Undefined);

            UInt64 fiscalStatus;
            // The six bytes after the first EOT are padded with two zeros and read by BitConverter
            // in host byte order, so on a little-endian host the first status byte is the least
            // significant.
            fiscalStatus = ToUInt64(new Byte[] {response[response.IndexOf((Byte)ResponseByteEnum.EOT) + 1], response[response.IndexOf((Byte)ResponseByteEnum.EOT) + 2],
                                                response[response.IndexOf((Byte)ResponseByteEnum.EOT) + 3], response[response.IndexOf((Byte)ResponseByteEnum.EOT) + 4],
                                                response[response.IndexOf((Byte)ResponseByteEnum.EOT) + 5], response[response.IndexOf((Byte)ResponseByteEnum.EOT) + 6],
                                                0, 0}, 0);

            var fiscalPrinterStatus = new IncotexFiscalStatusObject(fiscalStatus);

            StartedTask("Read", response.ToArray(), TypeCommunicationEnum.Command);

            // Index 0 is SOH, 1 the length, and 2 and 3 the two header bytes, so GetRange(4,
            // dataLnght) cuts out exactly the data.
            return new QueryPrinterResult(new Byte[][] { command }, response.ToArray(), response.GetRange(4, dataLnght).ToArray(),
                                          fiscalPrinterStatus, commandGenerator);
        }
    }
}
