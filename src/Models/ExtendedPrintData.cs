/*
 * Adds owner, recipient, client and document details to the print data, plus a per-VAT-group
 * summary of the items. The recipient and client properties never return null: on read, a null
 * field is replaced by an empty string and stored. The receipt date and the VAT summary are worked
 * out anew on every read.
 */
using Common.Interfaces;
using PrinterService.Constants;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;

namespace PrinterService.Models
{
    public class ExtendedPrintData<T> : PrintData<T>, IExtendedPrintData where T : ItemPrintData
    {
        public string OwnerAddressShort { get; set; }

        public string OwnerCity { get; set; }

        public string OwnerPhone { get; set; }

        public string PublisherIdentification { get; set; }

        private string recepientName;
        /// <summary>
        /// Setting null stores null, but the next read turns it into an empty string. The same
        /// holds for the recipient and client properties below.
        /// </summary>
        public string RecepientName
        {
            get => recepientName ?? (recepientName = string.Empty);

            set
            {
                if (recepientName == value) return;
                recepientName = value;
            }
        }

        private string recepientIdentification;
        public string RecepientIdentification
        {
            get => recepientIdentification ?? (recepientIdentification = string.Empty);
            set
            {
                if (recepientIdentification == value) return;
                recepientIdentification = value;
            }
        }

        private string recepientOwner;
        public string RecepientOwner
        {
            get => recepientOwner ?? (recepientOwner = string.Empty);
            set
            {
                if (recepientOwner == value) return;
                recepientOwner = value;
            }
        }

        public string recepientTaxNumber;
        public string RecepientTaxNumber
        {
            get => recepientTaxNumber ?? (recepientTaxNumber = string.Empty);
            set
            {
                if (recepientTaxNumber == value) return;
                recepientTaxNumber = value;
            }
        }

        private string recepientAddress;
        public string RecepientAddress
        {
            get => recepientAddress ?? (recepientAddress = string.Empty);
            set
            {
                if (recepientAddress == value) return;
                recepientAddress = value;
            }
        }

        private string clientName;
        public string ClientName
        {
            get => clientName ?? (clientName = string.Empty);
            set
            {
                if (clientName == value) return;
                clientName = value;
            }
        }

        public string DocumentName { get; set; }

        public bool? IsOriginal { get; set; }

        /// <summary>
        /// Uses the current local time at each read, formatted day.month.year with a 24-hour clock,
        /// so two reads can give different values.
        /// </summary>
        public string ReceiptDate => DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);

        private string documentNumber;
        /// <summary>
        /// The attribute takes effect only when DataAnnotations validation is run; the setter does
        /// not check the length.
        /// </summary>
        [StringLength(10, MinimumLength = 1, ErrorMessage = ErrorConstraints.MaxLengthMessageInsertedString
            + " 10. " + ErrorConstraints.MinLengthMessageInsertedString + " 1.")]
        public string DocumentNumber
        {
            get => documentNumber;
            // Null, empty and whitespace values are ignored, so once a number is set it cannot be
            // cleared through this property.
            set
            {
                if (!string.IsNullOrWhiteSpace(value) && value != documentNumber)
                {
                    documentNumber = value;
                }
            }
        }

        /// <summary>
        /// Groups Items by VAT.Index, takes the VAT of each group's first item and sums the prices,
        /// counting null as 0. Two items at index 1 priced 2.00 and null, plus one at index 2
        /// priced 3.00, give two helpers with totals 2.00 and 3.00.
        /// </summary>
        public VATPrintHelper[] SeparationByVatGroups =>
            Items.GroupBy(i => i.VAT.Index).Select(gr =>
                new VATPrintHelper(gr.First().VAT, gr.Sum(t => t.Price ?? 0))).ToArray();
    }
}
