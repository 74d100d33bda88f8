/*
 * Names the Datecs 700MX JSON operations and uses Description attributes to tie some of them to v3
 * HTTP paths; members without the attribute carry no path.
 */
using System.ComponentModel;

namespace PrinterService.Enums.CommandsEnum
{
    public enum Datecs700MXJSONCommandsEnum
    {
        [Description("/api/v3/pin")]
        Pin,
        Attention,
        EnvironmentParametrs,
        [Description("/api/v3/status")]
        Status,
        [Description("/api/v3/invoices/")]
        InvoicesRequestId,
        /// <summary>
        /// Invoices, InvoicesCopy and InvoicesRefunde share this path, so the path alone cannot
        /// tell them apart; InvoicesRequestId differs only by its trailing slash.
        /// </summary>
        [Description("/api/v3/invoices")]
        Invoices,
        [Description("/api/v3/invoices")]
        InvoicesCopy,
        [Description("/api/v3/invoices")]
        InvoicesRefunde,
        InvoicesCredit,
        Transactions,
        DailySales,
        DailySalesInfo,
        [Description("/api/v3/reports")]
        Reports,
        SaleInfoByDate,
        SaleinfoByNumber,
        [Description("/api/v3/cash-in-out")]
        CashInOut,
        ExDispCtrl,
        [Description("/api/v3/free-text")]
        FreeText,
        OpenDrawer,
        GetPayments,
        PostPayments,
        Settings
    }

}
