/*
 * Drives a DatecsDPP350 non-fiscal printer directly on top of BaseNonFiscalPrinterService.
 * Initialize runs the generator's initialize commands through QueryPrinter, records the reply and
 * its status in LastCommandResult and LastStatus, and reports whether that status allows
 * Initialize. QueryPrinter writes each command and skips bytes up to a 0x81 marker. It retries
 * while the status byte has both low bits set, then reads a big-endian length and that many data
 * bytes. On network connections the timeout is 1,000 ms; otherwise the base value applies.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace PrinterService.PrintersServices.DatecsPrinterServices
{
    internal class DatecsDPP350PrinterService : BaseNonFiscalPrinterService
    {
        public override bool ThrowCommunicationException => true;
        protected override bool HasCutter => false;
        protected override int NumberOfLinesBeforeCut => 4;
        /// <summary>
        /// Reading this property always throws NotSupportedException; this service offers no date
        /// and time formats.
        /// </summary>
        public override string[] DateTimeFormats => throw new NotSupportedException();
        public override int CommunicationTimeout { get { return this.communicator.ConnectionType == SupportedCommunicationEnum.Network ? 1_000 : base.CommunicationTimeout; } }

        public DatecsDPP350PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(new DatecsDPP350PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }

        protected override bool Initialize()
        {
            // The assignment chain leaves both the full reply and its status on the instance,
            // where later commands can see them.
            IStatusObject result = this.LastStatus = (this.LastCommandResult = QueryPrinter(this.commandGenerator.Initialize())).Status;
            return result.CanExecuteCommand(PrinterCommandsEnum.Initialize, out lastStopMessages);
        }

        /// <summary>
        /// Изпълнение на команда с отговор от принтера
        /// </summary>
        /// <param name="commands">Команда</param>
        /// <returns>Резултат</returns>
        protected override QueryPrinterResult QueryPrinter(byte[][] commands, int extendedTimeOut = 0)
        {
            DatecsNonFiscalStatusObject status = null;
            // result is reset for every attempt, so the returned reply belongs to the last command
            // in commands.
            List<byte> result = new List<byte>();
            int messageLength = 0;

            foreach (byte[] command in commands)
            {
                while (true)
                {
                    this.communicator.Write(command);
                    Debug.WriteLine(string.Join(" ", command));

                    result.Clear();
                    result.Add(0x00);
                    // Bytes before the 0x81 marker are skipped. Reading stops when the marker
                    // arrives, or fails when no byte comes.
                    while (result[0] != 0x81)
                    {
                        int b = this.ReadByte();
                        if (b == -1)
                            throw new Common.Exceptions.CommunicationException(CommunicationStatusEnum.RECEIVE_ERROR);
                        result[0] = (byte)b;
                    }
                    int pStatus = ReadByte();
                    Debug.WriteLine(pStatus);
                    // A status byte with both low bits set makes the loop send the same command
                    // again.
                    if ((pStatus & 0x03) == 0x03)
                    {
                        continue;
                    }
                    // When the high bit of the status is set, the method waits 50 ms before it
                    // reads the rest of the reply.
                    if ((pStatus & 0x80) == 0x80)
                    {
                        using (EventWaitHandle waitHandler = new ManualResetEvent(false))
                            waitHandler.WaitOne(TimeSpan.FromMilliseconds(50));
                    }
                    result.Add((byte)pStatus);
                    result.Add((byte)this.ReadByte());
                    result.Add((byte)this.ReadByte());
                    // The length is big-endian: bytes 0x00 and 0x10 give 256 * 0 + 16 = 16 data
                    // bytes to read.
                    messageLength = 256 * result[2] + result[3];
                    for (int i = 0; i < messageLength; i++)
                    {
                        result.Add((byte)this.ReadByte());
                    }
                    // The status object receives the printer's status byte followed by seven zero
                    // bytes.
                    status = new DatecsNonFiscalStatusObject(new byte[] { result[1], 0, 0, 0, 0, 0, 0, 0 });
                    break;
                }
            }


            // The data slice skips four bytes: the 0x81 marker, the status byte and the two length
            // bytes.
            return new QueryPrinterResult(
                commands,
                result.ToArray(),
                result.GetRange(4, messageLength).ToArray(),
                status,
                commandGenerator);
        }
    }
}
