/*
 * Turns fiscal printer operations into raw command frames and leaves each frame layout to a
 * subclass. The constructor checks the requested code page against the subclass's
 * SupportedEncodings list, picks the matching BaseEncoding and records the country, which later
 * picks the VAT group letters. Each operation returns an array of byte frames that the subclass
 * builds. The only state shared across calls is the rolling Seq counter and the VAT letter array,
 * which is cached on first read and used by both VATGroups and VATGroupsNonFiscal.
 */
using Common.Encodings;
using Common.Enums;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrinterService.BaseCommandsGenerators
{
    internal abstract class BaseCommandsGenerator : Interfaces.IPrinterCommandsGenerator
    {
        #region Ctor

        /// <summary>
        /// SupportedEncodings is abstract, so this check calls the subclass override before the
        /// subclass constructor body has run. An override may use field initializers, which C# runs
        /// first, but not state set in a derived constructor. A value outside EncodingEnum or
        /// outside that list throws NotSupportedException with a localized message, so a built
        /// instance always has an Encoding.
        /// </summary>
        protected BaseCommandsGenerator(BasePropertyCommandGenerator baseProperty)
        {
            _baseProperty = baseProperty;
            SupportedCountriesEnum = baseProperty.supportedCountriesEnum;

            if (!Enum.IsDefined(typeof(EncodingEnum), baseProperty.encoding) || !SupportedEncodings.Contains(baseProperty.encoding))
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupportedEncoding")} {baseProperty.encoding}!");

            switch (baseProperty.encoding)
            {
                case EncodingEnum.Windows1250:
                    Encoding = new Windows1250Encoding();
                    break;

                case EncodingEnum.Windows1252:
                    Encoding = new Windows1252Encoding();
                    break;

                case EncodingEnum.Windows1253:
                    Encoding = new Windows1253Encoding();
                    break;

                case EncodingEnum.Windows1254:
                    Encoding = new Windows1254Encoding();
                    break;

                case EncodingEnum.Windows1255:
                    Encoding = new Windows1255Encoding();
                    break;

                case EncodingEnum.Windows1256:
                    Encoding = new Windows1256Encoding();
                    break;

                case EncodingEnum.Windows1257:
                    Encoding = new Windows1257Encoding();
                    break;

                case EncodingEnum.Windows1258:
                    Encoding = new Windows1258Encoding();
                    break;

                case EncodingEnum.Windows874:
                    Encoding = new Windows874Encoding();
                    break;

                case EncodingEnum.CP866:
                    Encoding = new CP866Encoding();
                    break;

                // Reached by Windows1251 and by any other defined, supported value that has no
                // case above, so such a value gets the Windows-1251 encoder.
                default: //Windows1251
                    Encoding = new Windows1251Encoding();
                    break;
            }
        }

        #endregion Ctor

        /// <summary>
        /// The constructor reads the encoding and country from this object only once, so assigning
        /// a new value later changes neither Encoding nor SupportedCountriesEnum.
        /// </summary>
        public BasePropertyCommandGenerator _baseProperty { get; set; }

        #region Property

        public virtual char? Separator
        {
            get { return ','; }
        }

        /// <summary>
        /// Every read advances the shared seq field, so read it once per frame. Values cycle from
        /// 32 up to 128 and then back to 32: from the initial 31 the first read gives 32, and the
        /// read after 128 resets to 32.
        /// </summary>
        protected virtual int Seq
        {
            get
            {
                if (seq == 128)
                {
                    return seq = 32;
                }
                else
                {
                    return ++seq;
                }
            }
        }

        /// <summary>
        /// VATGroups and VATGroupsNonFiscal share this cache. A subclass that assigns it first
        /// bypasses the country switch in both.
        /// </summary>
        protected char[] vatGroups;

        /// <summary>
        /// Filled on first read from the country and then reused. Callers index it by VAT group
        /// number: index 0 is 'Б' for Bulgaria, 'А' for ITList and 'A' otherwise, and index 1 is
        /// 'А', 'Б' and 'B'.
        /// </summary>
        public virtual char[] VATGroups
        {
            get
            {
                if (vatGroups == null)
                {
                    switch (SupportedCountriesEnum)
                    {
                        case SupportedCountriesEnum.Bulgaria:
                            vatGroups = bulgarianVATGroups;
                            break;

                        case SupportedCountriesEnum.ITList:
                            vatGroups = cyrillicVATGroups;
                            break;

                        default:
                            vatGroups = latinVATGroups;
                            break;
                    }
                }

                return vatGroups;
            }
        }

        /// <summary>
        /// The country given in the constructor's base property; it picks the VAT group letters.
        /// </summary>
        public SupportedCountriesEnum SupportedCountriesEnum { get; private set; }

        /// <summary>
        /// Set once in the constructor from the validated encoding value and never replaced.
        /// </summary>
        public BaseEncoding Encoding { get; private set; }
        #endregion

        public abstract int LineLength { get; }

        /// <summary>
        /// Each read builds a new empty dictionary, so by default no refund reason has a code and
        /// changes made to the returned instance are lost.
        /// </summary>
        public virtual IDictionary<RefundReasonEnum, byte> SupportedRefundReasons { get => new Dictionary<RefundReasonEnum, byte>(); }
        public abstract int NonFiscalLineLenght { get; }

        public abstract int MaxGoodFiscalNameLength { get; }

        public abstract EncodingEnum[] SupportedEncodings { get; }

        public abstract IDictionary<PaymentEnum, char> SupportedPaymentTypes { get; }

        public abstract IDictionary<MoneyTransferEnum, int> MoneyTransferTypes { get; }

        public abstract IDictionary<PrinterCommandsEnum, byte> Commands { get; }

        public abstract int ClientInfoDataLength { get; }

        /// <summary>
        /// Operations return an array of frames so that one request can map to several printer
        /// commands; callers that send a single command take element 0.
        /// </summary>
        public abstract byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent);

        public abstract byte[][] CancelFiscalDocument();

        public abstract byte[][] CloseFiscalDocument();

        public abstract byte[][] CloseNonFiscalDocument();

        public abstract byte[][] DailyReport(bool clearData);

        public abstract byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate);

        public abstract byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum);

        public abstract byte[][] FiscalPayment(PaymentEnum paymentType, decimal amount);       

        public abstract byte[][] GetCurrentReceiptInfo();

        public abstract byte[][] GetDateTime();

        public abstract byte[][] GetNumberOfLastPrintedDocument();

        public abstract byte[][] GetPrinterSerialNumber();

        public abstract byte[][] GetPrinterFiscalMemoryNumber();

        public abstract byte[][] GetPrinterFirmwareDate();

        public abstract byte[][] GetPrinterFirmwareRevision();

        public abstract byte[][] GetStatusBytes();

        public abstract byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password);

        public abstract byte[][] MovePaper();

        public abstract byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber);

        public abstract byte[][] OpenFiscalDocument(string clerkNumber, string password);

        public abstract byte[][] PrintSubTotal(decimal discount);

        public abstract byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return);

        public abstract byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType, string sellerName, string receiverName, string clientName, string taxNumber, string address);

        public abstract byte[][] OpenNonFiscalDocument(string clerkNumber, string password);

        public abstract byte[][] PrintDiagnostics();

        public abstract byte[][] PrintFiscalBarcode();

        public abstract byte[][] PrintFiscalDuplicate();

        public abstract byte[][] GetLastFiscalRecordDateTime();

        public abstract byte[][] PrintLogo();

        public abstract byte[][] SetDateTime(DateTime dt, string format);

        public abstract byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate);

        public abstract byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum);

        public abstract byte[][] WriteFiscalLine(string text);

        public abstract byte[][] WriteNonFiscalLine(string text);

        protected abstract byte[] MakeCRC(byte[] data);

        protected abstract byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null);

        public abstract byte[][] GetJournalFirstRecord(DateTime startDate, DateTime endDate);

        public abstract byte[][] GetJournalNextRecord();

        public abstract byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value);

        /// <summary>
        /// Starts one below the lowest value Seq hands out, so the first frame gets 32.
        /// </summary>
        protected int seq = 31;
        /// <summary>
        /// The Bulgarian set puts 'Б' before 'А', while the other two follow alphabet order. Each
        /// set has sixteen letters, so a VAT index above 15 throws IndexOutOfRangeException.
        /// </summary>
        protected readonly char[] bulgarianVATGroups = new char[16] { 'Б', 'А', 'В', 'Г', 'Д', 'Е', 'Ж', 'З', 'И', 'Й', 'К', 'Л', 'М', 'Н', 'О', 'П' };
        protected readonly char[] cyrillicVATGroups = new char[16] { 'А', 'Б', 'В', 'Г', 'Д', 'Е', 'Ж', 'З', 'И', 'Й', 'К', 'Л', 'М', 'Н', 'О', 'П' };
        protected readonly char[] latinVATGroups = new char[16] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P' };

        /// <summary>
        /// Uses the same vatGroups cache as VATGroups, so both properties return the same array
        /// instance, filled by whichever property is read first.
        /// </summary>
        public virtual char[] VATGroupsNonFiscal
        {
            get
            {
                if (vatGroups == null)
                {
                    switch (SupportedCountriesEnum)
                    {
                        case SupportedCountriesEnum.Bulgaria:
                            vatGroups = bulgarianVATGroups;
                            break;

                        case SupportedCountriesEnum.ITList:
                            vatGroups = cyrillicVATGroups;
                            break;

                        default:
                            vatGroups = latinVATGroups;
                            break;
                    }
                }
                return vatGroups;
            }
        }

        #region DRIVERIMP_SHARED_METHODS

        /// <summary>
        /// Formats the value, then maps each hex digit d to the byte '0' + d, giving 0x30 to 0x3F
        /// per digit. Example: 0x1A with "X4" gives "001A", then the bytes 0x30, 0x30, 0x31, 0x3A.
        /// The format must yield only hex digits, or byte.Parse throws FormatException.
        /// </summary>
        protected byte[] SplitNumber(uint value, string format)
        {
            List<byte> sequence = new List<byte>();
            string hexByte = value.ToString(format);
            for (int i = 0; i < hexByte.Length; i++)
            {
                var c = hexByte[i];
                sequence.Add((byte)(byte.Parse(c.ToString(), System.Globalization.NumberStyles.HexNumber) + '0'));
            }

            return sequence.ToArray();
        }

        /// <summary>
        /// Virtual, so a subclass can supply sound support; without an override it always throws.
        /// </summary>
        public virtual byte[][] PlaySound(string notes = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not virtual, like CutPaper and Initialize, so a subclass cannot override it and calls
        /// through this class always throw NotSupportedException.
        /// </summary>
        public byte[][] SetEncoding()
        {
            throw new NotSupportedException();
        }

        public byte[][] CutPaper()
        {
            throw new NotSupportedException();
        }

        public byte[][] Initialize()
        {
            throw new NotSupportedException();
        }

        #endregion DRIVERIMP_SHARED_METHODS
    }
}
