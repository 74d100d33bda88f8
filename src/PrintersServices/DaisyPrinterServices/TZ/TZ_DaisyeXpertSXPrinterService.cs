/*
 * Daisy eXpert SX fiscal service that prints a receipt by first programming every item as a PLU
 * under its ItemID, then selling by PLU number. After connecting and setting the clock, it
 * programs the PLUs, opens the document, reads the receipt number, sells the items, pays and
 * closes. The daily report is gated on a printer status check and sends a second command for Z
 * reports. QueryPrinter does its own framing: it resends once, strips leading 22 bytes, reads
 * until the frame ends with 3, then cuts out the status and data bytes.
 */
using System;
using Common.Enums;
using System.Linq;
using Common.Interfaces;
using System.Threading;
using System.Collections.Generic;
using PrinterService.Models.TZDaisy;
using Common.Exceptions;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Models.Exceptions;
using PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators;

namespace PrinterService.PrintersServices.DaisyPrinterServices.TZ
{
    class TZ_DaisyeXpertSXPrinterService : DaisyFiscalPrinterServices
    {
        public TZ_DaisyeXpertSXPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new DaisyeXpertSXTZPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum documentsEnum)
        {
            // Every later query needs the open link, so connecting comes first.
            Connect();
            // A failed clock set aborts before any PLU is programmed or any document is opened.
            // The exception carries LastCommandResult.
            if (!SetDateTime())
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotSetDateTime"));
            }

            // The printer is asked for its serial number only when the caller left it blank. The
            // value is written back into printData, so the caller sees it afterwards.
            if (string.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
            {
                printData.SerialDeviceNumber = GetPrinterSerialNumber();
            }

            // The receipt number is last printed plus one, read once the receipt is open (after any
            // Z report the open forces), e.g. last 41 gives 42.
            FiscalResult fiscalResult = new FiscalResult()
            {
                DeviceNumber = printData.SerialDeviceNumber,
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                TotalReceipt = printData.Total,
                DocumentDateTime = DateTime.Now
            };
            // Items are programmed before the document opens, so SaleItems can refer to them by
            // ItemID alone.
            ProgarmmingPLU(printData.Items);
            OpenFiscalDocument(printData.UserNumber, printData.UserPassword);
            fiscalResult.ReceiptNumber = GetLastPrintedDocumentNumber() + 1;

            // Sells in list order. Price and name come from the programming step, not from this
            // call.
            SaleItems(printData.Items);

            // Every payment amount in TotalAmounts is passed in one call before the document is
            // closed.
            FiscalPayment(printData.TotalAmounts.ToArray());
            CloseFiscalDocument();

            // TotalReceipt comes from printData.Total, not from the printer, and DocumentDateTime
            // is the local clock at the time the result is built.
            return fiscalResult;
        }

        /// <summary>
        /// Sends one SaleByPLU command per item, using ItemID as the PLU number. A null Quantity
        /// becomes 0 through GetValueOrDefault. Only the first command of each generated array is
        /// sent.
        /// </summary>
        private void SaleItems<T>(List<T> items) where T : ItemPrintData
        {
            foreach (var item in items)
            {
                QueryPrinter(commandGenerator.GenericPrinterCommand<PrinterCommandsEnum, SaleByPlusModel>(PrinterCommandsEnum.SaleByPLU, new SaleByPlusModel()
                {
                    PLUnumber = item.ItemID,
                    Quantity = item.Quantity.GetValueOrDefault()
                })[0]);
            }
        }

        /// <summary>
        /// Sends two Programming commands per item: a D-coded one carrying only the PLU number,
        /// then a P-coded one with tax group name, price, name and department index. A null
        /// SinglePrice is sent as 0.
        /// </summary>
        private void ProgarmmingPLU<T>(List<T> items) where T : ItemPrintData
        {
            foreach (var item in items)
            {
                // ItemID 10000 passes and 10001 throws. The check runs per item inside the loop,
                // so items earlier in the list have already been programmed when it fails.
                if (item.ItemID>10000)
                {
                    throw new Exception("Max Number of PLUs is 10000, chek your id for item:" + item.ItemName);
                }
                QueryPrinter(commandGenerator.GenericPrinterCommand<PrinterCommandsEnum, ProgrammingPLUModel>(PrinterCommandsEnum.Programming, new ProgrammingPLUModel()
                {
                    CodePLUEnum = SettingCodePLUEnum.D,
                    PLUNum = item.ItemID
                })[0]);
                QueryPrinter(commandGenerator.GenericPrinterCommand<PrinterCommandsEnum, ProgrammingPLUModel>(PrinterCommandsEnum.Programming, new ProgrammingPLUModel()
                {
                    CodePLUEnum = SettingCodePLUEnum.P,
                    PLUNum = item.ItemID,
                    TaxGroup = item.VAT.Name,
                    Price = item.SinglePrice.GetValueOrDefault(),
                    NamePLU = item.ItemName,
                    Dept = item.VAT.Index
                })[0]);
            }
        }

