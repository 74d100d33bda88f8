/*
 * Reads fiscal printer replies in chunks for the DatecsFMP350X model. QueryPrinter sends a
 * command, re-sends on NAK, skips SYN bytes with short pauses, and gathers chunks until the 0x03
 * terminator. It then cuts out the data field, reads eight status bytes after the first 0x04, and
 * turns the first tab-separated data field into an error code through GetErrorCode. The raw reply
 * is reported through StartedTask before it is wrapped with a DatecsXFiscalStatusObject.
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
using System.Text;
using System.Threading;

namespace PrinterService.PrintersServices.DatecsXPrinterServices
{
    internal class DatecsFMP350XPrinterService : DatecsXFiscalPrinterServices
    {
        public DatecsFMP350XPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(new DatecsFMP350XPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        /// <summary>
        /// Изпълнение на команда с отговор от принтера
        /// </summary>
        /// <param name="command">Команда</param>
        /// <returns>Резултат</returns>
        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            this.WriteCommand(command);
            List<byte> result = new List<byte>(this.Read());
            // A reply that starts with 0x15 causes a resend; up to three resends follow the first
            // send, so there are four attempts before the check below throws Failed.
            for (int index = 0; index < 3; index++)
            {
                if (result[0] == 0x15)
                {
                    this.WriteCommand(command);
                    result = new List<byte>(this.Read());
                    continue;
                }
                else
                {
                    break;
                }
            }

            if (result[0] == 0x15)
                throw new CommunicationException(Common.Enums.CommunicationStatusEnum.Failed);

            // Each leading 0x16 is dropped; if that empties the buffer, the method waits 60 ms,
            // reads a new chunk and checks its first byte again.
            while (result[0] == 0x16)
            {
                result.RemoveAt(0);
                if (result.Count < 1)
                {
                    using (EventWaitHandle waitHandler = new ManualResetEvent(false))
                        waitHandler.WaitOne(TimeSpan.FromMilliseconds(60));
                    result = new List<byte>(this.Read());
                }
            }
            while (result[result.Count - 1] != 0x03)
                result.AddRange(this.Read());

            List<byte> deviceResult = new List<byte>(result);

            // Removing 10 leading and 15 trailing bytes leaves the length of the data field; for
            // example, a 40-byte reply gives 15 data bytes.
            deviceResult.RemoveRange(0, 10);
            deviceResult.RemoveRange(deviceResult.Count - 15, 15);

            int length = deviceResult.Count;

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

            // The decoded data field is split on tabs, and only its first entry reaches
            // GetErrorCode.
            string[] error = this.commandGenerator.Encoding.GetString(
                result.GetRange(10, length)
                      .ToArray(),
                      0,
                      result.GetRange(0, length)
                            .ToArray()
                            .Length)
                .Split('\t');


            this.StartedTask<byte[]>("Read", result.ToArray(), Common.Enums.TypeCommunicationEnum.READ);

            return new QueryPrinterResult(
                new byte[][] { command },
                result.ToArray(),
                result.GetRange(10, length).ToArray(),
                new DatecsXFiscalStatusObject(status, this.GetErrorCode(error)),
                this.commandGenerator);
        }

        /// <summary>
        /// A negative number in the first field becomes a positive code, so "-111" gives 111;
        /// empty, non-numeric, zero or positive text gives 0.
        /// </summary>
        private long GetErrorCode(string[] value)
        {
            if (!string.IsNullOrEmpty(value[0]) && int.TryParse(value[0], out int error) && error < 0)
                return -1 * error;
            return 0;
        }
    }
}
