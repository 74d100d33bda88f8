/*
 * Describes a VAT group by code, name and percent. One constructor takes the percent directly. The
 * other looks up the code or name in the country's group list in
 * PrinterServices.SupportedVATGroups and falls back to the list's first entry when nothing
 * matches. Index turns a one-based numeric code into a zero-based position.
 */
using System;
using System.Linq;
using Common.Enums;

namespace PrinterService.Models
{
    public class VATModel
    {
        private decimal percent;
        private int index;
        public VATModel(string code, string name, decimal percent)
        {
            this.Code = code;
            this.Name = name;
            this.Percent = percent;
        }

        public VATModel(string code, string name, SupportedCountriesEnum supportedCountries)
        {
            ComparVatModel(code, name, supportedCountries);
        }

        private void ComparVatModel(string code, string name, SupportedCountriesEnum supportedCountries)
        {
            int tryParseResult;
            var model = PrinterServices.SupportedVATGroups[supportedCountries];
            // A numeric code matches the first group whose Code contains its parsed digits, so
            // "02" searches for "2". The caller's code and name are kept, and only the percent is
            // taken from the group.
            if (int.TryParse(code, out tryParseResult))
            {
                var f = model.FirstOrDefault(e => e.Code.Contains(tryParseResult.ToString()));
                if (f != null)
                {
                    this.Code = code;
                    this.Name = name;
                    this.Percent = f.Percent;
                }
                else InitDefaultVatModel(model);
            }
            else
            {
                // A non-numeric code is searched for in the group names; on a match, the group's
                // own Code replaces it.
                var f = model.FirstOrDefault(e => e.Name.Contains(code.ToString()));
                if (f != null)
                {
                    this.Code = f.Code;
                    this.Name = name;
                    this.Percent = f.Percent;
                }
                else InitDefaultVatModel(model);
            }
        }

        private void InitDefaultVatModel(VATModel[] model)
        {
            this.Code = model.FirstOrDefault().Code;
            this.Name = model.FirstOrDefault().Name;
            this.Percent = model.FirstOrDefault().Percent;
        }

        public string Name { get; protected set; }
        public string Code { get; protected set; }


        public int Index
        {
            get
            {
                // Zero also serves as the not-yet-computed marker, so code "1" (index 0) is parsed
                // again on every read.
                if (this.index == 0)
                {
                    Int32 tryParceResult = 0;
                    Int32.TryParse(this.Code, out tryParceResult);
                    // Non-numeric codes and values below 1 give index 0; code "3" gives 2.
                    if (tryParceResult < 1)
                    {
                        return this.index = 0;
                    }
                    this.index = tryParceResult - 1;
                }
                return this.index;
            }
        }

        /// <summary>
        /// Процент на ДДС. Стойността е между 0 и 100. Пр: 20.00
        /// </summary>
        public decimal Percent
        {
            get { return percent; }
            protected set
            {
                if (this.percent == value) return;
                if (this.percent < 0 || this.percent > 100)
                {
                    throw new ArgumentOutOfRangeException("Percent");
                }
                this.percent = value;
            }
        }

        /// <summary>
        /// Дробна част на ДДС процента. Стойността е между 0 и 1. Пр 20% ДДС за ФУ, ще възлиза на 0.20
        /// </summary>
        public decimal FractionalPercent
        {
            // Converts the stored percent to a fraction, so 20 gives 0.20.
            get { return Percent / 100; }
        }
    }
}
