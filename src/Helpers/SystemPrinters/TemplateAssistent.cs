/*
 * Turns receipt-template markup into fixed-width printer text and into drawing objects.
 * MacrosStructure maps every macro to a source property path, a kind and a format or literal
 * parameter. ValueFromeObject follows that path by reflection through GetProperty and formats the
 * value with FormatValue. Alignment helpers strip or apply tags such as <Right>, <Center>,
 * <Stretch> and the break tags to fit a line into a given character width, and PositionLimitText
 * pads segments to widths written inside Limit tags. AligmentList and MacrosStructure are static
 * caches filled on first read and shared by every caller, and AligmentList is derived from the
 * table. GetFontStyle and QRimg build the Font and the QR Image used for drawing.
 */
using QRCodeEncoderLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using PrinterService.Enums;
using PrinterService.Enums.SytemPrinters;

namespace PrinterService.Helpers.SystemPrinters
{
    /// <summary>
    /// Every member is static, so the two lazily built caches below are process-wide and are filled
    /// by whichever caller reads them first.
    /// </summary>
    static class TemplateAssistent
    {
        /// <summary>
        /// Cache for AligmentList; stays null until the getter first runs, then holds the same list
        /// object for the life of the process.
        /// </summary>
        private static List<string> aligmentList;
        /// <summary>
        /// Returns the bracketed tag text of every macro marked MacrosStateEnum.Aligment in
        /// MacrosStructure: "&lt;Left&gt;", "&lt;Center&gt;", "&lt;Right&gt;", "&lt;Stretch&gt;",
        /// "&lt;LimitL&gt;", "&lt;LimitR&gt;" and "&lt;LimitC&gt;". The break tags are BrAligment,
        /// so they are not in it. Callers get the cached List itself, so adding to it or removing
        /// from it changes what ReplaceAllAlignments strips for everyone.
        /// </summary>
        public static List<string> AligmentList
        {
            get
            {
                if (aligmentList == null) 
                {
                    // The tag text is the enum member name wrapped in angle brackets, so template
                    // tags must match that name exactly and case-sensitively; "<center>" is not
                    // treated as an alignment tag. Reading MacrosStructure here also forces the
                    // macro table to be built.
                    aligmentList = MacrosStructure.Where(x => x.Value.macrosState == MacrosStateEnum.Aligment).Select(x => "<" + x.Key.ToString() + ">").ToList();
                } 
                return aligmentList;
            }
        }
        /// <summary>
        /// Two-decimal pattern shared by ItemPriceFull in the table and by the "%" branch of
        /// ValueFromeObject, so changing it changes both; with it, 20 is shown as "20.00%".
        /// </summary>
        internal static string PriceFormater { get { return "0.00"; } }
        /// <summary>
        /// Decimal-place count that matches the two places in PriceFormater; keep the two in step
        /// if either one changes.
        /// </summary>
        internal static int PriceDigits { get { return 2; } }

        public static string WindowsPathFolder = @"C:\ProgramData\Telbebex\Fisco";
        /// <summary>
        /// Macros are held here as enum values, unlike VatMacros, which holds names. Only the field
        /// reference is readonly; the List contents can still be changed by any caller.
        /// </summary>
        public static readonly List<AllMacrosEnum> DeleteNullLineMacros = new List<AllMacrosEnum>
        {
            AllMacrosEnum.TotalDiscount,
            AllMacrosEnum.Discount,
            AllMacrosEnum.Change,
            AllMacrosEnum.DocumentNumber,
            AllMacrosEnum.FormatedOperationNumber,
            AllMacrosEnum.Owner,
            AllMacrosEnum.OwnerAddress,
            AllMacrosEnum.OwnerVATID,
            AllMacrosEnum.OwnerTaxID,
            AllMacrosEnum.LotName,
            AllMacrosEnum.ProductionDate,
            AllMacrosEnum.ExpiryDate,
            AllMacrosEnum.SerialNumber,
            AllMacrosEnum.Location
        };

        /// <summary>
        /// Holds macro names as strings produced by ToString(), so membership tests compare against
        /// a tag name parsed from text rather than an enum value. It includes ItemTotalNet and
        /// strVATCaption besides the VAT entries, and its contents stay mutable like the list
        /// above.
        /// </summary>
        public static readonly List<string> VatMacros = new List<string>
        {
            AllMacrosEnum.VATPercent.ToString(),
            AllMacrosEnum.VATValue.ToString(),
            AllMacrosEnum.VATBase.ToString(),
            AllMacrosEnum.VATCode.ToString(),
            AllMacrosEnum.strVATCaption.ToString(),
            AllMacrosEnum.ItemTotalNet.ToString()
        };

        /// <summary>
        /// Family name used for every Font that GetFontStyle creates, including the 8-point
        /// fallback; assigning a new name affects only fonts created afterwards.
        /// </summary>
        public static string FontName = "Lucida Console";

