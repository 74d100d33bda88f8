using PrinterService.Enums.CommandsEnum;
using System.Collections.Generic;

namespace PrinterService.Models.DatecsJSON
{
    /// <summary>
    /// Pairs a command enum with the response model type expected back for it.
    /// </summary>
    public class Datecs700MXFreeTextModel<T>
    {
        public Datecs700MXJSONCommandsEnum datecs700MXJSONCommandsEnum;
        public T ResponseModel { get; set; }
    }

    /// <summary>
    /// JSON request
    /// | Request   | Description                                                           |
    /// |-----------|-----------------------------------------------------------------------|
    /// | Status    | DateTime,DeviceISN SerialNo. Hardware Version,IsPinRequired Make Model ,MSN Mass. Storage Serial Number,Mass. Storage Versions,Protocol Version ,Secure Element Version,Software Version,SupportedLanguages Tax Number
    ///| -----------|
    /// | Invoice   | Input Parameters, TraderSystemInvoiceNumber - MaxLength: 15 , relevantNumber - MaxLength: 50,Request Model Items,Cashier
    ///| -----------|
    /// | Report    | Input Parameters, Request Model , Startdate , Enddate ,ReportType Z x
    ///| -----------|
    /// | Cash      | Input Parameters, Request Model , OperationType(PaidIn = 0, PaidOut = 1),amount
    /// </summary>
    public class Datecs700MXJSONReq
    {
        //Status	DateTime,DeviceISN SerialNo. Hardware Version,IsPinRequired Make Model ,MSN Mass. Storage Serial Number,Mass. Storage Versions,Protocol Version ,Secure Element Version,Software Version,SupportedLanguages Tax Number
        public class Buyer
        {
              
            public string buyerAddress { get; set; }

            public string buyerName { get; set; }

            public string buyerPhone { get; set; }

            public string pinOfBuyer { get; set; }
        }

        public class Description
        {
                   
            public string value { get; set; }
        }
        public enum alignment
        {
            //Invoice or free text line alignment
            Left = 0,
            Center = 1,
            Right = 2
        }


        public enum format
        {
            //Invoice or free text line format bold, italic, underline, dw (double width) or dh (double height), used for customizing printing - invoice or free text
            Bold = 0,
            Italic = 1,
            Underline = 2,
            DoubleHeight = 3,
            DoubleWidth = 4
        }

        public class Item
        {
            public List<Description> description { get; set; }

            public string discount { get; set; }


            public string hsCode { get; set; }

            public string name { get; set; }

            /// <summary>
            /// Nullable, so a missing value stays null instead of becoming 0.
            /// </summary>
            public decimal? quantity { get; set; }
           
            public decimal? unitPrice { get; set; }
           
            public decimal? totalAmount { get; set; }
        }

        public enum lineType
        {
            //Barcode - code bar tupe:
            //QR - QR code
            //EAN8 - EAN-8 code
            //EAN13 - EAN-13 code
            //Code128 - Code-128 code
            //Interleaved - Interleaved-2of5 code with checksum
            Text = 0,
            EAN8 = 1,
            EAN13 = 2,
            Code128 = 3,
            QR = 4,
            Interleaved = 5,
        }
        public class Line
        {
            //Barcode alignment: Left, Center, Right
            public string alignment { get; set; }

            //Barcode format: Bold, Italic, Underline, Db(Double heigh), Dw(Double width)
            public string format { get; set; }

            //Barcode type: QR, EAN8, EAN13, Code128, Interleaved
            public string lineType { get; set; }

         

            public string value { get; set; }
        }

        public class Payment
        {
            /// <summary>
            /// .This value shouldn`t be negative number. Amount shouldn be equal to 0 for Copy and Pro Forma invoice
            /// </summary>
            public decimal amount { get; set; }

            /// <summary>
            /// An integer code whose meaning is set by the device protocol.
            /// </summary>
            public int paymentType { get; set; }
        }

        public class Invoice
        {
            public Buyer buyer { get; set; }

            public string cashier { get; set; }

            public string ExemptionNumber { get; set; }

            //Invoice type: 0 – Sale, 1 – Credit note, 2 – Debit note
            public int invoiceType { get; set; }

            public List<Item> items { get; set; }

            public List<Line> lines { get; set; }

            public List<Payment> payment { get; set; }

            /// <summary>
            /// At most 50 characters, as stated in the request table above.
            /// </summary>
            public string relevantNumber { get; set; }

            /// <summary>
            /// At most 15 characters, as stated in the request table above.
            /// </summary>
            public string TraderSystemInvoiceNumber { get; set; }

            //Transaction type: 0 – normal, 1 – proForma
            public int transactionType { get; set; }


        }

        public class InvoiceCopy
        {
            //Invoice type: 0 – Sale, 1 – Credit note, 2 – Debit note
            public int invoiceType { get; set; }

            public string relevantNumber { get; set; }

            //Transaction type: 0 – normal, 1 – proForma
            public int transactionType { get; set; }
        }
        /// <summary>
        /// operationType 0 adds cash and 1 removes it. amount is a decimal, so no rounding happens
        /// on the client side.
        /// </summary>
        public class CashIinOut
        {
            /// <summary>
            /// operationType (PaidIn = 0, PaidOut = 1), amount
            /// </summary>
            public decimal amount { get; set; }

            /// <summary>
            /// Cash operation: 0 – in, 1 – out
            /// </summary>
            public int operationType { get; set; }
        }

        public class Reports
        {
            /// <summary>
            /// Dates are plain strings and passed through unparsed, so the device's own format
            /// applies.
            /// </summary>
            public string startDate { get; set; }

            public string endDate { get; set; }

            //Report type: z, x
            public string reportType { get; set; }
        }

        public class FreeText
        {
            public List<Line> lines { get; set; }
        }
    }
}
