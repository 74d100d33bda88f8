/*
 * Builds the print settings for one selected device. It finds that device's configuration, copies
 * its document templates, lets caller-supplied templates replace or extend them, and then writes a
 * localized caption into each template macro that has one. The constructor's order matters: the
 * culture is set on LocalizationService before ReplaceMacrosTranslate first reads the lazily built
 * caption table, and external templates are merged before that pass so they are captioned too.
 * Payment captions are a separate fixed table that can be set.
 */
using PrinterService.Enums;
using PrinterService.Enums.SytemPrinters;
using PrinterService.Interfaces;
using PrinterService.Models.SystemPrinters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.Resources;

namespace PrinterService.Models.Templates
{
    public class BaseFiscalPrintSettings : IMandatoryPropertyPrinterService
    {
        /// <summary>
        /// Found by device name in the constructor; the templates and both flags are read from it.
        /// </summary>
        public IDefaultPrinterConfiguration SelectedDeviceConfiguration { get; set; }

        public IDictionary<SupportedDocumentsEnum, List<TemplateSemantic>> TemplateСollection { get; set; } = new Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>>();

        /// <summary>
        /// This and IsFiscal are copied from the device configuration once, in the constructor, and
        /// cannot change afterwards.
        /// </summary>
        public bool IsHasPrinter { get; }

        public bool IsFiscal { get; }

        public ISelectedSettingsPrintDevice selectedSettings { get; set; }

        /// <summary>
        /// Reading this builds the lazy table below, and the first read fixes the captions for this
        /// instance's lifetime.
        /// </summary>
        public IDictionary<AllMacrosEnum, string> ResourceMacrosTranslate => resourceMacrosTranslate.Value;

        #region Localization
        /// <summary>
        /// Built on first access, once per instance, in whatever culture LocalizationService holds
        /// at that moment. Two pairs share a resource key: strTotalCaption and strTotal both read
        /// "strTotal", and strVATCaption and strVATGroup both read "strVATGroup", so each pair
        /// shows the same text.
        /// </summary>
        public Lazy<IDictionary<AllMacrosEnum, string>> resourceMacrosTranslate = new Lazy<IDictionary<AllMacrosEnum, string>>(() =>
        {
            return new Dictionary<AllMacrosEnum, string>
            {
                { AllMacrosEnum.strTotalCaption     , LocalizationService.GetValue("strTotal") },
                { AllMacrosEnum.strChangeCaption    , LocalizationService.GetValue("strChangeCaption") },
                { AllMacrosEnum.strNiceDay          , LocalizationService.GetValue("strNiceDay") },
                { AllMacrosEnum.strStockReceipt     , LocalizationService.GetValue("strStockReceipt") },
                { AllMacrosEnum.strOperationNumber  , LocalizationService.GetValue("strOperationNumber") },
                { AllMacrosEnum.strRecipient        , LocalizationService.GetValue("strRecipient") },
                { AllMacrosEnum.strUIC              , LocalizationService.GetValue("strUIC") },
                { AllMacrosEnum.strVAT              , LocalizationService.GetValue("strVAT") },
                { AllMacrosEnum.strAddress          , LocalizationService.GetValue("strAddress") },
                { AllMacrosEnum.strMOL              , LocalizationService.GetValue("strMOL") },
                { AllMacrosEnum.strReceivedBy       , LocalizationService.GetValue("strReceivedBy") },
                { AllMacrosEnum.strSignature        , LocalizationService.GetValue("strSignature") },
                { AllMacrosEnum.strCreatedBy        , LocalizationService.GetValue("strCreatedBy") },
                { AllMacrosEnum.strInvoice          , LocalizationService.GetValue("strInvoice") },
                { AllMacrosEnum.strInvoiceDocument  , LocalizationService.GetValue("strInvoiceDocument") },
                { AllMacrosEnum.strTotal            , LocalizationService.GetValue("strTotal") },
                { AllMacrosEnum.strPaymentType      , LocalizationService.GetValue("strPaymentType") },
                { AllMacrosEnum.strVATTurnover      , LocalizationService.GetValue("strVATTurnover") },
                { AllMacrosEnum.strVATGroup         , LocalizationService.GetValue("strVATGroup") },
                { AllMacrosEnum.strVATNetValue        , LocalizationService.GetValue("strVATNetValue") },
                { AllMacrosEnum.strMaturityDate     , LocalizationService.GetValue("strMaturityDate") },
                { AllMacrosEnum.strBankName         , LocalizationService.GetValue("strBankName")},
                { AllMacrosEnum.strBIC              , LocalizationService.GetValue("strBIC") },
                { AllMacrosEnum.strIBAN             , LocalizationService.GetValue("strIBAN") },
                { AllMacrosEnum.strTaxEventDate     , LocalizationService.GetValue("strTaxEventDate") },
                { AllMacrosEnum.strInvoiceNumber    , LocalizationService.GetValue("strInvoiceNumber") },
                { AllMacrosEnum.strPaymentDocument  , LocalizationService.GetValue("strPaymentDocument") },
                { AllMacrosEnum.strCard             , LocalizationService.GetValue("strCard") },
                { AllMacrosEnum.strLot              , LocalizationService.GetValue("strLot") },
                { AllMacrosEnum.strBestBefore       , LocalizationService.GetValue("strBestBefore") },
                { AllMacrosEnum.strTotalDiscount    , LocalizationService.GetValue("strTotalDiscount") },
                { AllMacrosEnum.strDiscount         , LocalizationService.GetValue("strDiscount") },
                { AllMacrosEnum.strVATCaption       , LocalizationService.GetValue("strVATGroup")}, 
            };
        });
        #endregion
        /// <summary>
        /// Four payment kinds with fixed captions that do not go through LocalizationService, so
        /// changing the language leaves them as they are.
        /// </summary>
        public IDictionary<PaymentEnum, string> PaymentType { get; set; } = new Dictionary<PaymentEnum, string>
        {
            { PaymentEnum.Cash                  , "БРОЙ" },
            { PaymentEnum.WithCreditCard        , "КАРТА" },
            { PaymentEnum.VoucherPayment        , "ВАУЧЕР"},
            { PaymentEnum.OnAccount             , "СМЕТКА"}
        };

