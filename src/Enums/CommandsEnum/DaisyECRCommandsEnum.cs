/*
 * Lists the Daisy ECR command set as int-backed enum members with no explicit values, so each
 * member's number is its position in the list.
 */
namespace PrinterService.Enums.CommandsEnum
{
    public enum DaisyECRCommandsEnum : int
    {
        /// <summary>
        /// Numbering runs from 0 here to 40 at InitFDDiagnosticInfo. Adding or moving a member
        /// changes the value of every member after it.
        /// </summary>
        FDPaperFeed,
        FDClisheLine,
        FDLastDocNo,
        FDStatus,
        FDFinalFiscRcrd,
        FDServiceSum,
        FDDiagnosticInfo,
        FDCurrentTaxRates,
        FDProgPLU,
        FDProgDPT,
        FDSetDateTime,
        FDGetDateTime,
        FDGetConst,
        FDGetQRData,
        FDGetFirmwareInfo,
        FDRptFromECT,
        FDDayInfo,
        FDDailyRpt,
        FDRptByOperators,
        FDRptByPLU,
        FDDailyRptDet,
        FDSummaryRptByDates,
        RefoundFDStartFiscRcp,
        FDStartFiscRcpNoPrin,
        FDStartFiscRcp,
        FDEndFiscRcp,
        FDSaleByDept,
        FDSaleByPLU,
        FDSaleItem,
        FDTotalSum,
        FDSubTotal,
        FDPrintFiscText,
        FDPrintBuyerData,
        FDFiscRcpStatus,
        FDPrintBarcode,
        FDCancelRcp,
        FDPrintDuplicateRcp,
        FDStartServiceDoc,
        FDPrintNonFiscalText,
        FDEndServiceDoc,
        InitFDDiagnosticInfo
    }
}
