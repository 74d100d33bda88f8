/*
 * Keeps running sales totals for the Z report in a shared static ReportPrintModel, saved as XML in
 * paydetails.config under the user profile. Each entry point first reloads the model from that
 * file through InitModelPropery, so the file, not memory, carries the totals between calls.
 * AddItemsSale folds one receipt into the totals via SetObjectValue and writes the file back.
 * ResetPrintMemory replaces the model with a zeroed one whose start time is now, and IsNeedZReport
 * checks whether that start time is over 24 hours old.
 */
using Common.Serializer;
using PrinterService.Enums;
using PrinterService.Helpers.SellHelper;
using PrinterService.Helpers.SystemPrinters;
using PrinterService.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PrinterService.Helpers
{
    public static class PayMemoryHelper
    {
        /// <summary>
        /// Holds the receipt most recently passed to AddItemsSale; SetObjectValue reads it, so it
        /// must be set before that call.
        /// </summary>
        private static PrintData<ItemPrintData> _printData { get; set; }

        public static ReportPrintModel _ReportPrintModel { get; set; }

        /// <summary>
        /// Builds a new zeroed model on every read and stamps SaleStartTime with the current time,
        /// which starts the 24-hour window checked by IsNeedZReport.
        /// </summary>
        private static ReportPrintModel reportPrintModel
        {
            get
            {
                return new ReportPrintModel
                {
                    SalesQuantity = 0,
                    PaidInCount = 0,
                    PaidOutCount = 0,
                    DicountCount = 0,
                    DiscountValue = 0,
                    Card = 0,
                    Cash = 0,
                    VATModels = new List<Models.SystemPrinters.VATHelperModel>(),
                    SaleStartTime = DateTime.Now,
                    VerificationUrl = string.Empty,
                    TotalAmount = 0
                };
            }
        }

        public static void ResetPrintMemory()
        {
            _ReportPrintModel = reportPrintModel;

            SaveModelInFile();
        }

        /// <summary>
        /// Hands the stored VAT breakdown to a VATHelper built from the receipt and adds its total
        /// to Card or Cash by payment type; other payment types count in neither. It then
        /// increments the sale count and adds the receipt's own total to TotalAmount.
        /// </summary>
        private static void SetObjectValue()
        {
            VATHelper vatHelper = new VATHelper(_printData);
            vatHelper.AddExisttingVATmodels(_ReportPrintModel.VATModels);

            switch (vatHelper.PaymentType)
            {
                case PaymentEnum.WithDebitCard:
                    _ReportPrintModel.Card += vatHelper.Total;
                    break;

                case PaymentEnum.Cash:
                    _ReportPrintModel.Cash += vatHelper.Total;
                    break;
            }

            _ReportPrintModel.SalesQuantity += 1;
            // Replaces the stored VAT list with the helper's list, after the stored one was passed
            // to AddExisttingVATmodels.
            _ReportPrintModel.VATModels = vatHelper._VATModels;
            _ReportPrintModel.VerificationUrl = _printData.VerificationUrl;
            _ReportPrintModel.TotalAmount += _printData.Total;
        }

        /// <summary>
        /// Reloads the model from the file, joining its non-empty lines without separators before
        /// deserializing. A missing or empty file yields a fresh zeroed model instead.
        /// </summary>
        public static void InitModelPropery()
        {
            if (_ReportPrintModel == null)
            {
                _ReportPrintModel = new ReportPrintModel();
            }

            //files that save data for Z report
            string fileData = string.Empty;
            if (File.Exists(PayDetailsConfigFile))
            {
                using (StreamReader sr = File.OpenText(PayDetailsConfigFile))
                {
                    string s = "";
                    while ((s = sr.ReadLine()) != null)
                    {
                        if (s != "")
                        {
                            fileData += s;
                        }
                    }
                    sr.Close();
                    sr.Dispose();
                }
            }

            if (!string.IsNullOrEmpty(fileData))
                _ReportPrintModel = fileData.Deserialize<ReportPrintModel>();
            else _ReportPrintModel = reportPrintModel;
        }

        /// <summary>
        /// The receipt is stored, the model reloaded, the sale applied and only then saved, so each
        /// sale lands on top of the file's latest totals.
        /// </summary>
        internal static void AddItemsSale(PrinterService.Models.PrintData<ItemPrintData> printData)
        {
            _printData = printData;
            InitModelPropery();

            SetObjectValue();
            SaveModelInFile();
        }

        internal static bool IsNeedZReport()
        {
            InitModelPropery();
            // True once more than 24 hours have passed since the start time; for a 09:00 start,
            // that is any time after 09:00 the next day.
            if (_ReportPrintModel.SaleStartTime.AddHours(24) < DateTime.Now) { return true; }

            return false;
        }

        private static string ConfigDirectory
        {
            get
            {
                // Creates the folder on access if it does not exist, so paths built from it can be
                // written.
                var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".Telbebex", "PrinterService");
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                return folderPath;
            }
        }
        private static string PayDetailsConfigFile => Path.Combine(ConfigDirectory, "paydetails.config");

        /// <summary>
        /// Overwrites the whole file with the current model. Access and I/O errors are rethrown as
        /// NotImplementedException carrying the original message, and other SystemExceptions are
        /// swallowed.
        /// </summary>
        private static void SaveModelInFile()
        {
            try
            {
                if (!File.Exists(PayDetailsConfigFile))
                {
                    File.Create(PayDetailsConfigFile).Dispose();
                }
                XmlSerializer writer = new XmlSerializer(typeof(ReportPrintModel));
                using (TextWriter sw = new StreamWriter(PayDetailsConfigFile))
                {
                    writer.Serialize(sw, _ReportPrintModel);
                }
            }
            catch (SystemException ex)
            {
                if (ex is UnauthorizedAccessException || ex is IOException)
                {
                    throw new NotImplementedException(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the verification URL on the model reloaded from file; nothing is written to the
        /// file here.
        /// </summary>
        internal static void SaveReportSign(string result = "")
        {
            InitModelPropery();
            _ReportPrintModel.VerificationUrl = result;
        }
    }
}
