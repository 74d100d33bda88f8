/*
 * Supplies the three lookup tables that TremolBasePrinterCommandsGenerator reads: the command byte
 * for each command kind, the byte code for each refund reason and the character code for each
 * payment type. GenerateCommand, OpenRefundFiscalDocument and FiscalPayment read these properties,
 * and each property builds a new dictionary on every access, so the tables cannot be changed at
 * run time. A helper brings a password to a fixed length.
 */
using System.Collections.Generic;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.BaseCommandsGenerators
{
    class TremolFiscalPrinterCommandsGenerator : TremolBasePrinterCommandsGenerator
    {

        protected TremolFiscalPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// Several kinds share one byte. Both line writers use 0x37, serial and fiscal memory
        /// number use 0x60, firmware revision and date use 0x21, and the fiscal and refund openers
        /// use 0x30, told apart only by their payloads. Kinds not listed here, such as PrintLogo,
        /// PrintClientInformation and GetLastFiscalRecordDateTime, make GenerateCommand throw
        /// NotSupportedException.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands
        {
            get
            {
                return new Dictionary<PrinterCommandsEnum, byte>()
                {
                    {PrinterCommandsEnum.OpenFiscalDocument, 0x30},
                    {PrinterCommandsEnum.AddItemToFiscalDocument, 0x31},
                    {PrinterCommandsEnum.FiscalPayment, 0x35},
                    {PrinterCommandsEnum.WriteFiscalLine, 0x37},
                    {PrinterCommandsEnum.CloseFiscalDocument, 0x38},
                    {PrinterCommandsEnum.PrintFiscalBarcode, 0x51},
                    {PrinterCommandsEnum.PrintFiscalDuplicate, 0x3A},
                    {PrinterCommandsEnum.DailyReport, 0x7C},
                    {PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, 0x7B},
                    {PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, 0x7A},
                    {PrinterCommandsEnum.SummaryFiscalFromNumToNum, 0x79},
                    {PrinterCommandsEnum.DetailedFiscalFromNumToNum, 0x78},
                    {PrinterCommandsEnum.GetStatusBytes, 0x20},
                    {PrinterCommandsEnum.GetCurrentReceiptInfo, 0x72},
                    {PrinterCommandsEnum.GetNumberOfLastPrintedDocument, 0x71},
                    {PrinterCommandsEnum.GetCurrentDateTime, 0x68},
                    {PrinterCommandsEnum.MovePaper, 0x2B},
                    {PrinterCommandsEnum.OpenNonFiscalDocument, 0x2E},
                    {PrinterCommandsEnum.CloseNonFiscalDocument, 0x2F},
                    {PrinterCommandsEnum.WriteNonFiscalLine, 0x37},
                    {PrinterCommandsEnum.MoneyTransfer, 0x3B},
                    {PrinterCommandsEnum.PrintDiagnostics, 0x22},
                    {PrinterCommandsEnum.CancelFiscalDocument, 0x39},
                    {PrinterCommandsEnum.GetPrinterSerialNumber, 0x60},
                    {PrinterCommandsEnum.GetPrinterFiscalMemoryNumber, 0x60},
                    {PrinterCommandsEnum.GetPrinterFirmwareRevision, 0x21},
                    {PrinterCommandsEnum.GetPrinterFirmwareDate, 0x21},
                    {PrinterCommandsEnum.SetDateTime, 0x48},
                    {PrinterCommandsEnum.OpenRefundFiscalDocument, 0x30},
                    {PrinterCommandsEnum.SubTotal, 0x33},
                };
            }
        }

        /// <summary>
        /// The code is written as a number into the refund payload, so Return sends 1. Any other
        /// reason is rejected by OpenRefundFiscalDocument.
        /// </summary>
        public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons
        {
            get
            {
                return new Dictionary<RefundReasonEnum, byte>()
                {
                    {RefundReasonEnum.OperatorMistake, 0},
                    {RefundReasonEnum.Return, 1},
                    {RefundReasonEnum.ReduceTaxBase, 2}
                };
            }
        }

        /// <summary>
        /// Only these four payment types are accepted, and any other makes FiscalPayment throw
        /// NotSupportedException.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes
        {
            get
            {
                return new Dictionary<PaymentEnum, char>()
                {
                    {PaymentEnum.Cash,'0'},
                    {PaymentEnum.WithCreditCard,'7'},
                    {PaymentEnum.VoucherPayment,'2'},
                    {PaymentEnum.OnAccount,'8'}
                };
            }
        }
        /// <summary>
        /// Keeps the last lenght characters of a longer password and left-pads a shorter one with
        /// zeros. ("12345", 4) gives "2345", and ("7", 4) gives "0007".
        /// </summary>
        public string FormatPassword(string Password, int lenght)
        {
            if (Password.Length > lenght)
                return Password.Substring(Password.Length - lenght, lenght);
            else return Password.PadLeft(lenght, '0');
        }
    }
}
