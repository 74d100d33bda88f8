/*
 * Gives this printer family's fiscal model its full command table and the refund reasons it
 * accepts. All frame building stays in the base class, which reads these tables through virtual
 * properties.
 */
using PrinterService.Enums;
using System.Collections.Generic;
using System;
using PrinterService.Models;
using Common.Resources;
using Common.Helpers;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Declared without a modifier, so it is internal. Its protected constructor means only derived
    /// classes can create it.
    /// </summary>
    class EltradeFiscalPrinterCommandsGenerator : EltradeBasePrinterCommandGenerator
    {
        protected EltradeFiscalPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
           : base(baseProperty)
        {

        }

        /// <summary>
        /// Replaces the base table entirely, so the base's entries are listed again. Serial number,
        /// fiscal memory number, firmware revision and firmware date share 0x5A, so their frames
        /// are byte-for-byte the same. OpenFiscalDocument and OpenRefundFiscalDocument both use
        /// 0x90 and differ only in their data.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands => new Dictionary<PrinterCommandsEnum, byte>()
        {
            {PrinterCommandsEnum.OpenFiscalDocument, 0x90 },
            {PrinterCommandsEnum.AddItemToFiscalDocument, 0x31 },
            {PrinterCommandsEnum.FiscalPayment, 0x35 },
            {PrinterCommandsEnum.WriteFiscalLine, 0x36 },
            {PrinterCommandsEnum.CloseFiscalDocument, 0x38 },
            {PrinterCommandsEnum.PrintFiscalDuplicate, 0x6D },
            {PrinterCommandsEnum.DailyReport, 0x45 },
            {PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, 0x4F },
            {PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, 0x5E },
            {PrinterCommandsEnum.SummaryFiscalFromNumToNum, 0x5F },
            {PrinterCommandsEnum.DetailedFiscalFromNumToNum, 0x49 },
            {PrinterCommandsEnum.GetStatusBytes, 0x4A },
            {PrinterCommandsEnum.GetCurrentReceiptInfo, 0x67 },
            {PrinterCommandsEnum.GetNumberOfLastPrintedDocument, 0x71 },
            {PrinterCommandsEnum.GetCurrentDateTime, 0x3E },
            {PrinterCommandsEnum.MovePaper, 0x2C },
            {PrinterCommandsEnum.OpenNonFiscalDocument, 0x26 },
            {PrinterCommandsEnum.CloseNonFiscalDocument, 0x27 },
            {PrinterCommandsEnum.WriteNonFiscalLine, 0x2A },
            {PrinterCommandsEnum.MoneyTransfer, 0x46 },
            {PrinterCommandsEnum.PrintDiagnostics, 0x47 },
            {PrinterCommandsEnum.PrintSeparationLine, 0x5C },
            {PrinterCommandsEnum.CancelFiscalDocument, 0x3C },
            {PrinterCommandsEnum.GetPrinterSerialNumber, 0x5A },
            {PrinterCommandsEnum.GetPrinterFiscalMemoryNumber, 0x5A },
            {PrinterCommandsEnum.GetPrinterFirmwareRevision, 0x5A },
            {PrinterCommandsEnum.GetPrinterFirmwareDate, 0x5A },
            {PrinterCommandsEnum.SetDateTime, 0x3D },
            {PrinterCommandsEnum.GetLastFiscalRecordDateTime, 0x40 },
            {PrinterCommandsEnum.PrintClientInformation, 0x39 },
            {PrinterCommandsEnum.OpenRefundFiscalDocument, 0x90 },
            {PrinterCommandsEnum.SubTotal, 0x33 }
        };

        /// <summary>
        /// Only these two reasons pass OpenRefundFiscalDocument's check. Each byte is inserted as
        /// one character of the refund data.
        /// </summary>
        public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons => new Dictionary<RefundReasonEnum, byte>()
        {
            {RefundReasonEnum.Return, 0x52 },
            {RefundReasonEnum.OperatorMistake, 0x4F }
        };

        /// <summary>
        /// Generic commands are not offered and always throw.
        /// </summary>
        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            throw new NotSupportedException();
        }
    }
}
