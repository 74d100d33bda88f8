/*
 * Selects a Tremol commands generator by country for the M23 model and reads the printer's framed
 * replies byte by byte in its own QueryPrinter. A query pauses, confirms the printer is on and
 * writes the command until the first reply byte is not 0x0E. It then accepts either a short frame
 * with a two-digit code or a length-prefixed data frame; each frame is closed by a two-byte XOR
 * checksum and 0x0A.
 */
using PrinterService.BasePrinterServices;
using System;
using System.Collections.Generic;
using System.Linq;
using PrinterService.Models;
using Common.Exceptions;
using Common.Enums;
using PrinterService.Interfaces;
using PrinterService.Enums;
using Common.Interfaces;
using PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators;
using PrinterService.BaseCommandsGenerators.TZ;

namespace PrinterService.PrintersServices.TremolPrinteServices
{
    internal class TremolM23PrinterService : TremolFiscalPrinterService
    {
        private PrintData<ItemPrintData> _printData;

        public TremolM23PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
               : base(InitCommandGenerator(mandatoryProperty.selectedSettings.SupportedCountriesEnum, encoding), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        /// <summary>
        /// Static because it is evaluated as a base-constructor argument, before the instance
        /// exists. The ՀԱՅԱՍՏԱՆ value gets the TZ generator, Kazakhstan and National_Option_8 share
        /// the M23KE generator, and every other value falls to the M23 generator.
        /// </summary>
        private static IPrinterCommandsGenerator InitCommandGenerator(SupportedCountriesEnum supportedCountriesEnum, EncodingEnum encoding)
        {
            switch (supportedCountriesEnum)
            {
                case SupportedCountriesEnum.ՀԱՅԱՍՏԱՆ:
                    return new TZTremolFiscalPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, supportedCountriesEnum));
                case SupportedCountriesEnum.Kazakhstan:
                case SupportedCountriesEnum.National_Option_8:
                    return new TremolM23KEPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, supportedCountriesEnum));
                default:
                    return new TremolM23PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, supportedCountriesEnum));
            }
        }

        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            List<byte> res = new List<byte>();
            if (TimeOutSeconds > 0)
            {
                // A never-signalled event turns WaitOne into a plain delay of TimeOutSeconds
                // milliseconds, applied only when that value is positive.
                using (var ewh = new System.Threading.ManualResetEvent(false))
                    ewh.WaitOne(TimeSpan.FromMilliseconds(TimeOutSeconds));
            }
            if (!CheckPrinterOn())
                throw new CommunicationException(CommunicationStatusEnum.PrinterStopOrDisconnect);
            CheckPrinterState();
            int tmp;
            while (true)
            {
                WriteCommand(command);
                // extendedTimeOutMilliseconds adds a delay after every write, resends included,
                // before the first reply byte is read.
                if (extendedTimeOutMilliseconds is not 0)
                {
                    using (var ewh = new System.Threading.ManualResetEvent(false))
                        ewh.WaitOne(TimeSpan.FromMilliseconds(extendedTimeOutMilliseconds));
                }
                if ((tmp = ReadByte()) is 0x15) throw new CommunicationException(CommunicationStatusEnum.CannotReadResponse, 1); // One or more parameters of the command are out of the defined ranges
                if (tmp is 0xE)
                {
                    using (var ewh = new System.Threading.ManualResetEvent(false))
                        ewh.WaitOne(TimeSpan.FromMilliseconds(60));
                }
                else
                {
                    res.Add((byte)tmp); break;
                }
            }

            int counter = 1;
            // Leading noise is discarded by overwriting res[0]; after MaxResponseLength such reads
            // the next attempt throws ExceedMaximumLengthPrint.
            while (res[0] is not 0x06 and not 0x2)
            {
                if (MaxResponseLength < counter++)
                    throw new CommunicationException(CommunicationStatusEnum.ExceedMaximumLengthPrint);
                res[0] = (byte)ReadByte();
            }
            if (res[0] is 0x6)
            {
                int sum = 0;
                res.Add((byte)ReadByte());
                res.Add((byte)ReadByte());
                res.Add((byte)ReadByte());
                // The checksum is the XOR of everything after the frame start; the 0x06 frame
                // carries three such bytes.
                for (int i = 1; i < res.Count; i++)
                {
                    sum ^= res[i];
                }
                res.Add((byte)ReadByte());
                res.Add((byte)ReadByte());
                res.Add((byte)ReadByte());

                if (res[res.Count - 1] != 0xa)
                    throw new CommunicationException(CommunicationStatusEnum.CannotReadResponse, 9);
                // Nibbles are checked as offsets from '0': an XOR of 0x4B must be followed by '4'
                // and ';' (';' is '0' + 11), which leaves sum at zero.
                sum = sum - ((res[res.Count - 3] - '0') << 4);
                sum -= res[res.Count - 2] - '0';
                if (sum != 0)
                    throw new CommunicationException(CommunicationStatusEnum.CannotReadResponse, 10);
                byte[] tmp1 = new byte[2];
                tmp1[0] = (byte)(res[2] - '0');
                tmp1[1] = (byte)(res[3] - '0');
                // The two code bytes become decimal digits joined into one byte, so '0','7' gives
                // 7; that value selects the error code passed with the last known status.
                tmp1 = new byte[] { byte.Parse(string.Join("", tmp1)) };

                StartedTask<byte[]>("Read", res.ToArray(), TypeCommunicationEnum.RS232);



                return new TremolQueryPrinterResult(new byte[][] { command }, res.ToArray(), tmp1, new TremolFiscalStatusObject((ulong)(LastStatus?.State ?? 0), GetErrorCode(long.Parse(tmp1[0].ToString()))), commandGenerator);
            }

            {
                int counter1;
                if ((counter1 = ReadByte()) < 0x23)
                    throw new CommunicationException(CommunicationStatusEnum.CannotReadResponse, 0xB);
                res.Add((byte)counter1);
                // Subtracting 0x23 from the length byte gives the number of data bytes after NBL
                // and NBH, so 0x25 means two.
                counter1 -= 0x23;
                res.Add((byte)ReadByte()); // NBL
                res.Add((byte)ReadByte()); // NBH
                for (int i = 0; i < counter1; i++)
                {
                    res.Add((byte)ReadByte());
                }
                int sum = 0;
                for (int i = 1; i < res.Count; i++)
                {
                    sum ^= res[i];
                }
                res.Add((byte)ReadByte()); // TS0
                res.Add((byte)ReadByte()); // TS1
                res.Add((byte)ReadByte()); // TS2
                if (res[res.Count - 1] != 0xa)
                    throw new CommunicationException(CommunicationStatusEnum.CannotReadResponse, 0x12);
                sum = sum - ((res[res.Count - 3] - '0') << 4);
                sum -= res[res.Count - 2] - '0';
                if (sum != 0)
                    throw new CommunicationException(CommunicationStatusEnum.CannotReadResponse, 0x13);

                // Start index 4 skips the four header bytes, and the count drops them plus the
                // three trailer bytes.
                var result = res.GetRange(4, res.Count - 7).ToArray();
                // When command byte 3 is 0x20, up to 8 data bytes form the status directly,
                // zero-padded, and the result skips StartedTask; more than 8 bytes makes
                // Array.Copy throw.
                if (command[3] is 0x20)
                {
                    byte[] status = new byte[8];
                    System.Array.Copy(result, status, result.Length);
                    return new QueryPrinterResult(new byte[][] { command }, res.ToArray(), result, new TremolFiscalStatusObject(status), commandGenerator);
                }



                StartedTask<byte[]>("Read", res.ToArray(), TypeCommunicationEnum.RS232);
                return new TremolQueryPrinterResult(new byte[][] { command }, res.ToArray(), result, new TremolFiscalStatusObject((ulong)(LastStatus?.State ?? 0), 0), commandGenerator);
            }
        }
    }
}
