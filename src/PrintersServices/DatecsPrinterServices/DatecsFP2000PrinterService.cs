    /*
     * Builds a printer service on DatecsFiscalPrinterServices, picking its command generator by
     * configured country, and replaces the base exchange with its own QueryPrinter. QueryPrinter
     * writes one command and retries on byte 21 or no data. It then reads the reply field by
     * field, checking start byte, length, echoed command bytes, status delimiters, checksum and
     * end byte, and raises CommunicationException with a distinct step number for each failed
     * check.
     */
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Common.Enums;
    using Common.Exceptions;
    using Common.Interfaces;
    using PrinterService.BasePrinterServices;
    using PrinterService.Enums;
    using PrinterService.Interfaces;
    using PrinterService.Models;
    using PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators;
    
    namespace PrinterService.PrintersServices.DatecsPrinterServices
    {
        internal class DatecsFP2000PrinterService : DatecsFiscalPrinterServices
        {
            public DatecsFP2000PrinterService(
                EncodingEnum encoding, 
                ICommunicator communicator,
                Func<string, string[], bool> userInterventionRequired,
                Action<string, string[]> warningVisualizer,
                IMandatoryPropertyPrinterService mandatoryProperty)
                : base(InitCommandGenerator(mandatoryProperty.selectedSettings.SupportedCountriesEnum, encoding),
                      communicator, userInterventionRequired, warningVisualizer, mandatoryProperty) { }
    
            /// <summary>
            /// Only ZWE gets the dedicated generator and any other value falls to the default
            /// FP2000 generator; both wrap a BasePropertyCommandGenerator built with the same
            /// encoding and country.
            /// </summary>
            private static IPrinterCommandsGenerator InitCommandGenerator(SupportedCountriesEnum supportedCountriesEnum, EncodingEnum encoding)
            {
                switch (supportedCountriesEnum)
                {
                    case SupportedCountriesEnum.ZWE:
                        return new DatecsFP2000ZWEPrinterCommandsGenerator(
                            new BasePropertyCommandGenerator(encoding, supportedCountriesEnum)
                        );
                    default:
                        return new DatecsFP2000PrinterCommandsGenerator(
                            new BasePropertyCommandGenerator(encoding, supportedCountriesEnum)
                        );
                }
            }
    
            /// <summary>
            /// A non-zero extendedTimeOutMilliseconds is waited before every read of the first
            /// reply byte, whether or not a write just preceded it.
            /// </summary>
            protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
            {
                byte[] buf = command;
                int initTimeOutMilliseconds = 0;
                if (initTimeOutMilliseconds > 0)
                {
                    using (var ewh = new ManualResetEvent(false))
                    {
                        ewh.WaitOne(TimeSpan.FromMilliseconds(TimeOutSeconds));
                    }
                }
                List<byte> responseBytes = new List<byte>();
                bool notSend = true;
                // i counts failures: the command is written first and again after each byte 21 or
                // -1, so four writes happen and the fourth failure, with i already 3, throws
                // TimeOut.
                for (int i = 0; ; )
                {
                    if (notSend) WriteCommand(buf);
                    if (extendedTimeOutMilliseconds != 0)
                    {
                        using (var ewh = new ManualResetEvent(false))
                        {
                            ewh.WaitOne(TimeSpan.FromMilliseconds(extendedTimeOutMilliseconds));
                        }
                    }
                    int n = ReadByte();
                    if (n == 21 || n == -1)
                    {
                        if (i == 3) throw new CommunicationException(CommunicationStatusEnum.TimeOut);
                        notSend = true;
                        ++i;
                    }
                    else if (n == (int)DatecsFiscalResponseBytes.RequestRepetitionByte)
                    {
                        // On a repeat-request byte, wait 60 ms and read again without writing the
                        // command again; these waits do not count toward the four attempts.
                        using(var ewh = new ManualResetEvent(false))
                        {
                            ewh.WaitOne(TimeSpan.FromMilliseconds(60));
                        }
                        notSend = false;
                    }
                    else
                    {
                        // Any other byte ends the handshake and becomes responseBytes[0], which
                        // the next loop expects to be the start byte.
                        responseBytes.Add((byte)n);
                        break;
                    }
                }
    
                int r = 1;
                // Bytes before the start byte are dropped by overwriting slot 0; once more than
                // MaxResponseLength of these reads pass, the reply is rejected as invalid.
                while (responseBytes[0] != (int)DatecsFiscalResponseBytes.StartByte)
                {
                    if (MaxResponseLength < r++) throw new CommunicationException(CommunicationStatusEnum.InvalidResponse);
                    responseBytes[0] = (byte)ReadByte();
                }
                // The length byte carries an offset of 43, so anything below it, including -1,
                // fails with step 1; a value of 50 means 7 data bytes follow the echoed bytes.
                int n3 = ReadByte();
                if (n3 < 43) throw new CommunicationException(CommunicationStatusEnum.TimeOut, 1);
                responseBytes.Add((byte)n3);
                n3 = n3 - 43;
                // The next two bytes must equal bytes 2 and 3 of the sent command, or the read
                // fails with step 2 or 3.
                int n4 = ReadByte();
                if (n4 != (int)buf[2]) throw new CommunicationException(CommunicationStatusEnum.TimeOut, 2);
                responseBytes.Add((byte)n4);
                int n5 = ReadByte();
                if (n5 != (int)buf[3]) throw new CommunicationException(CommunicationStatusEnum.TimeOut, 3);
                responseBytes.Add((byte)n5);
    
                for (int i = 0; i < n3; ++i) responseBytes.Add((byte)ReadByte());
    
                int n6 = ReadByte();
                if (n6 != (int)DatecsFiscalResponseBytes.BeginStatusByte) throw new CommunicationException(CommunicationStatusEnum.TimeOut, 4);
                responseBytes.Add((byte)n6);
    
                // Only the delimiters around the six status bytes are checked, not the status
                // values.
                for (int i = 0; i < 6; ++i) responseBytes.Add((byte)ReadByte());
    
                int n7 = ReadByte();
                if (n7 != (int)DatecsFiscalResponseBytes.EndStatusByte) throw new CommunicationException(CommunicationStatusEnum.TimeOut, 5);
                responseBytes.Add((byte)n7);
    
                // The checksum is the plain sum of every byte after the start byte through
                // EndStatusByte, taken before the checksum bytes are appended.
                int checkSum = 0;
                for (int i = 1; i < responseBytes.Count; ++i)
                {
                    checkSum += responseBytes[i];
                }
    
                responseBytes.Add((byte)ReadByte());
                responseBytes.Add((byte)ReadByte());
                responseBytes.Add((byte)ReadByte());
                responseBytes.Add((byte)ReadByte());
    
                int n9 = ReadByte();
                if (n9 != (int)DatecsFiscalResponseBytes.EndByte) throw new CommunicationException(CommunicationStatusEnum.TimeOut, 6);
                responseBytes.Add((byte)n9);
    
                // Each checksum byte holds one nibble as 48 plus its value, most significant
                // first; since subtraction binds before the shift, a sum of 0x01AF must arrive as
                // 48, 49, 58, 63, leaving 0.
                checkSum -= ((int)responseBytes[responseBytes.Count - 5] - 48 << 12);
                checkSum -= ((int)responseBytes[responseBytes.Count - 4] - 48 << 8);
                checkSum -= ((int)responseBytes[responseBytes.Count - 3] - 48 << 4);
                checkSum -= ((int)responseBytes[responseBytes.Count - 2] - 48);
    
                if (checkSum != 0) throw new CommunicationException(CommunicationStatusEnum.TimeOut, 7);
    
                // The six bytes after the first BeginStatusByte in the list are padded with two
                // zeros to form the status object's input.
                var fiscalQuery = new DatecsFiscalStatusObject(new byte[]
                    {
                        responseBytes[responseBytes.IndexOf((byte)DatecsFiscalResponseBytes.BeginStatusByte) + 1],
                        responseBytes[responseBytes.IndexOf((byte)DatecsFiscalResponseBytes.BeginStatusByte) + 2],
                        responseBytes[responseBytes.IndexOf((byte)DatecsFiscalResponseBytes.BeginStatusByte) + 3],
                        responseBytes[responseBytes.IndexOf((byte)DatecsFiscalResponseBytes.BeginStatusByte) + 4],
                        responseBytes[responseBytes.IndexOf((byte)DatecsFiscalResponseBytes.BeginStatusByte) + 5],
                        responseBytes[responseBytes.IndexOf((byte)DatecsFiscalResponseBytes.BeginStatusByte) + 6],
                        0,
                        0
                    });
                this.StartedTask(nameof(this.ReadByte), responseBytes.ToArray(), TypeCommunicationEnum.Receive);
        
                // The data slice starts at index 4, after start, length and the two echoed bytes,
                // and is n3 bytes long.
                return new QueryPrinterResult(new byte[][] { buf }, responseBytes.ToArray(), responseBytes.GetRange(4, n3).ToArray(), fiscalQuery, commandGenerator);
            }
        }
    }
