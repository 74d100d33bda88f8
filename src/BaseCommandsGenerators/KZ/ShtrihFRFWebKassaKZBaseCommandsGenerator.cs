/*
 * Supplies the command-code table for an abstract generator built on BaseCommandsGenerator, and
 * passes its property object straight to the base constructor. The Commands property builds a new
 * dictionary on every access, so changes made to a returned instance do not persist.
 */
using PrinterService.Enums;
using PrinterService.Models;
using System.Collections.Generic;

namespace PrinterService.BaseCommandsGenerators.KZ
{
    abstract class ShtrihFRFWebKassaKZBaseCommandsGenerator : BaseCommandsGenerator
    {
        public ShtrihFRFWebKassaKZBaseCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {

        }

        /// <summary>
        /// CancelFiscalDocument and Annulment both map to 0x88, so both produce the same opcode. An
        /// operation missing from this table has no code here.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands => new Dictionary<PrinterCommandsEnum, byte>
        {
            [PrinterCommandsEnum.WriteNonFiscalLine] = 0x17,
            [PrinterCommandsEnum.AddItemToFiscalDocument] = 0x80,
            [PrinterCommandsEnum.FiscalPayment] = 0x85,
            [PrinterCommandsEnum.DailyReportZ] = 0x41,
            [PrinterCommandsEnum.DailyReportX] = 0x40,
            [PrinterCommandsEnum.SummaryFiscalReportFromDateToDate] = 0xa2,
            [PrinterCommandsEnum.SummaryFiscalFromNumToNum] = 0xA3,
            [PrinterCommandsEnum.MoneyPayIn] = 0x50,
            [PrinterCommandsEnum.MoneyPayOut] = 0x51,
            [PrinterCommandsEnum.OpenDay] = 0xF4,
            [PrinterCommandsEnum.OpenFiscalDocument] = 0x8D,
            [PrinterCommandsEnum.PrintFiscalDuplicate] = 0x8C,
            [PrinterCommandsEnum.OpenNonFiscalDocument] = 0xE2,
            [PrinterCommandsEnum.CloseNonFiscalDocument] = 0xE3,
            [PrinterCommandsEnum.CancelFiscalDocument] = 0x88,
            [PrinterCommandsEnum.GetStatusBytes] = 0x11,
            [PrinterCommandsEnum.OpenRefundFiscalDocument] = 0x82,
            [PrinterCommandsEnum.Annulment] = 0x88,
            [PrinterCommandsEnum.RegistrByID] = 0x1A,
        };
    }
}