        /// <summary>
        /// Backing store for MacrosStructure; null until the first read, after which the same
        /// dictionary is reused.
        /// </summary>
        private static Dictionary<AllMacrosEnum, (InObjectEnum inObject, MacrosStateEnum macrosState, string param)> macrosStructure { get; set; } = null;
        /// <summary>
        /// Each entry pairs a macro with three values. inObject is the property path
        /// ValueFromeObject reads; underscores mark nested properties (see GetProperty), and none
        /// means there is no source property. macrosState is the kind of macro. param is a .NET
        /// format string such as "0.00" or "dd.MM.yyyy", or one of the codes "%" and "ToUpper" that
        /// ValueFromeObject handles itself, or, for Resource entries, the literal text.
        /// </summary>
        public static Dictionary<AllMacrosEnum, (InObjectEnum inObject, MacrosStateEnum macrosState, string param)> MacrosStructure
        {
            get
            {
                if (macrosStructure == null)
                {
                    // The collection initializer calls Add for each entry, so a key listed twice
                    // throws ArgumentException on the first read of this property. The
                    // LocalizationService texts for the Resource entries and for ReportType are
                    // fetched once, here, and stay in the cache, so a later change of language is
                    // not reflected in these entries.
                    macrosStructure = new Dictionary<AllMacrosEnum, (InObjectEnum inObject, MacrosStateEnum macrosState, string param)> {
                        { AllMacrosEnum.Date, (InObjectEnum.PrintDate, MacrosStateEnum.Propery, "dd.MM.yyyy" )},
                        { AllMacrosEnum.Time, (InObjectEnum.PrintDate, MacrosStateEnum.Propery, "HH:mm:ss" )},
                        { AllMacrosEnum.DateTime, (InObjectEnum.PrintDate, MacrosStateEnum.Propery, "dd.MM.yyyy HH:mm:ss" )},
                        { AllMacrosEnum.Operator, (InObjectEnum.UserName, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OperatorCode, (InObjectEnum.UserNumber, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OperatorGroup, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.Object, (InObjectEnum.PublisherObjectName, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ObjectCode, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ObjectGroup, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.Partner, (InObjectEnum.RecepientName, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerCode, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerMOL, (InObjectEnum.RecepientOwner, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ClientName, (InObjectEnum.ClientName, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerVATID, (InObjectEnum.RecepientTaxNumber, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerTaxID, (InObjectEnum.RecepientIdentification, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerAddress, (InObjectEnum.RecepientAddress, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerCity, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerAddressShort, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerPhone, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerBalance, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerCardNumber, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerPaymentDays, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerDiscount, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerDuty, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerGroup, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerNote1, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.PartnerNote2, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.Guests, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.Owner, (InObjectEnum.PublisherName, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OwnerCode, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OwnerMOL, (InObjectEnum.PublisherOwner, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OwnerVATID, (InObjectEnum.PublisherIdentification, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OwnerTaxID, (InObjectEnum.PublisherTaxNumber, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OwnerCity, (InObjectEnum.none, MacrosStateEnum.Propery, "" ) },
                        { AllMacrosEnum.OwnerAddress, (InObjectEnum.PublisherAddress, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OwnerAddressShort, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OwnerPhone, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OwnerNote1, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.OwnerNote2, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        
                        { AllMacrosEnum.UserCode, (InObjectEnum.UserNumber, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.UserGroup, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},


                        { AllMacrosEnum.Discount, (InObjectEnum.DiscountValueCalculated, MacrosStateEnum.Propery, "0.00" )},
                        { AllMacrosEnum.ItemsCount, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.TotalQtty, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},


                        { AllMacrosEnum.Document, (InObjectEnum.DocumentName, MacrosStateEnum.Propery, "00000000" )},
                        { AllMacrosEnum.Left, (InObjectEnum.none, MacrosStateEnum.Aligment, "" )},
                        { AllMacrosEnum.Center, (InObjectEnum.none, MacrosStateEnum.Aligment, "" )},
                        { AllMacrosEnum.Right, (InObjectEnum.none, MacrosStateEnum.Aligment, "" )},
                        { AllMacrosEnum.Stretch, (InObjectEnum.none, MacrosStateEnum.Aligment, "" )},
                        { AllMacrosEnum.Empty, (InObjectEnum.none, MacrosStateEnum.Text, "" )},
                        { AllMacrosEnum.Esc, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.GS, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.Beep, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.File, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.Random, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.BackSpace, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.Tab, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.Cutter, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.Delay, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.KickDrawer, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.LimitL, (InObjectEnum.none, MacrosStateEnum.Aligment, "" )},
                        { AllMacrosEnum.LimitR, (InObjectEnum.none, MacrosStateEnum.Aligment, "" )},
                        { AllMacrosEnum.LimitC, (InObjectEnum.none, MacrosStateEnum.Aligment, "" )},
                        { AllMacrosEnum.Chr00, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.Chr01, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.ChrFE, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.ChrFF, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.Table, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.TableCode, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.TableGroup, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.FontSizeINC, (InObjectEnum.none, MacrosStateEnum.DrawSetings, "" )},
                        { AllMacrosEnum.FontSizeDEC, (InObjectEnum.none, MacrosStateEnum.DrawSetings, "" )},
                        { AllMacrosEnum.FontBoldON, (InObjectEnum.none, MacrosStateEnum.DrawSetings, "" )},
                        { AllMacrosEnum.FontBoldOFF, (InObjectEnum.none, MacrosStateEnum.DrawSetings, "" )},
                        { AllMacrosEnum.FontItalicON, (InObjectEnum.none, MacrosStateEnum.DrawSetings, "" )},
                        { AllMacrosEnum.FontItalicOFF, (InObjectEnum.none, MacrosStateEnum.DrawSetings, "" )},
                        
                        { AllMacrosEnum.ASK, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.PaperLess, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.Symbol, (InObjectEnum.none, MacrosStateEnum.Method, "-" )},
                        { AllMacrosEnum.Counter, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ServiceChargePercent, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.QRCode, (InObjectEnum.VerificationUrl, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.Picture, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.NonFiscalReceipt, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        
                        { AllMacrosEnum.OperationCaption, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.SaleCaption, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.RefundCaption, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.OrderCounter, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.BigOrderCounter, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.SoftwareName, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.SoftwareVersion, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.DeliveryDate, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.ItemName, (InObjectEnum.ItemName, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemCode, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemGroup, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemPrice, (InObjectEnum.SinglePrice, MacrosStateEnum.Propery, "0.00" )},
                        { AllMacrosEnum.ItemPriceNet, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemPriceFull, (InObjectEnum.SinglePrice, MacrosStateEnum.Propery, PriceFormater )},
                        { AllMacrosEnum.ItemPriceNetFull, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemQtty, (InObjectEnum.Quantity, MacrosStateEnum.Propery, "0.000" )},
                        { AllMacrosEnum.ItemQttyEx, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemTotal, (InObjectEnum.Price, MacrosStateEnum.Propery, "0.00" )},
                        { AllMacrosEnum.ItemTotalNet, (InObjectEnum.PriceWithoutVAT, MacrosStateEnum.Propery, "0.00" )},
                        { AllMacrosEnum.ItemTotalFull, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemTotalNetFull, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemVATCode, (InObjectEnum.VAT_Index, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.ItemVATPercent, (InObjectEnum.none, MacrosStateEnum.Propery, "%" )},
                        { AllMacrosEnum.ItemVatValue, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemTotalVatValue, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemDiscountTotal, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemDiscountPercent, (InObjectEnum.ItemDiscountPercent, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.DiscountPercent, (InObjectEnum.DiscountPercent, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemDiscountTotalNet, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemDescription, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ItemMeasure, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.DocInfo, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Calc, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.CalcPrice, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.CalcQtty, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Format0, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Format0_0, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Format0_00, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Format0_000, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Format0_0000, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Format0_00000, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Format0_000000, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Note, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.FreeText, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Exec, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.EAN13, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.EAN8, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Barcode, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Null, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.ToWords, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.GroupAlias, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.GroupTotal, (InObjectEnum.none, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Total, (InObjectEnum.Total, MacrosStateEnum.Propery, "0.00" )},
                        { AllMacrosEnum.TotalCaption, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strTotal")) },
                        { AllMacrosEnum.TotalNet, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.TotalCaptionNet, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.TotalFull, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.TotalNetFull, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.TotalDiscount, (InObjectEnum.TotalDiscount, MacrosStateEnum.Propery, "0.00" )},
                        { AllMacrosEnum.TotalNetDiscount, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.TotalDiscountPercent, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.Change, (InObjectEnum.Change, MacrosStateEnum.Propery, "0.00" )},
                        { AllMacrosEnum.strChangeCaption, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strChangeCaption")) },
                        { AllMacrosEnum.Payments, (InObjectEnum.Payments, MacrosStateEnum.Propery, "0.00" )},
                        { AllMacrosEnum.PaymentsCaption, (InObjectEnum.TypeOfPayment, MacrosStateEnum.Propery, "ToUpper" )},
                        { AllMacrosEnum.VATCode, (InObjectEnum.VATname, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.VATPercent, (InObjectEnum.Percent, MacrosStateEnum.Propery, "%" )},
                        { AllMacrosEnum.VATBase, (InObjectEnum.VATBase, MacrosStateEnum.Propery, "0.00" )},
                        { AllMacrosEnum.VATValue, (InObjectEnum.OnlyVat, MacrosStateEnum.Propery, "0.00" )},
                        { AllMacrosEnum.VATTotal, (InObjectEnum.Turnover, MacrosStateEnum.Method, "0.00" )},
                        { AllMacrosEnum.TotalOverAll, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.KitchenReceiptCaption, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.TotalPrevBalance, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.VatValueNet, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.ElectronicPointsUsed, (InObjectEnum.none, MacrosStateEnum.Propery, "" )},
                        { AllMacrosEnum.DateTimeNow, (InObjectEnum.none, MacrosStateEnum.Method, "" )},
                        { AllMacrosEnum.ReportType, (InObjectEnum.ReportName, MacrosStateEnum.Propery, " - "+Common.Resources.LocalizationService.GetValue("strReport") )},
                        { AllMacrosEnum.SalesQuantityReport,(InObjectEnum.SalesQuantity, MacrosStateEnum.Propery, "0.00")},
                        { AllMacrosEnum.TotalAmountReport, (InObjectEnum.TotalAmount, MacrosStateEnum.Propery, "0.00")},
                        { AllMacrosEnum.VerificationUrl, (InObjectEnum.VerificationUrl, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PrePrint, (InObjectEnum.none, MacrosStateEnum.Method, "")},
                        { AllMacrosEnum.PostPrint, (InObjectEnum.none, MacrosStateEnum.Method, "")},
                        { AllMacrosEnum.DocumentName, (InObjectEnum.DocumentName, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.DocumentNumber, (InObjectEnum.DocumentNumber, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.BreakLeft, (InObjectEnum.none, MacrosStateEnum.BrAligment, "")},
                        { AllMacrosEnum.BreakRighte, (InObjectEnum.none, MacrosStateEnum.BrAligment, "")},
                        { AllMacrosEnum.BreakCentr, (InObjectEnum.none, MacrosStateEnum.BrAligment, "")},
                        { AllMacrosEnum.DateOfDocument, (InObjectEnum.DateOfDocument, MacrosStateEnum.Propery, "dd.MM.yyyy")},
                        { AllMacrosEnum.DateOfPayment, (InObjectEnum.DateOfPayment, MacrosStateEnum.Propery, "dd.MM.yyyy")},
                        { AllMacrosEnum.DateOfPublished, (InObjectEnum.DateOfPublished, MacrosStateEnum.Propery, "dd.MM.yyyy")},
                        { AllMacrosEnum.PaymentType, (InObjectEnum.TypeOfPayment, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.FormatedOperationNumber, (InObjectEnum.FormatedOperationNumber, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.DeviceSerialNuber, (InObjectEnum.DeviceSerialNuber, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.strTotalCaption, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strTotal")) },
                        { AllMacrosEnum.strNiceDay, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strNiceDay")) },
                        { AllMacrosEnum.strStockReceipt, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strStockReceipt")) },
                        { AllMacrosEnum.strOperationNumber, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strOperationNumber")) },
                        { AllMacrosEnum.strRecipient, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strRecipient")) },
                        { AllMacrosEnum.strUIC, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strUIC")) },
                        { AllMacrosEnum.strVAT, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strVAT")) },
                        { AllMacrosEnum.strAddress, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strAddress")) },
                        { AllMacrosEnum.strMOL, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strMOL")) },
                        { AllMacrosEnum.strReceivedBy, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strReceivedBy")) },
                        { AllMacrosEnum.strSignature, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strSignature")) },
                        { AllMacrosEnum.strCreatedBy, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strCreatedBy")) },
                        { AllMacrosEnum.strInvoice, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strInvoice")) },
                        { AllMacrosEnum.strInvoiceDocument, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strInvoiceDocument")) },
                        { AllMacrosEnum.strTotal, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strTotal")) },
                        { AllMacrosEnum.strPaymentType, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strPaymentType")) },
                        { AllMacrosEnum.strVATTurnover, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strVATTurnover")) },
                        { AllMacrosEnum.strVATGroup, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strVATGroup")) },
                        { AllMacrosEnum.strVATNetValue, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strVATNetValue")) },
                        { AllMacrosEnum.strMaturityDate, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strMaturityDate")) },
                        { AllMacrosEnum.strBankName, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strBankName")) },
                        { AllMacrosEnum.strBIC, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strBIC")) },
                        { AllMacrosEnum.strIBAN, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strIBAN")) },
                        { AllMacrosEnum.strTaxEventDate, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strTaxEventDate")) },
                        { AllMacrosEnum.strInvoiceNumber, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strInvoiceNumber")) },
                        { AllMacrosEnum.strPaymentDocument, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strPaymentDocument")) },
                        { AllMacrosEnum.strLot, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strLot")) },
                        { AllMacrosEnum.strBestBefore, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strBestBefore")) },
                        { AllMacrosEnum.strTotalDiscount, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strTotalDiscount")) },
                        { AllMacrosEnum.strDiscount, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strDiscount")) },
                        { AllMacrosEnum.strVATCaption, (InObjectEnum.none, MacrosStateEnum.Resource, Common.Resources.LocalizationService.GetValue("strVATGroup")) },
                        { AllMacrosEnum.PinPadMerchant, (InObjectEnum.Merchant, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadAmount, (InObjectEnum.Amount, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadCashBack, (InObjectEnum.CashBack, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadTerminalIdentification, (InObjectEnum.TerminalIdentification, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadCardNumber, (InObjectEnum.CardNumber, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadCardInterfaceText, (InObjectEnum.CardInterfaceText, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadTransactionTypeName, (InObjectEnum.TransactionTypeName, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadSignatureNeedText, (InObjectEnum.SignatureNeedText, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadPaymentSystem, (InObjectEnum.PaymentSystem, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadCardHolderName, (InObjectEnum.CardHolderName, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadTransactionNumber, (InObjectEnum.TransactionNumber, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadTransactionDateTime, (InObjectEnum.TransactionDateTime, MacrosStateEnum.Propery, "") },
                        { AllMacrosEnum.PinPadReferenceNumber,(InObjectEnum.ReferenceNumber, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadAutorizationCode,(InObjectEnum.AutorizationCode, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadUserNumber,(InObjectEnum.UserNumber, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadUserPassword,(InObjectEnum.UserPassword, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadMerchantIdentification,(InObjectEnum.Merchant_MerchantIdentification, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadMerchantPhone,(InObjectEnum.Merchant_MerchantPhone, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadMerchantPostCode,(InObjectEnum.Merchant_MerchantPostCode, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadMerchantTitle,(InObjectEnum.Merchant_MerchantTitle, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadMerchantAddress,(InObjectEnum.Merchant_MerchantAddress, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadMerchantCity,(InObjectEnum.Merchant_MerchantCity, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PinPadMerchantName,(InObjectEnum.Merchant_MerchantName, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.strCard , (InObjectEnum.none,  MacrosStateEnum.Resource, "")},
                        { AllMacrosEnum.LotName , (InObjectEnum.LotName, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.ProductionDate , (InObjectEnum.ProductionDate, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.ExpiryDate , (InObjectEnum.ExpiryDate, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.SerialNumber , (InObjectEnum.SerialNumber, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.Location , (InObjectEnum.Location, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PublisherBankName, (InObjectEnum.PublisherBankName, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PublisherBankCode, (InObjectEnum.PublisherBankCode, MacrosStateEnum.Propery, "")},
                        { AllMacrosEnum.PublisherBankAcct, (InObjectEnum.PublisherBankAcct, MacrosStateEnum.Propery, "")}
                    };

                    // Returns the freshly built table; every later read takes the else branch and
                    // gets the same instance.
                    return macrosStructure;
                }
                else return macrosStructure;
            }
        }

        /// <summary>
        /// Splits one template line into rows of at most length characters, appends them to
        /// breakText, and keeps a &lt;Stretch&gt; tag on the last row when the tag falls there.
        /// stretchPosition is the index of the word Stretch, one past its '&lt;', and lines is the
        /// row that index falls on. Both are measured on the raw text, while the rows are cut from
        /// the tag-free text. length must be positive, or the divisions throw
        /// DivideByZeroException.
        /// </summary>
        internal static void BreakTextDetail(List<string> breakText, string text, int length, string v2)
        {
            var stretchPosition = text.IndexOf(AllMacrosEnum.Stretch.ToString());
            // With no tag, IndexOf gives -1 and integer division gives 0, so lines is 0, the same
            // as for a tag that falls in the first row.
            var lines = stretchPosition / length;
            string curentLine = ReplaceAllAlignments(text);
            // Index of the last row the tag-free text will need when split; it is compared with
            // lines to tell whether the tag sits on that last row.
            var newLineLenth = curentLine.Length / length;
     
            // Cuts full-width chunks off the front. A remainder of exactly length characters stays
            // in curentLine instead of leaving an empty extra row.
            while (curentLine.Length > length)
            {
                string subLine = curentLine.Substring(0, length);
                breakText.Add(subLine);
                curentLine = curentLine.Substring(subLine.Length);
            } 

            if (lines == newLineLenth)
            {
                // Characters already in breakText plus one per row. This counts any rows added
                // before this call as well as the ones just cut.
                var stretchLineBreakCount = breakText.Select(s => s.Length).Sum() + breakText.Count;

                if (stretchPosition == stretchLineBreakCount)
                    stretchPosition = 0;
                else
                    stretchPosition -= lines * length;

                // A value of 0 or less, including -1 when there is no tag, adds the remainder
                // without any tag.
                if (stretchPosition > 0)
                {
                    var newText = new StringBuilder(curentLine);
                    // Inserts at stretchPosition - 1 because the index points at the S of Stretch,
                    // so the tag goes back where its '<' stood.
                    newText.Insert(stretchPosition - 1, "<"+ AllMacrosEnum.Stretch.ToString()+">");
                    breakText.Add(newText.ToString());
                }
                else breakText.Add(curentLine);

            } else
            {
                // Reached when the tag lies on an earlier row, or when the line has no tag and
                // needs more than one row.
                breakText.Add(curentLine.ToString());

                // Starts at index 1, so the first row keeps its left alignment and every later row
                // in the list is right-aligned to length, including rows present before this call.
                // Example: 50 characters at width 40 give one 40-character row, then a row of 30
                // spaces followed by the last 10 characters.
                for (int i = 1; i < breakText.Count; i++)
                {
                    breakText[i] =  breakText[i].PadLeft(length, ' ');
                }
            }
        } 

        /// <summary>
        /// Encodes text into a matrix of dark and light modules with the QRCodeEncoderLibrary
        /// encoder and renders it with QRSaveBitmapImage using that class's default settings. The
        /// returned Image is IDisposable and belongs to the caller.
        /// </summary>
        public static Image QRimg(string text)
        {
            var enc = new QRCodeEncoderLibrary.QREncoder();

            bool[,] arr = enc.Encode(text);
            var save = new QRCodeEncoderLibrary.QRSaveBitmapImage(arr);
            var image = save.CreateQRCodeBitmap();

            return image;
        }

        /// <summary>
        /// Applies width limits written as tags after each segment. For example,
        /// "Name&lt;LimitL8&gt;Qty&lt;LimitR5&gt;rest" becomes "Name    " + "  Qty" + "rest". The
        /// line is first cut after each '&gt;' into segment-plus-tag pieces, and whatever follows
        /// the last '&gt;' is appended unchanged.
        /// </summary>
        public static string PositionLimitText(string Line)
        {
            var Result = string.Empty;
            List<string> inTextMacros = new List<string>();

            var strLen = 0;
            string text = string.Empty;
            string confitEmptyText = Line;
            // Each pass moves the text up to and including the next '>' into inTextMacros. Once no
            // '>' remains, the rest becomes the trailing text and the loop ends.
            while (confitEmptyText.Length > 0)
            {
                strLen = confitEmptyText.IndexOf(">") + 1;
                inTextMacros.Add(confitEmptyText.Substring(0, strLen));
                confitEmptyText = confitEmptyText.Substring(strLen, (confitEmptyText.Length - strLen));
                if (!confitEmptyText.Contains(">"))
                {
                    text = confitEmptyText;
                    confitEmptyText = string.Empty;
                }
            }

            // Pieces are emitted in their original order, each replaced by its padded or truncated
            // segment, so the tags themselves never reach the result.
            foreach (var item in inTextMacros)
            {
                // The segment text is everything before the tag's '<'.
                var textRed = item.Substring(0, item.IndexOf('<'));
                string pattern = @"\<(.+?)\>";
                Match match = Regex.Match(item, pattern);

                if (match.Success)
                {
                    string macrosResult = match.Groups[1].Value;
                    // The first six characters of the tag body are taken as the macro name and the
                    // rest as the width. This fits LimitL, LimitC and LimitR, each six letters
                    // long: "LimitR12" gives the name LimitR and the width "12".
                    var limitvalue = macrosResult.Substring(6, macrosResult.Length - 6);
                    macrosResult = macrosResult.Substring(0, 6);
                    AllMacrosEnum macros;
                    // A tag that parses to any other macro still reaches LineLimit, which returns
                    // "" for it, so that segment's text is left out of the result.
                    if (Enum.TryParse(macrosResult, out macros))
                        Result += LineLimit(macros, textRed, limitvalue);
                }
            }
            return Result + text;
        }

        ///Font
        public static Font GetFontStyle(int[] fontSettings)
        { 
            if (fontSettings[1] == 1 && fontSettings[2] == 1)
            {
                //Bold and Italic 3
                return new Font(FontName, (float)fontSettings[0], FontStyle.Bold | FontStyle.Italic);
            }
            else if (fontSettings[1] == 0 && fontSettings[2] == 0)
            {
                //0
                return new Font(FontName, (float)fontSettings[0], FontStyle.Regular);
            }
            else if (fontSettings[1] == 1 && fontSettings[2] == 0)
            {
                //bold 1
                return new Font(FontName, (float)fontSettings[0], FontStyle.Bold);
            }
            else if (fontSettings[1] == 0 && fontSettings[2] == 1)
            {//italic 2
                return new Font(FontName, (float)fontSettings[0], FontStyle.Italic);
            }
            // Reached when a flag is neither 0 nor 1, e.g. {10, 2, 0}. The requested size is then
            // ignored and 8-point regular is used.
            return new Font(FontName, 8, FontStyle.Regular);
        }

        /// <summary>
        /// Returns what is left of text after whole rows of length characters. The row count comes
        /// from the text without the tag, but the cut is made on the text with the tag still in it.
        /// Example: "ABCDEFGHIJ&lt;Right&gt;KL" at width 5 strips to 12 characters, giving 2 rows,
        /// so the first 10 characters are dropped and "&lt;Right&gt;KL" remains.
        /// </summary>
        private static string textBr(string text, string aligment, int length)
        {
            var rowsCount = text.Replace(aligment, "").Length / length;
            text = text.Substring(rowsCount * length, text.Length - (rowsCount * length));
            if (text.Contains(aligment))
            {
                return text;
            }
            else return text.Replace(aligment, "");
        }
        /// <summary>
        /// Splits a line into rows of at most length characters, keeping a &lt;Stretch&gt; tag on
        /// the last row so that PositionAligmentText can spread it later. length must be positive.
        /// </summary>
        public static void BreakText(List<string> breakText, string text, int length, string brAligment)
        {
            var curentLine = string.Empty;

            if (text.Contains("<Stretch>"))
            {
                // Only the part before the first tag is chunked; the text after it is handled
                // below as one right-hand value.
                string[] aligmentypeArr = Regex.Split(text, "<Stretch>");
                curentLine = aligmentypeArr[0];
                for (; curentLine.Length > length; curentLine = curentLine.Substring(length))
                {
                    breakText.Add(curentLine.Substring(0, length));
                }

                // When the last left-hand row and the right-hand value don't fit together, they go
                // on separate rows. At width 10, "Total:<Stretch>123.45" gives "Total:" and "
                // <Stretch>123.45", while "Sum:<Stretch>5" stays as one row, "Sum:<Stretch>5".
                if (curentLine.Length + aligmentypeArr[1].Length > length)
                {
                    breakText.Add(curentLine ?? "");
                    breakText.Add(" <Stretch>" + aligmentypeArr[1]);
                }
                else breakText.Add(curentLine + "<Stretch>" + aligmentypeArr[aligmentypeArr.Length - 1]);
            }
            else
            {
                for (; curentLine.Length > length; curentLine = curentLine.Substring(length))
                {
                    breakText.Add(curentLine.Substring(0, length));
                }
                breakText.Add(curentLine.PadLeft((length - curentLine.Length), ' '));
            }
        } 

        /// <summary>
        /// Removes every tag in AligmentList from the string, so "&lt;Center&gt;Thank you" becomes
        /// "Thank you". Only exact tags match, so "&lt;LimitL12&gt;" and break tags such as
        /// "&lt;BreakLeft&gt;" stay in the text.
        /// </summary>
        public static string ReplaceAllAlignments(string inputString)
        {
            // Aggregate starts from inputString and applies one Replace per listed tag in turn.
            var aling = AligmentList.Aggregate<string, string>(inputString, (current, alignment) => current.Replace(alignment, ""));
            return aling;
        }

        /// <summary>
        /// Handles the break tags named in brAligment. For &lt;BreakRighte&gt; with a tag-free line
        /// longer than length, the words are scanned from the last one back. The first word whose
        /// starting index is below length gets "&lt;BreakRighte&gt;" put in front of it. Example at
        /// length 10: "Hello big world" checks "world" at 10, then "big" at 6, giving "Hello
        /// &lt;BreakRighte&gt;big world".
        /// </summary>
        public static string PositionBreakAligmentText(string text, string brAligment, int length = 40)
        {
            var curentLine = ReplaceAllAlignments(text);
            // The cases test with Contains, so brAligment may hold more than the bare name, and
            // BreakRighte is checked first. A null brAligment matches no string pattern, so text
            // comes back unchanged.
            switch (brAligment)
            {
                case string b when b.Contains(AllMacrosEnum.BreakRighte.ToString()):
                    if (curentLine.Length > length)
                    {
                        // The words come from the tag-free line, so when this branch returns, any
                        // other alignment tags in text are gone from the result.
                        string[] spaces = curentLine.Split(' ');
                        for (int i = spaces.Length; i > 0; i--)
                        {
                            // IndexOf finds the first occurrence of the word, so a word that also
                            // appears earlier in the line is measured at that earlier position.
                            int index = curentLine.IndexOf(spaces[i - 1]);
                            if (curentLine.Substring(0, index).Length < length)
                            {
                                spaces[i - 1] = "<BreakRighte>" + spaces[i - 1];
                                return string.Join(" ", spaces);
                            }
                        }
                    }
                    // Lines that already fit, or where no word starts before length, only lose
                    // their <BreakRighte> tag and keep any other tags.
                    return text.Replace("<BreakRighte>", "");
                case string b when b.Contains(AllMacrosEnum.BreakLeft.ToString()):
                    // For the left and centre break tags, only the tag itself is removed.
                    return text.Replace("<BreakLeft>", "");
                case string b when b.Contains(AllMacrosEnum.BreakCentr.ToString()):
                    return text.Replace("<BreakCentr>", "");
            }
            return text;
        }

        /// <summary>
        /// Pads or spreads text to length characters according to the alignment tag in aligment,
        /// and removes the tag. The switch tests with Contains in the order Right, Center, Stretch,
        /// so aligment can be a bare name or a bracketed tag. Debug.WriteLine is conditional on
        /// DEBUG, so release builds write nothing.
        /// </summary>
        public static string PositionAligmentText(string text, string aligment, int length = 40)
        { 
            Debug.WriteLine($"test:{text}, Aligment:{aligment}, length{length}");
            var returnText = text.Replace(aligment, "");

            if (text != null)
            {
                switch (aligment)
                {
                    case string a when a.Contains(AllMacrosEnum.Right.ToString()):
                        // PadLeft never shortens, so text longer than length comes back whole.
                        return returnText.PadLeft(length, ' ');
                    case string a when a.Contains(AllMacrosEnum.Center.ToString()):
                        // The left pad is half the spare room, rounded down, so an odd spare space
                        // goes to the right: "Hi" at width 9 gets 3 spaces before it and 4 after.
                        return returnText.PadLeft((length - returnText.Length) / 2 + returnText.Length, ' ').PadRight(length, ' ');
                    case string a when a.Contains(AllMacrosEnum.Stretch.ToString()):
                        if (returnText.Length > length)
                        {
                            return returnText.Substring(0, length);
                        }
                        // Regex.Split treats aligment as a pattern, but the alignment tags contain
                        // no regex metacharacters, so they split literally. text must contain the
                        // tag at least once; otherwise arr_length is 0 and the integer division
                        // throws DivideByZeroException.
                        string[] arr = Regex.Split(text, aligment);
                        int Row_length = arr.Sum(w => w.Length);
                        int arr_length = arr.Length - 1;
                        // Worked case: "Total:<Stretch>12.50" at length 20 gives the parts
                        // "Total:" and "12.50", Row_length 11, arr_length 1 and 9 spaces. The
                        // result, "Total:         12.50", is exactly 20 characters.
                        int whiteSpaces = length - (Row_length / arr_length);
                        var addText = string.Join("".PadLeft(whiteSpaces), arr);
                        return addText;
                    default:
                        // Any other tag is removed without padding.
                        return text.Replace(aligment, "");
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Fits text to exactly limit characters: longer text keeps only its first limit
        /// characters, and shorter text is padded. A limit that is not an integer, or a macro other
        /// than the three Limit kinds, gives "".
        /// </summary>
        private static string LineLimit(AllMacrosEnum macrosItem, string text, string limit)
        {
            if (int.TryParse(limit, out int limitCount))
            {
                switch (macrosItem)
                {
                    case AllMacrosEnum.LimitL:
                        if (text.Length > limitCount)
                            return text.Substring(0, limitCount);
                        // LimitL pads on the right, so the text is left-aligned in its field.
                        var leveText = text.PadRight(limitCount, ' ');
                        return leveText;
                    case AllMacrosEnum.LimitC:
                        if (text.Length > limitCount)
                            return text.Substring(0, limitCount);
                        // Centring puts half the spare space, rounded down, on the left. "Hi" with
                        // limit 7 has 5 spare, 2 on the left and 3 on the right, giving "  Hi   ".
                        var lengthSpace = limitCount - text.Length;
                        var padRigth = lengthSpace / 2;
                        var textStartLen = text.Length;
                        var centerText = text.PadLeft(padRigth + textStartLen, ' ');
                        centerText = centerText.PadRight(limitCount, ' ');
                        return centerText;
                    case AllMacrosEnum.LimitR:
                        if (text.Length > limitCount)
                            return text.Substring(0, limitCount);
                        // LimitR pads on the left, so the text is right-aligned in its field.
                        return text.PadLeft(limitCount, ' ');
                }
            }
            return "";
        }

        
        ///Values
        public static string ValueFromeObject(object obj, string nameInObject, string format)
        {
            switch (format)
            {
                case "%":
                    return FormatValue(obj, nameInObject, PriceFormater) + "%";
                case "ToUpper":
                    // If the property is missing or null, FormatValue returns an empty string.
                    return FormatValue(obj, nameInObject, format).ToUpper();
                default:
                    return FormatValue(obj, nameInObject, format) ?? "";
            }
        }

        /// <summary>
        /// Resolves a property path against obj by reflection. An underscore splits the path:
        /// "Merchant_MerchantPhone" reads obj.Merchant and then MerchantPhone on that value, with
        /// one recursive call per underscore. Names match exactly and case-sensitively among public
        /// readable properties. A property whose own name contains an underscore can't be reached,
        /// because the first underscore always splits.
        /// </summary>
        private static object GetProperty(string name, object obj)
        {
            // This check also ends the recursion: when an intermediate property is null, the next
            // call gets obj null and the whole path resolves to null.
            if (string.IsNullOrWhiteSpace(name) || obj == null) return null;

            int indexOfUnderscore = 0;

            if ((indexOfUnderscore = name.IndexOf('_')) != -1)
            {
                string currentPart = name.Substring(0, indexOfUnderscore);
               
                // A segment that names no readable property makes the whole path null instead of
                // throwing.
                var prop = obj.GetType().GetProperties().FirstOrDefault(p => p.CanRead && p.Name == currentPart);

                if (prop == null) return null;
  
                string remainingPart = name.Substring(indexOfUnderscore + 1);
                return GetProperty(remainingPart, prop.GetValue(obj, null));
            }

            var propMatch = obj.GetType().GetProperties().FirstOrDefault(p => p.CanRead && p.Name == name);

            if (propMatch == null) return null;

            return propMatch.GetValue(obj, null);
        }

        /// <summary>
        /// Reads the value at name through GetProperty and turns it into text according to its
        /// runtime type. Numeric results have every comma replaced with a dot, so in a culture that
        /// writes 12,50, the value 12.5 with "0.00" still yields "12.50".
        /// </summary>
        public static string FormatValue(object obj, string name,string format)
        {
            var value = GetProperty(name, obj);
            if (value is decimal)
            {
                // No explicit rounding is done here: the format decides how many decimals are
                // shown, and an empty format prints the value with its stored scale, so 12.50m
                // gives "12.50".
                return ((decimal)value) .ToString(format).Replace(",", ".");
            } 
            else if (value is decimal?)
            {
                decimal rounded = ((decimal?)value) ?? 0;
                return (Math.Round(rounded,2)).ToString(format).Replace(",", ".");
            }
            else if (value is int || value is long || value is short || value is byte ||value is sbyte)
            {
                // All signed integer types are widened to long before formatting, so "0.00" turns
                // 5 into "5.00" and an empty format gives "5".
                return (Convert.ToInt64(value)).ToString(format).Replace(",", ".");
            }
            else if (value is uint || value is ulong || value is ushort )
            {
                // Unsigned integer types are widened to ulong in the same way.
                return (Convert.ToUInt64(value)).ToString(format).Replace(",", ".");
            }
            else if (value is double || value is float)
            {
                // Math.Round to two places uses round-half-to-even before the format is applied,
                // so 0.125 becomes 0.12 and prints "0.12" with "0.00". A format with more places
                // only adds zeros: 1.23456 with "0.000" gives "1.230".
                var rounded = Convert.ToDouble(value);
                return (Math.Round(rounded,2)).ToString(format).Replace(",", ".");
            }
            else if (value is bool)
            {
                // Booleans ignore format and print "True" or "False" in every culture.
                return Convert.ToBoolean(value) ? "True": "False";
            }
            else if (value is char)
            {
                // A char ignores format and is printed as a one-character string.
                return Convert.ToChar(value).ToString();
            }
            else if (value is string)
            {
                // Strings are returned as they are and format is not applied, so a numeric pattern
                // on a string property has no effect.
                return (string)value;
            }
            else if (value is DateTime)
            {
                // Dates use format with the current culture and skip the comma replacement. In
                // patterns such as dd.MM.yyyy the dots are literal characters, while ':' in
                // HH:mm:ss is the culture's time separator.
                return ((DateTime)value).ToString(format);  
            } 
            else
            {
                // When the property holds an unhandled type, the property path itself is returned
                // as text. "Price" is the only path that instead falls back to "0.00".
                if(name == "Price")
                {
                    return "0.00";
                }
                // A null or unresolved value from any path other than "Price" gives an empty
                // string, so lines for such macros can be left out.
                if (value == null) return "";
                // Boxed enums, Guids, TimeSpans and nested objects also end up here, so a path
                // that stops at an object rather than a plain value prints the path text.
                return name;

            }

        }

    }
}
