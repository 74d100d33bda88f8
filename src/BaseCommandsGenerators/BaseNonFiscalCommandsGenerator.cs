/*
 * Builds raw byte commands for a printer that prints only non-fiscal text. The constructor checks
 * the requested encoding against SupportedEncodings, stores the country and picks the text
 * encoder. Later calls read those values and cache what they derive from them. Initialize produces
 * the reset, font and code-page commands, and WriteNonFiscalLine encodes text with the chosen
 * encoder and ends it with a line feed. Paper cut and paper feed are left to subclasses. Every
 * fiscal, report and query member of the interface throws NotSupportedException here; a few of
 * them are virtual so a subclass can supply them.
 */
using Common.Encodings;
using Common.Enums;
using Common.Helpers;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Abstract: a subclass must supply LineLength, CutPaper and MovePaper, and may override the
    /// encoding list, the code-page byte and the setup commands.
    /// </summary>
    internal abstract class BaseNonFiscalCommandsGenerator : IPrinterCommandsGenerator
    {
        /// <summary>
        /// Printable characters per line; NonFiscalLineLenght simply returns this value.
        /// </summary>
        public abstract int LineLength { get; }

        /// <summary>
        /// Cache shared by VATGroups and VATGroupsNonFiscal. It stays null until either property is
        /// first read, then holds one of the four arrays below by reference.
        /// </summary>
        protected char[] vatGroups;

        /// <summary>
        /// Lazy cache for EncodingPresentation; it is null until that property is first read.
        /// </summary>
        protected byte? encodingPresentation;

        /// <summary>
        /// Requested encoding kept from the constructor. EncodingPresentation switches on it, while
        /// the Encoding property holds the encoder object built from it.
        /// </summary>
        protected EncodingEnum encoding;

        /// <summary>
        /// Georgia has five group codes, starting with the digit zero, not sixteen letters like the
        /// other tables.
        /// </summary>
        protected readonly char[] georgiaVATGroups = new char[] { '0', 'A', 'B', 'C', 'D' };

        /// <summary>
        /// Uses the same sixteen Cyrillic letters as cyrillicVATGroups, but with the first two
        /// swapped: index 0 is 'Б' and index 1 is 'А'. Code that picks a group by position
        /// therefore gets a different letter for Bulgaria than for Kazakhstan.
        /// </summary>
        protected readonly char[] bulgarianVATGroups = new char[] { 'Б', 'А', 'В', 'Г', 'Д', 'Е', 'Ж', 'З', 'И', 'Й', 'К', 'Л', 'М', 'Н', 'О', 'П' };

        protected readonly char[] cyrillicVATGroups = new char[] { 'А', 'Б', 'В', 'Г', 'Д', 'Е', 'Ж', 'З', 'И', 'Й', 'К', 'Л', 'М', 'Н', 'О', 'П' };

        protected readonly char[] latinVATGroups = new char[] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P' };

        protected BaseNonFiscalCommandsGenerator(BasePropertyCommandGenerator baseProperty)
        {
            // Rejects an encoding that is not a named EncodingEnum value, such as an arbitrary
            // integer cast to the enum, or that is missing from SupportedEncodings.
            // SupportedEncodings is virtual, so a subclass's list decides what is accepted.
            if (!Enum.IsDefined(typeof(EncodingEnum), baseProperty.encoding) || !SupportedEncodings.Contains(baseProperty.encoding))
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupportedEncoding")} {baseProperty.encoding}!");

            SupportedCountriesEnum = baseProperty.supportedCountriesEnum;

            // Only Windows1251 gets its own encoder. CP866, and any other value that passed the
            // check above, falls through to CP866Encoding.
            switch (baseProperty.encoding)
            {
                case EncodingEnum.Windows1251:
                    {
                        Encoding = new Windows1251Encoding();
                        break;
                    }
                default:
                    {
                        Encoding = new CP866Encoding();
                        break;
                    }
            }
            this.encoding = baseProperty.encoding;
        }

        /// <summary>
        /// Code-page byte sent by SetEncoding: 6 for Windows1251 and 17 for every other encoding.
        /// It is worked out once, on first read, from the stored encoding and then kept in
        /// encodingPresentation.
        /// </summary>
        protected virtual byte EncodingPresentation
        {
            get
            {
                if (!this.encodingPresentation.HasValue)
                {
                    switch (this.encoding)
                    {
                        case EncodingEnum.Windows1251:
                            {
                                this.encodingPresentation = 6;
                                break;
                            }
                        default:
                            {
                                this.encodingPresentation = 17;
                                break;
                            }
                    }
                }
                return this.encodingPresentation.Value;
            }
        }

        /// <summary>
        /// No field separator by default; a subclass may return one.
        /// </summary>
        public virtual char? Separator => null;

        public int NonFiscalLineLenght => this.LineLength;

        /// <summary>
        /// Picks the table by country: Bulgaria, Kazakhstan and Georgia get their own arrays, and
        /// every other country gets the Latin letters A to P. The array is handed out by reference,
        /// so a caller that writes into it changes what every later read returns.
        /// </summary>
        public char[] VATGroupsNonFiscal
        {
            get
            {
                if (this.vatGroups == null)
                {
                    switch (this.SupportedCountriesEnum)
                    {
                        case SupportedCountriesEnum.Bulgaria:
                            {
                                this.vatGroups = bulgarianVATGroups;
                                break;
                            }
                        case SupportedCountriesEnum.Kazakhstan:
                            {
                                this.vatGroups = cyrillicVATGroups;
                                break;
                            }
                        case SupportedCountriesEnum.Georgia:
                            {
                                this.vatGroups = georgiaVATGroups;
                                break;
                            }
                        default:
                            {
                                this.vatGroups = latinVATGroups;
                                break;
                            }
                    }
                }
                return this.vatGroups;
            }
        }

        /// <summary>
        /// Same selection as VATGroupsNonFiscal. Whichever of the two is read first fills
        /// vatGroups, and the other then returns that same array.
        /// </summary>
        public char[] VATGroups
        {
            get
            {
                if (this.vatGroups == null)
                {
                    switch (this.SupportedCountriesEnum)
                    {
                        case SupportedCountriesEnum.Bulgaria:
                            {
                                this.vatGroups = bulgarianVATGroups;
                                break;
                            }
                        case SupportedCountriesEnum.Kazakhstan:
                            {
                                this.vatGroups = cyrillicVATGroups;
                                break;
                            }
                        case SupportedCountriesEnum.Georgia:
                            {
                                this.vatGroups = georgiaVATGroups;
                                break;
                            }
                        default:
                            {
                                this.vatGroups = latinVATGroups;
                                break;
                            }
                    }
                }
                return this.vatGroups;
            }
        }

        /// <summary>
        /// Set only in the constructor, so the cached VAT table always matches it.
        /// </summary>
        public SupportedCountriesEnum SupportedCountriesEnum
        {
            get;
            private set;
        }

        public BaseEncoding Encoding
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns a new array on each read. The constructor check uses it, so a subclass override
        /// narrows or widens the encodings that subclass accepts.
        /// </summary>
        public virtual EncodingEnum[] SupportedEncodings => new[]
        {
            EncodingEnum.Windows1251,
            EncodingEnum.CP866
        };

        /// <summary>
        /// A non-fiscal printer has no command-code table, so reading this throws.
        /// </summary>
        public IDictionary<PrinterCommandsEnum, byte> Commands => throw new NotSupportedException();

        #region IPrinterCommands deceleration

        /// <summary>
        /// From here on, members this printer does not offer throw NotSupportedException. The
        /// virtual ones (status, date and time, serial number, logo and diagnostics) can be
        /// supplied by a subclass.
        /// </summary>
        public byte[][] OpenNonFiscalDocument(string clerkNumber, string password) => throw new NotSupportedException();

        public byte[][] CloseNonFiscalDocument() => throw new NotSupportedException();

        public byte[][] PrintFiscalBarcode() => throw new NotSupportedException();

        public byte[][] CloseFiscalDocument() => throw new NotSupportedException();

        public byte[][] CancelFiscalDocument() => throw new NotSupportedException();

        public byte[][] DailyReport(bool clearData) => throw new NotSupportedException();

        public byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate) => throw new NotSupportedException();

        public byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate) => throw new NotSupportedException();

        public byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum) => throw new NotSupportedException();

        public byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum) => throw new NotSupportedException();

        public virtual byte[][] GetStatusBytes() => throw new NotSupportedException();

        public virtual byte[][] SetDateTime(DateTime dt, string format = null) => throw new NotSupportedException();

        public virtual byte[][] GetDateTime() => throw new NotSupportedException();

        public virtual byte[][] GetPrinterSerialNumber() => throw new NotSupportedException();

        public byte[][] PlaySound(string notes = null) => throw new NotSupportedException();

        /// <summary>
        /// Cuts the paper on the printer.
        /// </summary>
        public abstract byte[][] CutPaper();

        /// <summary>
        /// Moves the paper out from the top of the printer.
        /// </summary>
        public abstract byte[][] MovePaper();

        /// <summary>
        /// Start printing on a new line from the non-fiscal document.
        /// </summary>
        public virtual byte[][] WriteNonFiscalLine(string text)
        {
            // Returns two commands: the encoded text, then a single line-feed byte (0x0A) that
            // ends the line. The text is not cut to LineLength here; it is sent whole.
            return new[]
            {
                Encoding.GetBytes(text),
                new byte[] { 0x0A }
            };
        }

        public virtual byte[][] PrintLogo()
        {
            throw new NotSupportedException();
        }

        public virtual byte[][] Initialize()
        {
            // Returns three commands in this order: reset (ESC @), normal print mode (ESC ! 0),
            // then code page (ESC t n). The reset must come first, because it restores the
            // printer's defaults and would undo the two settings if it were sent after them.
            return new[]
            {
                SetDefault(),
                SetDefaultFontSize(),
                SetEncoding()
            };
        }

        protected virtual byte[] SetEncoding()
        {
            // ESC t followed by EncodingPresentation selects the printer's character table. That
            // table has to agree with the encoder in Encoding for non-ASCII text to print as the
            // intended characters.
            return new byte[]
            {
                0x1B,
                0x74,
                this.EncodingPresentation
            };
        }

        protected virtual byte[] SetDefault()
        {
            // ESC @ on its own, with no argument byte.
            return new byte[]
            {
                0x1B,
                0x40
            };
        }

        protected virtual byte[] SetDefaultFontSize()
        {
            // A mode byte of 0 clears every print-mode bit, which gives the normal font size.
            return new byte[]
            {
                0x1B,
                0x21,
                0x00
            };
        }

        public virtual byte[][] PrintDiagnostics()
        {
            throw new NotSupportedException();
        }

        public byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber) => throw new NotSupportedException();

        public byte[][] OpenFiscalDocument(string clerkNumber, string password) => throw new NotSupportedException();

        public byte[][] PrintSubTotal(decimal discount) => throw new NotSupportedException();

        public byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return) => throw new NotSupportedException();

        public byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType, string sellerName, string receiverName, string clientName, string taxNumber, string address) => throw new NotSupportedException();

        public byte[][] PrintFiscalDuplicate() => throw new NotSupportedException();

        public byte[][] WriteFiscalLine(string text) => throw new NotSupportedException();

        public byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent) => throw new NotSupportedException();

        public byte[][] FiscalPayment(PaymentEnum paymentType, decimal amount = 0m) => throw new NotSupportedException();

        public byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password) => throw new NotSupportedException();

        public byte[][] GetCurrentReceiptInfo() => throw new NotSupportedException();

        public byte[][] GetLastFiscalRecordDateTime() => throw new NotSupportedException();

        public byte[][] GetNumberOfLastPrintedDocument() => throw new NotSupportedException();

        public byte[][] GetPrinterFirmwareDate() => throw new NotSupportedException();

        public byte[][] GetPrinterFirmwareRevision() => throw new NotSupportedException();

        public byte[][] GetPrinterFiscalMemoryNumber() => throw new NotSupportedException();

        public byte[][] GetJournalFirstRecord(DateTime startDate, DateTime endDate) => throw new NotSupportedException();

        public byte[][] GetJournalNextRecord() => throw new NotSupportedException();

        public IDictionary<PaymentEnum, char> SupportedPaymentTypes => throw new NotSupportedException();

        public int ClientInfoDataLength => throw new NotSupportedException();

        public IDictionary<RefundReasonEnum, byte> SupportedRefundReasons => throw new NotSupportedException();

        public byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            throw new NotSupportedException();
        }

        public BasePropertyCommandGenerator _baseProperty { get; set; }
        public int MaxGoodFiscalNameLength => throw new NotSupportedException();

        public IDictionary<MoneyTransferEnum, int> MoneyTransferTypes => throw new NotSupportedException();

        public byte[][] ProgrammingPLUComman(SettingCodePLUEnum codePLUEnum, string Data)
        {
            throw new NotSupportedException();
        }

        public byte[][] SaleByPLU(int PLU, decimal qty)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