        /// <summary>
        /// Returns null, without sending any report, when GetPrinterStatus for DailyReport is
        /// false, so callers must handle a null result.
        /// </summary>
        public override FiscalResult PrintDailyReport(bool isZReport)
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.DailyReport))
            {
                // Serial number, fiscal memory number and the next document number are read before
                // the report prints. For example, last document 57 gives ReceiptNumber 58.
                FiscalResult fiscalResult = new FiscalResult()
                {
                    DeviceNumber = GetPrinterSerialNumber(),
                    FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                    ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                    DocumentDateTime = DateTime.Now
                };
                // A non-empty ErrorMessage in the reply status stops the method with an exception.
                // Otherwise the method continues.
                LastCommandResult = QueryPrinter(commandGenerator.DailyReport(isZReport)[0]);
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
                // A Z report sends a second DailyReport command through GenericPrinterCommand with
                // the same flag, and that reply is checked for errors the same way.
                if (isZReport)
                {
                    LastCommandResult = QueryPrinter(commandGenerator.GenericPrinterCommand<PrinterCommandsEnum, bool>(PrinterCommandsEnum.DailyReport, isZReport)[0]);
                    if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                    {
                        throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                    }
                }
                return fiscalResult;
            }
            return null;
        }

        /// <summary>
        /// Writes the command, then reads until it has a full frame ending in byte 3. From that
        /// frame it builds a QueryPrinterResult holding the command, the raw bytes, the data slice
        /// and a Daisy status.
        /// </summary>
        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            WriteCommand(command);
            List<byte> response = new List<byte>(Read());
            // At most one resend; a second 21 in a row is reported as a bad checksum.
            for (int i = 0; i < 2; i++)
            {
                if (response[0] == 21 && i == 0)
                {
                    WriteCommand(command);
                    response = new List<byte>(Read());
                }
                else
                {
                    if (response[0] == 21)
                    {
                        throw new CommunicationException(CommunicationStatusEnum.BadChecksum);
                    }

                    break;
                }
            }

            // Reading continues until the last byte of the collected response is 3.
            while (response[response.Count - 1] != 3)
            {
                // Leading 22 bytes are dropped one by one. If that empties the list, the method
                // waits extendedTimeOutMilliseconds and reads again; with the default 0 there is
                // no wait. For example, a read of [22, 22] is emptied and followed by a fresh
                // read.
                while (response[0] == 22)
                {
                    response.RemoveAt(0);
                    if (response.Count < 1)
                    {
                        using (var eventWithTimeOut = new ManualResetEvent(false))
                            eventWithTimeOut.WaitOne(TimeSpan.FromMilliseconds(extendedTimeOutMilliseconds));
                        response = new List<byte>(Read());
                    }
                }
                var tmpResult = new List<byte>();
                // If the frame still does not end in 3, the next read is appended to it.
                if (response[response.Count - 1] != 3)
                {
                    tmpResult = new List<byte>(Read());
                }
                tmpResult.ForEach(x => response.Add(x));
            }
           
            // Byte 1 minus 0x2b gives the data length, and the data starts at index 4. For
            // example, a length byte of 0x30 yields 5 data bytes, taken from indexes 4 to 8.
            int responseLength = response[1];
            responseLength -= 0x2b;
            // The six bytes after the first 0x04 in the frame, padded with two zero bytes, form a
            // UInt64 in BitConverter's byte order. That value is turned into a
            // DaisyFiscalStatusObject.
            var status = BitConverter.ToUInt64(new byte[]{response[response.IndexOf(0x04) + 1],
                response[response.IndexOf(0x04) + 2], response[response.IndexOf(0x04) + 3],
                response[response.IndexOf(0x04) + 4],  response[response.IndexOf(0x04) + 5],
                response[response.IndexOf(0x04) + 6], 0x00,0x00 }, 0);
            var daisyStatus = new DaisyFiscalStatusObject(status);
            // StartedTask receives the full raw frame, including any bytes appended during the
            // read loop.
            StartedTask("Read", response.ToArray(), TypeCommunicationEnum.Serial);
            return new QueryPrinterResult(new byte[][] { command }, response.ToArray(), response.GetRange(4, responseLength).ToArray(), daisyStatus, commandGenerator);
        }
    }
}
