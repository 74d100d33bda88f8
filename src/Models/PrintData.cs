/*
 * Collects everything printed on a fiscal receipt: seller and bank details, operator identity,
 * line items and payments. It also computes the receipt totals from them. Price and Coast sum only
 * RealItems, the receipt-level discount is taken from Price to give Total, and ChangeAmount
 * compares Total with the payments in TotalAmounts. UserNumber, UserCode and UnicOperationNumber
 * share the userCode and operationNumber fields. The unique operation number is built once from
 * the serial number, user code and operation number and then cached. Many string getters replace
 * null with an empty string, and setters with bodies return early when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Interfaces;

namespace PrinterService.Models
{
    /// <summary>
    /// модель данных для печати
    /// </summary>
    public class PrintData<T> : IPrintData, IUserIdentification where T : IItemPrintData
    {
        private DateTime documentDateTime;
        private string deviceSerialNuber;
        private string verificationUrl;
        private ulong reciptSerialNuber;
        private string publisherName;
        private string publisherObjectName;
        private string publisherIdentification;
        private string publisherOwner;
        public string publisherTaxNumber;
        private string publisherAddress;
        private string userName;
        private string publisherBankCode;
        private string publisherBankName;
        private string publisherBankAcct;
        private string userCode;
        private string userPassword;
        private PaperTypeEnum userPiperType;
        /// <summary>
        /// Created on first read of Items, so Items never returns null.
        /// </summary>
        private List<T> items;
        private string serialDeviceNumber;
        /// <summary>
        /// Cache behind UnicOperationNumber; once it holds a non-blank value, the getter returns it
        /// without rebuilding.
        /// </summary>
        protected string unicOperationNumber;
        private DateTime? printDate;
        protected decimal? advanceAmount;
        #region IPrintData
        /// <summary>
        /// Created on first read of TotalAmounts.
        /// </summary>
        private HashSet<TotalPrintHelper> totalAmounts;
        private decimal? discountPercent;
        private decimal? discountValue;
        /// <summary>
        /// Фискальный номер устройства
        /// </summary>
        public string FiscalMemoryNumber { get; set; }

        /// <summary>
        /// Ссылка для верификации фискального документа.
        /// </summary>
        public string VerificationUrl
        {
            get
            {
                return verificationUrl;
            }
            set
            {
                if (verificationUrl == value)
                    return;

                verificationUrl = value;
            }
        }

        /// <summary>
        /// Наименование продавца
        /// </summary>
        /// <remarks>Сокращенное, не указывающее вид деятельности</remarks>
        public string PublisherName
        {
            get
            {
                return publisherName;
            }
            set
            {
                if (publisherName == value)
                    return;

                publisherName = value;
            }
        }

        #region UniqueReceiptIdentification

        /// <summary>
        /// Уникальный номер чека
        /// </summary>
        public ulong ReciptSerialNuber
        {
            get
            {
                return reciptSerialNuber;
            }
            set
            {
                if (reciptSerialNuber == value)
                    return;

                reciptSerialNuber = value;
            }
        }

        /// <summary>
        /// Серийный номер устройства
        /// </summary>
        public string DeviceSerialNuber
        {
            get
            {
                return deviceSerialNuber;
            }
            set
            {
                if (deviceSerialNuber == value)
                    return;

                deviceSerialNuber = value;
            }
        }

        /// <summary>
        /// Наименование объекта продавца
        /// </summary>
        public string PublisherObjectName
        {
            get
            {
                return publisherObjectName;
            }
            set
            {
                if (publisherObjectName == value)
                    return;

                publisherObjectName = value;
            }
        }

        /// <summary>
        /// идетнификатор
        /// </summary>
        public string PublisherIdentification
        {
            get
            {
                // Null is replaced by an empty string and stored. PublisherOwner,
                // PublisherTaxNumber and PublisherAddress do the same, but only for null, so a
                // whitespace-only value is returned as is.
                if (publisherIdentification == null)
                {
                    publisherIdentification = string.Empty;
                }
                return publisherIdentification;
            }
            set
            {
                if (publisherIdentification == value)
                    return;

                publisherIdentification = value;
            }
        }

        /// <summary>
        /// Название продавца
        /// </summary>
        public string PublisherOwner
        {
            get
            {
                if (publisherOwner == null)
                {
                    publisherOwner = string.Empty;
                }
                return publisherOwner;
            }
            set
            {
                if (publisherOwner == value)
                    return;

                publisherOwner = value;
            }
        }

        /// <summary>
        /// УНП
        /// </summary>
        public string PublisherTaxNumber
        {
            get
            {
                if (publisherTaxNumber == null)
                {
                    publisherTaxNumber = string.Empty;
                }
                return publisherTaxNumber;
            }
            set
            {
                if (publisherTaxNumber == value)
                    return;

                publisherTaxNumber = value;
            }
        }

        /// <summary>
        /// Юр. адрес продавца
        /// </summary>
        public string PublisherAddress
        {
            get
            {
                if (publisherAddress == null)
                {
                    publisherAddress = string.Empty;
                }
                return publisherAddress;
            }
            set
            {
                if (publisherAddress == value)
                    return;

                publisherAddress = value;
            }
        }
        #endregion

        /// <summary>
        /// Имя администратора
        /// </summary>
        public string UserName
        {
            get
            {
                // Unlike the publisher getters above, a whitespace-only name is also replaced with
                // an empty string, and the bank getters below follow the same rule.
                if (string.IsNullOrWhiteSpace(userName))
                {
                    userName = string.Empty;
                }
                return userName;
            }
            set
            {
                if (userName == value)
                    return;

                userName = value;
            }
        }

        #region suppliers data
        /// <summary>
        /// Код банка поставщика
        /// </summary>
        public string PublisherBankCode
        {
            get
            {
                if (string.IsNullOrWhiteSpace(publisherBankCode))
                {
                    publisherBankCode = string.Empty;
                }
                return publisherBankCode;
            }
            set
            {
                if (publisherBankCode == value)
                    return;

                publisherBankCode = value;
            }
        }

        /// <summary>
        /// Имя банка поставщика
        /// </summary>
        public string PublisherBankName
        {
            get
            {

                if (string.IsNullOrWhiteSpace(publisherBankName))
                {
                    publisherBankName = string.Empty;
                }
                return publisherBankName;
            }
            set
            {
                if (publisherBankName == value)
                    return;

                publisherBankName = value;
            }
        }

        /// <summary>
        /// Расчетный счет поставщика
        /// </summary>
        public string PublisherBankAcct
        {
            get
            {
                if (string.IsNullOrWhiteSpace(publisherBankAcct))
                {
                    publisherBankAcct = string.Empty;
                }
                return publisherBankAcct;
            }
            set
            {
                if (publisherBankAcct == value)
                    return;

                publisherBankAcct = value;
            }
        }
        #endregion

        #region UnicOperationFormut
        /// <summary>
        /// Уникальный номер документа
        /// </summary>
        public ulong OperationNumber
        {
            get
            {
                return operationNumber;
            }
            set
            {
                if (operationNumber == value)
                    return;

                // Zero is rejected, and the field starts at 1. Because the equality test comes
                // first, the check only runs on a change. Changing this after UnicOperationNumber
                // has been read does not alter the cached string.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(nameof(OperationNumber));

                operationNumber = value;
            }
        }

        public string SerialDeviceNumber
        {
            get
            {
                return serialDeviceNumber;
            }
            set
            {
                if (serialDeviceNumber == value)
                    return;

                serialDeviceNumber = value;
            }
        }

        public List<T> Items
        {
            get
            {
                return items ?? (items = new List<T>());
            }
        }

        public IEnumerable<T> RealItems
        {
            get
            {
                // Lines flagged IsFakeItem stay in Items but are left out of Price, Coast and
                // TotalDiscount, which sum over this sequence.
                return Items.Where(i => !i.IsFakeItem);
            }
        }

        public decimal Total
        {
            get
            {
                // Price is already net of item discounts, and the receipt discount is taken from
                // it: items at 17.50 and 10.00 give Price 27.50, and with DiscountPercent 10 the
                // receipt discount is 2.75, so Total is 24.75.
                return Price - DiscountValueCalculated.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Стоимость всех продуктов с учетом количества
        /// </summary>
        public decimal Price
        {
            get
            {
                // Sums item prices after their own discounts; a null item price counts as zero.
                return RealItems.Sum(i => i.Price.GetValueOrDefault());
            }
        }


        /// <summary>
        /// Стоимость всех продуктов с учетом количества
        /// </summary>
        public decimal Coast
        {
            get
            {
                // Sums gross line amounts before any discount; a null Coast counts as zero.
                return RealItems.Sum(i => i.Coast.GetValueOrDefault());
            }
        }


        /// <summary>
        /// Значение скидки, вычисленое для общей суммы чека без учета НДС
        /// </summary>
        public decimal? TotalDiscount
        {
            get
            {
                // Adds only the item-level discounts, so the receipt-level DiscountPercent and
                // DiscountValue are not included here. A sum of zero becomes null.
                decimal totalDiscount = RealItems.Sum(i => i.DiscountValueCalculated.GetValueOrDefault());
                if (totalDiscount != decimal.Zero) return totalDiscount;
                return null;
            }
        }

        /// <summary>
        /// Номер пользователя
        /// </summary>
        public string UserNumber
        {
            get
            {
                // Shares userCode with UserCode, so a value set through either is read back
                // through both, padded to four characters.
                if (string.IsNullOrWhiteSpace(userCode))
                {
                    userCode = "1";
                }
                return userCode.ToString().PadLeft(4, '0');

            }
            set
            {
                if (userCode == value)
                    return;

                // Accepts one to four digits that are not all zeros: "12" is stored and reads back
                // as "0012", while "0" throws.
                if (string.IsNullOrWhiteSpace(value.Trim('0')) || !Regex.IsMatch(value, "^[\\d]{1,4}$"))
                    throw new ArgumentOutOfRangeException(nameof(UserNumber));
                userCode = value;
            }
        }

        /// <summary>
        /// диапозон значений от 0001 до 9999, по умолчанию "1"
        /// </summary>
        public string UserCode
        {
            get
            {
                if (string.IsNullOrWhiteSpace(userCode))
                {
                    userCode = "1";
                }
                return userCode.ToString().PadLeft(4, '0');

            }
            set
            {
                if (userCode == value)
                    return;

                // Stricter than UserNumber: it needs exactly four characters, each an uppercase
                // letter or digit, and not all zeros. So "A001" passes, while "12" throws even
                // though UserNumber accepts it.
                if (string.IsNullOrWhiteSpace(value.Trim('0')) || !Regex.IsMatch(value, @"^[A-Z\d]{4}$"))
                    throw new ArgumentOutOfRangeException(nameof(UserCode));
                userCode = value;
            }
        }

        public string UserPassword
        {
            get
            {
                if (userPassword == null)
                {
                    userPassword = string.Empty;
                }
                return userPassword;
            }
            set
            {
                // No format check here, so any string can be stored, and a later read turns null
                // into an empty string.
                if (userPassword == value)
                    return;

                userPassword = value;
            }
        }
        #endregion

        /// <summary>
        /// Список итоговых значений по способу оплаты
        /// </summary>
        public HashSet<TotalPrintHelper> TotalAmounts
        {
            get
            {
                // Created on first read. Because it is a HashSet, adding an entry equal to one
                // already present leaves the set unchanged.
                if (totalAmounts == null)
                {
                    totalAmounts = new HashSet<TotalPrintHelper>();
                }
                return totalAmounts;
            }
        }

        #region skleroze
        /// <summary>
        /// Дата и время формирования
        /// </summary>
        public DateTime DocumentDateTime
        {
            get
            {
                return documentDateTime;
            }
            set
            {
                if (documentDateTime == value)
                    return;

                documentDateTime = value;
            }
        }

        /// <summary>
        /// Размер оплаты
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                // Sums the paid amount of every entry in TotalAmounts; an empty set gives 0.
                return TotalAmounts.Sum(p => p.PaidАmount);
            }
        }

        /// <summary>
        /// Размер сдачи
        /// </summary>
        public decimal? ChangeAmount
        {
            get
            {
                // Subtracts Total from the payment: paying 30.00 against a Total of 24.75 gives
                // 5.25. An exact payment gives null, and an underpayment gives a negative value
                // rather than null.
                decimal change = TotalAmount - Total;
                if (change == decimal.Zero) return null;

                return change;
            }
        }

        public virtual string UnicOperationNumber
        {
            get
            {
                if (string.IsNullOrWhiteSpace(unicOperationNumber))
                {
                    // Built only on first read and then cached, so later changes to
                    // SerialDeviceNumber, UserCode or OperationNumber do not show up here. With
                    // serial "AB123456", the default user code and operation number 42, this
                    // yields "AB123456-0001-0000042".
                    unicOperationNumber = string.Format("{0}-{1}-{2}", SerialDeviceNumber, UserCode, OperationNumber.ToString().PadLeft(7, '0'));
                }
                return unicOperationNumber;
            }
            set
            {
                if (unicOperationNumber == value)
                    return;


                // Requires two uppercase letters and six digits, a dash, four digits, a dash and
                // at least seven digits. A null value makes Regex.IsMatch throw
                // ArgumentNullException.
                if (!Regex.IsMatch(value, @"(^[A-Z]{2}\d{6}-[\d]{4}-\d{7}\d*$)"))
                    throw new ArgumentOutOfRangeException(nameof(UnicOperationNumber));
                unicOperationNumber = value;

                // Splits the accepted string back into its three parts, so that
                // SerialDeviceNumber, UserCode and OperationNumber agree with it.
                serialDeviceNumber = unicOperationNumber.Split('-')[0];

                userCode = unicOperationNumber.Split('-')[1];

                // Convert.ToUInt32 throws OverflowException when the third part is above
                // 4294967295.
                operationNumber = Convert.ToUInt32(unicOperationNumber.Split('-')[2]);
            }
        }

        /// <summary>
        /// Дата печати квитанции
        /// </summary>
        public DateTime? PrintDate
        {
            get
            {
                return printDate;
            }
            set
            {
                // Only a non-null value later than the start of today is stored, and anything else
                // is silently ignored, so the date cannot be cleared once set. Today at 09:00 is
                // accepted, while today at 00:00 is not.
                if (printDate != value && value != null && value > DateTime.Now.Date)
                {
                    printDate = value;
                }
            }
        }

        /// <summary>
        /// Размер оплаты
        /// </summary>
        public decimal Payments { get; set; }

        /// <summary>
        /// Размер сдачи
        /// </summary>
        public decimal? Change { get; set; }
        public decimal? DiscountPercent
        {
            get
            {
                return discountPercent;
            }
            set
            {
                // Same rules as on ItemPrintData: a changed value outside -100 to 100 throws, and
                // zero is stored as null.
                if (discountPercent != value)
                {
                    if (value > 100 || value < -100)
                    {
                        throw new ArgumentOutOfRangeException(nameof(DiscountPercent));
                    }
                    if (value == 0)
                    {
                        discountPercent = null;
                    }
                    else
                    {
                        discountPercent = value;
                    }
                }
            }
        }
        public decimal? DiscountValue
        {
            get
            {
                return discountValue;
            }
            set
            {
                if (discountValue != value)
                {
                    // Zero is stored as null; a fixed discount has no range limit.
                    if (value == 0)
                    {
                        discountValue = null;
                    }
                    else
                    {
                        discountValue = value;
                    }
                }
            }
        }

        public decimal? DiscountValueCalculated
        {
            get
            {
                // Unlike the item version, the percent is applied to Price, which is already net
                // of item discounts, and Math.Round rounds to even. Price 27.50 at 10 percent
                // gives 2.75, plus any fixed DiscountValue.
                decimal calculatedDiscount = Math.Round(Price * (DiscountPercent.GetValueOrDefault() / 100), 2) + Math.Round(DiscountValue.GetValueOrDefault(), 2);
                return calculatedDiscount != decimal.Zero ? (decimal?)calculatedDiscount : null;
            }
        }

        public decimal? DiscountPercentCalculated
        {
            get
            {
                return FractionalDiscountPercentCalculated * 100;
            }
        }

        public decimal? FractionalDiscountPercentCalculated
        {
            get
            {
                // Returns null when Price is zero, for example when there are no real items.
                if (Price == decimal.Zero) return null;
                // Price − Total equals DiscountValueCalculated, so 2.75 / 27.50 = 0.10 and
                // DiscountPercentCalculated reports 10; only the receipt-level discount is
                // reflected.
                decimal? calculatedDiscount = Math.Round((Price - Total) / Price, 2);
                return calculatedDiscount != decimal.Zero ? (decimal?)calculatedDiscount : null;
            }
        } 
        #endregion
        #endregion
        /// <summary>
        /// Диапозон от 1 до 5 для 80мм и от 1 до 10 для 57мм, по умолчанию 1
        /// </summary>
        public PaperTypeEnum UserPaperType
        {
            get
            {
                return userPiperType;
            }
            set
            {
                if (userPiperType == value)
                    return;

                userPiperType = value;
            }
        }
        /// <summary>
        /// Starts at 1, so OperationNumber and the built UnicOperationNumber have a value even if
        /// never set.
        /// </summary>
        private ulong operationNumber = 1;
        public int Reserved = 0;

        public string TypeOfPayment { get; set; }
    }
}
