/*
 * Supplies the command byte table and refund reason codes that the inherited frame builder looks
 * up. Both tables are rebuilt as new dictionaries on every property access.
 */
using PrinterService.Enums;
using PrinterService.Models;
using System.Collections.Generic;

namespace PrinterService.BaseCommandsGenerators
{
    internal abstract class ElectronicaFiscalPrinterCommandsGenerator : ElectronicaBasePrinterCommandsGenerator
    {
		protected ElectronicaFiscalPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
			:base(baseProperty)
		{
		}

		/// <summary>
		/// Some keys share a byte. Opening a sale and opening a refund both use 0x30; the refund
		/// payload carries the extra tab-separated "R" field. Fiscal text and separation lines
		/// share 0x36, and the four serial, fiscal memory and firmware queries share 0x5a.
		/// </summary>
		public override IDictionary<PrinterCommandsEnum, byte> Commands => new Dictionary<PrinterCommandsEnum, byte>
		{
			{PrinterCommandsEnum.OpenFiscalDocument, (byte)0x30},
			{PrinterCommandsEnum.AddItemToFiscalDocument, (byte)0x31},
			{PrinterCommandsEnum.FiscalPayment, (byte)0x35},
			{PrinterCommandsEnum.WriteFiscalLine, (byte)0x36},
			{PrinterCommandsEnum.CloseFiscalDocument, (byte)0x38},
			{PrinterCommandsEnum.PrintFiscalDuplicate, (byte)0x6D},
			{PrinterCommandsEnum.DailyReport, (byte)0x45},
			{PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, (byte)0x4F},
			{PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, (byte)0x5E},
			{PrinterCommandsEnum.SummaryFiscalFromNumToNum, (byte)0x5F},
			{PrinterCommandsEnum.DetailedFiscalFromNumToNum, (byte)0x49},
			{PrinterCommandsEnum.GetStatusBytes, (byte)0x4A},
			{PrinterCommandsEnum.GetCurrentReceiptInfo, (byte)0x67},
			{PrinterCommandsEnum.GetNumberOfLastPrintedDocument, (byte)0x71},
			{PrinterCommandsEnum.GetCurrentDateTime, (byte)0x3E},
			{PrinterCommandsEnum.MovePaper, (byte)0x2C},
			{PrinterCommandsEnum.OpenNonFiscalDocument, (byte)0x26},
			{PrinterCommandsEnum.CloseNonFiscalDocument, (byte)0x27},
			{PrinterCommandsEnum.WriteNonFiscalLine, (byte)0x2A},
			{PrinterCommandsEnum.MoneyTransfer, (byte)0x46},
			{PrinterCommandsEnum.PrintDiagnostics, (byte)0x47},
			{PrinterCommandsEnum.PrintSeparationLine, (byte)0x36},
			{PrinterCommandsEnum.CancelFiscalDocument, (byte)0x82},
			{PrinterCommandsEnum.GetPrinterSerialNumber, (byte)0x5a},
			{PrinterCommandsEnum.GetPrinterFiscalMemoryNumber, (byte)0x5a},
			{PrinterCommandsEnum.GetPrinterFirmwareRevision, (byte)0x5a},
			{PrinterCommandsEnum.GetPrinterFirmwareDate, (byte)0x5a},
			{PrinterCommandsEnum.SetDateTime, (byte)0x3d},
			{PrinterCommandsEnum.GetLastFiscalRecordDateTime, (byte)0x40},
			{PrinterCommandsEnum.PrintClientInformation, (byte)0x39},
			{PrinterCommandsEnum.OpenRefundFiscalDocument, (byte)0x30},
			{PrinterCommandsEnum.SubTotal, (byte)0x33}
		};

		/// <summary>
		/// The code is written in decimal after "R" in the refund payload, so ReduceTaxBase becomes
		/// "R2".
		/// </summary>
		public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons => new Dictionary<RefundReasonEnum, byte>
		{
			{RefundReasonEnum.Return, 0x00},
			{RefundReasonEnum.OperatorMistake, 0x01},
			{RefundReasonEnum.ReduceTaxBase, 0x02}
		};
	}
}
