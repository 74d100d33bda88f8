namespace PrinterService.Printer.Results
{
    /// <summary>Invoice type: 0 – Sale, 1 – Credit note, 2 – Debit note.</summary>
    public enum Datecs700MXJSONInvoiceType { Sale = 0, Refund = 1, DebitNote = 2 }

    /// <summary>Transaction type: 0 – normal, 1 – proForma.</summary>
    public enum Datecs700MXJSONInvoiceTransactionType { Normal = 0, ProForma = 1 }

    public enum Datecs700MXJSONInvoicePaymentType { Cash = 0 }
}
