/*
 * Supplies defaults for the Datecs FP-700X on top of the static Datecs base. On construction it
 * puts in its own fiscal-receipt template. That template has a header row with a break, the
 * payment-document label, a literal space and the document number, a detail row from the
 * expiry-date row builder, and a footer row of a symbol and an empty macro. It also sets the user
 * password to "0" and limits connections to serial at 115200 baud and Ethernet on port 4999.
 */
namespace PrinterService.Models.DefaultConfigurations.DatecsXPrinters
{
    using BasePrinterServices;
    using Common.Enums;
    using Common.Interfaces;
    using Common.Models;
    using Enums;
    using Enums.SytemPrinters;
    using Models.SystemPrinters;
    using System.Collections.Generic;

    internal class DatecsFP700XDefaultPrinterConfiguration : DatecsXStaticDefaultPrinterConfiguration
    {
        /// <summary>
        /// The template override runs here, after the base constructor has finished, so the
        /// inherited TemplateСollection must already exist when its indexer is assigned.
        /// </summary>
        public DatecsFP700XDefaultPrinterConfiguration()
        {
            ReInitTemplateСollection();
        }

        /// <summary>
        /// Only the FiscalReceipt key is assigned, so templates for other document kinds keep what
        /// the base set. Calling this again builds an equal new list and replaces the old one.
        /// </summary>
        private void ReInitTemplateСollection()
        {
            // override
            //Печать фсикального чека
            TemplateСollection[SupportedDocumentsEnum.FiscalReceipt] =
            new List<TemplateSemantic>()
            {
                // Header - Заголовок
                new TemplateSemantic()
                {
                    // Each MacrosModel array in MacrosRow is one row. Its declared length (4 here,
                    // 2 in the footer) must match the number of initializers or the code will not
                    // compile.
                    SemanticLine = SemanticLineEnum.Header,
                    MacrosRow = new List<MacrosModel[]>()
                    {
                        new MacrosModel[4]
                        {
                            TemplateGenerator.GetMacros(AllMacrosEnum.BreakRighte, ""),
                            TemplateGenerator.GetMacros(AllMacrosEnum.strPaymentDocument, ""),
                            TemplateGenerator.GetMacrosTxt(" "),
                            TemplateGenerator.GetMacros(AllMacrosEnum.DocumentNumber, ""),
                        }
                    }
                },
                // Detail - Проверка окончания срока
                new TemplateSemantic()
                {
                    SemanticLine = SemanticLineEnum.Detail,
                    MacrosRow = new List<MacrosModel[]>()
                    {
                       TemplateGenerator.RowExpiryDate()
                    }
                },
                // Footer Символы
                new TemplateSemantic()
                {
                    SemanticLine = SemanticLineEnum.Footer,
                    MacrosRow = new List<MacrosModel[]>()
                    {
                        new MacrosModel[2]
                        {
                            TemplateGenerator.GetMacros(AllMacrosEnum.Symbol, ""),
                            TemplateGenerator.GetMacros(AllMacrosEnum.Empty, ""),
                        }
                    }
                }
            };
        }

        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsFP700X;

        public override string UserPassword => "0";

        public override string Name => "Datecs FP-700X";

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                // Built on first read and stored in the inherited field. Later reads return that
                // same dictionary, so changes made through it persist. This model offers no
                // Bluetooth entry.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>()
                    {
                        { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration{BaudRate ="115200" }},
                        { SupportedCommunicationEnum.Ethernet, new LanDefaultConfiguration(){Port=4999} },
                    };
                }
                return supportedCommunication;
            }
        }
    }
}