        public BaseFiscalPrintSettings(ISelectedSettingsPrintDevice selectedSettings, IDictionary<SupportedDocumentsEnum, List<TemplateSemantic>> extTemplateСollection = null)
        {
            // The device name must match a Name in SupportedPrinters; with no match,
            // FirstOrDefault gives null and the dereferences below throw NullReferenceException.
            SelectedDeviceConfiguration = PrinterServices.SupportedPrinters.Where(w => w.Name == selectedSettings.FiscalDevise).FirstOrDefault();
            this.selectedSettings = selectedSettings;

            // A copy of the device's dictionary, so external templates added below stay with these
            // settings and leave the shared device configuration as it was.
            TemplateСollection = new Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>>(SelectedDeviceConfiguration.TemplateСollection);
            IsHasPrinter = SelectedDeviceConfiguration.DeviceDescription.IsHasPrinter;
            IsFiscal = SelectedDeviceConfiguration.IsFiscal;

            // Must come before ReplaceMacrosTranslate, because that call is the first read of the
            // lazy caption table.
            InitLocalization(selectedSettings.Language);
            // Merged before captioning so that replaced and added templates get translated
            // captions as well.
            InitializeExternalCustomTemplate(extTemplateСollection);
            // Virtual call from the constructor: an override runs before a derived class's
            // constructor body, so it cannot rely on fields that body sets.
            ReplaceMacrosTranslate();
        }

        /// <summary>
        /// Sets the culture on LocalizationService itself, not on this instance, so it applies to
        /// every later lookup through that service.
        /// </summary>
        private void InitLocalization(CultureInfo language)
        {
            LocalizationService.DictionaryCulture = language;
        }

        /// <summary>
        /// A null argument leaves the copied device templates untouched. A document kind that is
        /// already present has its whole list replaced, not merged, and a new kind is added; device
        /// templates for kinds A and B plus external ones for B and C give A from the device and B
        /// and C from the caller.
        /// </summary>
        private void InitializeExternalCustomTemplate(IDictionary<SupportedDocumentsEnum, List<TemplateSemantic>> extCustomTemplate)
        {
            if (extCustomTemplate != null)
            {
                foreach (var item in extCustomTemplate)
                {
                    if (TemplateСollection.ContainsKey(item.Key))
                    {
                        TemplateСollection[item.Key] = item.Value;
                    }
                    else
                    {
                        TemplateСollection.Add(item.Key, item.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the dictionary with the same keys and with new lists and arrays, but it assigns
        /// MacrosRow and TextFormat on the existing TemplateSemantic and MacrosModel objects and
        /// puts those same objects in the result. Every MacrosRow, and each array in it, must be
        /// non-null, or the Select calls throw. Calling it again rewrites the same captions, since
        /// the lazy table is cached.
        /// </summary>
        public virtual void ReplaceMacrosTranslate()
        {
            TemplateСollection = TemplateСollection.ToDictionary(kvp => kvp.Key, kvp =>
                    kvp.Value.Select(templateSemantic => 
                    {
                        templateSemantic.MacrosRow = templateSemantic.MacrosRow
                        .Select(macrosRow =>
                        {
                            return macrosRow.Select(macrosModel =>
                            {
                                // Only macros listed in the caption table are changed, and any
                                // other macro keeps its TextFormat; a strBIC macro, for example,
                                // gets the "strBIC" text in the culture that was current when the
                                // table was built.
                                if (ResourceMacrosTranslate.ContainsKey(macrosModel.Macros))
                                {
                                    macrosModel.TextFormat = ResourceMacrosTranslate[macrosModel.Macros];
                                }

                                return macrosModel;
                            }).ToArray();
                        }).ToList();

                        return templateSemantic;
                    }
                ).ToList());
        }
    }
}
