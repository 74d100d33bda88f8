/*
 * Groups plain data classes, nested in DaisyCmdDataModel, that each carry the fields of one
 * command or reply as auto-properties with no logic or validation.
 */
namespace PrinterService.Models.DaisyECRJSON
{
    public class DaisyCmdDataModel
    {
        /// <summary>
        /// Carries a single document number as an int, which is 0 when unset.
        /// </summary>
        public class FDLastDocNo
        {
            public int DocNo { get; set; }
        }

        /// <summary>
        /// FDSetDateTime and FDGetDateTime have the same shape: a date held as text rather than
        /// DateTime, so parsing and formatting happen outside these classes.
        /// </summary>
        public class FDSetDateTime
        {
            public string Date { get; set; }
        }

        public class FDGetDateTime
        {
            public string Date { get; set; }
        }

        public class FDPrintNonFiscalText
        {
            public string Text { get; set; }
        }

        /// <summary>
        /// Has two text fields, a payment given as a string, and AmountIn as a decimal that stays 0
        /// when unset.
        /// </summary>
        public class FDTotalSum
        {
            public string Text1 { get; set; }
            public string Text2 { get; set; }
            public string Payment { get; set; }
            public decimal AmountIn { get; set; }
        }

        /// <summary>
        /// Print and Display are ints rather than bools, so the type does not limit them to two
        /// states.
        /// </summary>
        public class FDSubTotal
        {
            public int Print { get; set; }
            public int Display { get; set; }
            public decimal Percent { get; set; }
        }

        /// <summary>
        /// PrnText is the only bool; Pos is a string, while Scale and High are ints.
        /// </summary>
        public class ReqCommand
        {
            public string Type { get; set; }
            public string Data { get; set; }
            public string Pos { get; set; }
            public int Scale { get; set; }
            public int High { get; set; }
            public bool PrnText { get; set; }
        }


        /// <summary>
        /// Operator and Password are ints, while every other field, including DocLinkDT, is a
        /// string that stays null when unset.
        /// </summary>
        public class FDStartFiscRcp
        {
            public string FiskMem { get; set; }
            public int Operator { get; set; }
            public int Password { get; set; }
            public string UnicSaleNum { get; set; }
            public string Invoice { get; set; }
            public string Refund { get; set; }
            public string Reason { get; set; }
            public string DocLink { get; set; }
            public string DocLinkDT { get; set; }
        }

        public class FDFiscRcpStatus
        {
            public string Refund { get; set; }
        }

        /// <summary>
        /// Price and Qty are double but Percent and Netto are decimal, so moving values between
        /// them needs an explicit conversion in C#.
        /// </summary>
        public class FDSaleItem
        {
            public string Text1 { get; set; }
            public string TaxGrp { get; set; }
            public string Sign { get; set; }
            public double Price { get; set; }
            public double Qty { get; set; }
            public decimal Percent { get; set; }
            public decimal Netto { get; set; }
        }

        /// <summary>
        /// Holds six status values, StatusByte0 through StatusByte5, each an int that defaults to
        /// 0.
        /// </summary>
        public class FDStatus
        {
            public int StatusByte0 { get; set; }
            public int StatusByte1 { get; set; }
            public int StatusByte2 { get; set; }
            public int StatusByte3 { get; set; }
            public int StatusByte4 { get; set; }
            public int StatusByte5 { get; set; }
        }

        /// <summary>
        /// All fields are strings except Sw and Country, which are ints.
        /// </summary>
        public class FDDiagnosticInfo
        {
            public string FirmwareRev { get; set; }
            public string FirmwareDate { get; set; }
            public string FirmwareTime { get; set; }
            public string ChekSum { get; set; }
            public int Sw { get; set; }
            public int Country { get; set; }
            public string SerNum { get; set; }
            public string FM { get; set; }
        }

        /// <summary>
        /// Pairs an int Item with a string Option.
        /// </summary>
        public class CmdData
        {
            public int Item { get; set; }
            public string Option { get; set; }
        }
    }
}
