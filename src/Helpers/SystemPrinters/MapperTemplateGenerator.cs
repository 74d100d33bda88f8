/*
 * Turns receipt template lines of the form "SectionLineN=text" into parsed rows of macros grouped
 * by section. GetTemplateParcer resets the shared static lists, then loads lines from
 * Receipt.config, from a caller's list or from a built-in default. LineWorker files each line
 * under its SemanticLineEnum section. TranslateFileStructure then tokenizes every non-empty line
 * with GenerateRowMacros into MacrosModel entries. Every step reads or writes the same static
 * fields, so the reset must run first and translation must run last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrinterService.Enums;
using PrinterService.Enums.SytemPrinters;
using PrinterService.Models.SystemPrinters;

namespace PrinterService.Helpers.SystemPrinters
{
    public static class MapperTemplateGenerator
    {
        /// <summary>
        /// Reset by InitProperty and set to a new empty dictionary again before GetTemplateParcer
        /// returns; nothing here fills it.
        /// </summary>
        public static Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>> DefaulttTemplateSP { get; set; }
        /// <summary>
        /// Holds the row that GenerateRowMacros is building. It is replaced at the start of each
        /// row, so callers must copy it out before the next row starts.
        /// </summary>
        private static List<MacrosModel> MacrossRowModels = new List<MacrosModel>();

        /// <summary>
        /// The result list: one TemplateSemantic per SemanticLineEnum value.
        /// </summary>
        private static List<TemplateSemantic> templateSemantics = new List<TemplateSemantic>();

        /// <summary>
        /// Raw (section, text) pairs gathered by LineWorker in the order they were read, before
        /// tokenizing.
        /// </summary>
        private static List<TemplateLineSemanticModel> TemplateLineSemantic =
            new List<TemplateLineSemanticModel>();

        /// <summary>
        /// A null argument loads Receipt.config or the built-in default. A non-null list is used
        /// as-is, and an empty list gives sections with no rows.
        /// </summary>
        public static List<TemplateSemantic> GetTemplateParcer(List<string> recipt = null)
        {
            InitProperty();

            if (recipt == null)
                ReadFilesMethod();
            else
                ExternalFileMethod(recipt);

            TranslateFileStructure();
            DefaulttTemplateSP = new Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>>();

            return templateSemantics;
        }

        private static void InitProperty()
        {
            DefaulttTemplateSP = new Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>>();
            TemplateLineSemantic = new List<TemplateLineSemanticModel>();
            MacrossRowModels = new List<MacrosModel>();
            templateSemantics = new List<TemplateSemantic>();
        }

        /// <summary>
        /// Each string is treated as a single template line, not as a path, and goes through the
        /// same LineWorker rules as lines from the config file.
        /// </summary>
        private static void ExternalFileMethod(List<string> recipt)
        {
            foreach (var file in recipt)
            {
                LineWorker(file);
            }
        }

        /// <summary>
        /// Builds one entry for every enum value in declaration order, even when a section has no
        /// lines. Within a section, rows keep the order in which their lines were read.
        /// </summary>
        private static void TranslateFileStructure()
        {
            templateSemantics = new List<TemplateSemantic>();

            foreach (SemanticLineEnum semanticLine in Enum.GetValues(typeof(SemanticLineEnum)))
            {
                var tempSemantic = new TemplateSemantic();
                tempSemantic.MacrosRow = new List<MacrosModel[]>();
                var dets = TemplateLineSemantic.Where(semantic => semantic.SemanticLine == semanticLine)
                    .Select(value => value.Line).ToList();
                tempSemantic.SemanticLine = semanticLine;
                foreach (var det in dets)
                {
                    // Lines with an empty value, such as "DetailLine1=", produce no row.
                    if (det.Length > 0)
                    {
                        GenerateRowMacros (det);
                        // ToArray snapshots the row right away, because the next GenerateRowMacros
                        // call replaces the shared list.
                        tempSemantic.MacrosRow.Add(MacrossRowModels.ToArray());
                    }
                }

                templateSemantics.Add(tempSemantic);
            }
        }

        /// <summary>
        /// Splits a line into literal text and tags. For example, "Стока&lt;LimitL20&gt;Кол." gives
        /// text "Стока", then LimitL with "20", then the rest "Кол." as text.
        /// </summary>
        private static void GenerateRowMacros(string RowLineText)
        {
            MacrossRowModels = new List<MacrosModel>();
            while (RowLineText.Length > 0)
            {
                int startIndex = RowLineText.IndexOf('<');
                int endIndex = RowLineText.IndexOf('>');

                // A '<' with no '>' after it leaves endIndex at -1, so the rest of the line is kept
                // as literal text by the branch below.
                if (startIndex == 0 && endIndex > 0)
                {
                    // The token runs from '<' through the first '>', including both brackets.
                    var macrosText = RowLineText.Substring(0, endIndex + 1);
                    switch (macrosText)
                    {
                        case "<symbol>":
                            AddMacrosRow(AllMacrosEnum.Symbol, InObjectEnum.none, MacrosStateEnum.Aligment);
                            break;
                        default:
                            // For "<LimitR08>" (length 10), Substring(7, 2) is "08", which is
                            // stored as "8". Non-digit characters after the direction letter make
                            // Convert.ToInt32 throw.
                            if (macrosText.Contains("<Limit"))
                            {
                                var LimitSize = Convert.ToInt32(macrosText.Substring(7, macrosText.Length - 8));
                                // A "<Limit" token whose seventh character is not R, L or C
                                // matches no case, so it adds nothing to the row.
                                switch (macrosText)
                                {
                                    case string sL when sL.Contains("<LimitR"):
                                        AddMacrosRow(
                                            AllMacrosEnum.LimitR, InObjectEnum.none, MacrosStateEnum.Limit,
                                            LimitSize.ToString()
                                        );
                                        break;
                                    case string sL when sL.Contains("<LimitL"):
                                        AddMacrosRow(
                                            AllMacrosEnum.LimitL, InObjectEnum.none, MacrosStateEnum.Limit,
                                            LimitSize.ToString()
                                        );
                                        break;
                                    case string sL when sL.Contains("<LimitC"):
                                        AddMacrosRow(
                                            AllMacrosEnum.LimitC, InObjectEnum.none, MacrosStateEnum.Limit,
                                            LimitSize.ToString()
                                        );
                                        break;
                                }
                            }
                            else if (Enum.TryParse(macrosText.Trim(new[] {'<', '>'}), out AllMacrosEnum resultMacros))
                            {
                                // MacrosStructure supplies each known macro's object field, state
                                // and text format. A parsed macro with no entry there makes the
                                // dictionary indexer throw KeyNotFoundException.
                                var MacrosD = TemplateAssistent.MacrosStructure.Where(w => w.Key == resultMacros)
                                    .ToDictionary(x => x.Key, value => value.Value );

                                AddMacrosRow(
                                    resultMacros, MacrosD[resultMacros].Item1,
                                    MacrosD[resultMacros].Item2, MacrosD[resultMacros].Item3
                                );
                            }
                            else
                            {
                                // An unrecognised tag is kept as literal text, brackets included.
                                AddMacrosRow(AllMacrosEnum.none, InObjectEnum.none, MacrosStateEnum.Text, macrosText);
                            }

                            break;
                    }


                    // Drops the consumed tag so the loop continues right after '>'.
                    RowLineText = RowLineText.Substring(endIndex + 1, RowLineText.Length - endIndex - 1);
                }
                else
                {
                    if (startIndex > 0)
                    {
                        // Text before the next '<' becomes one literal segment, and the '<' is
                        // handled on the next pass.
                        var text = RowLineText.Substring(0, startIndex);
                        AddMacrosRow(AllMacrosEnum.none, InObjectEnum.none, MacrosStateEnum.Text, text);
                        RowLineText = RowLineText.Substring(startIndex, RowLineText.Length - startIndex);
                    }
                    else
                    {
                        // No '<' remains, or a '<' has no '>' after it, so everything left becomes
                        // one text segment and the loop ends.
                        AddMacrosRow(AllMacrosEnum.none, InObjectEnum.none, MacrosStateEnum.Text, RowLineText);
                        RowLineText = "";
                    }
                }
            }
        }


        private static void AddMacrosRow(
            AllMacrosEnum macros, InObjectEnum inObj, MacrosStateEnum macrosState, string textFormat = ""
        )
        {
            MacrossRowModels.Add(new MacrosModel()
            {
                Macros = macros, NameInObject = inObj, MacrosState = macrosState, TextFormat = textFormat
            });
        }

        private static void ReadFilesMethod()
        {
            // The file path is WindowsPathFolder joined with a backslash, so the lookup is
            // Windows-style. Blank lines in the file are skipped.
            if (File.Exists(TemplateAssistent.WindowsPathFolder + "\\Receipt.config"))
            {
                using (StreamReader pathToConfigFile = File.OpenText(TemplateAssistent.WindowsPathFolder + "\\Receipt.config"))
                {
                    string line;
                    while ((line = pathToConfigFile.ReadLine()) != null)
                    {
                        if (line != "")
                        {
                            LineWorker(line);
                        }
                    }
                }
            }
            else
            {
                // Built-in template used when Receipt.config is missing. Column limits add up
                // across a row, e.g. HeaderLine8 reserves 20 + 8 + 10 = 38 characters.
                LineWorker("HeaderLine4=<Empty>");
                LineWorker("HeaderLine5=<Center>НЕ СЕ ДЪЛЖИ ПЛАЩАНЕ!");
                LineWorker("HeaderLine6=<Empty>");
                LineWorker("HeaderLine7=----------------------------------------");
                LineWorker("HeaderLine8=Стока<LimitL20>Кол.<LimitR08>Сума<LimitR10>");
                LineWorker("HeaderLine9=----------------------------------------");
                LineWorker("DetailLine0=<ItemName><LimitL20><ItemQtty><LimitR08><ItemTotal><LimitR10> <ItemVATCode>");
                LineWorker("DetailLine1=");
                LineWorker("DetailLine2=");
                LineWorker("DetailLine3=");
                LineWorker("TotalLine0=----------------------------------------");
                LineWorker("TotalLine1=<TotalCaption><LimitR30><Total><LimitR10>");
                LineWorker("TotalLine2=<PaymentsCaption><LimitR30><Payments><LimitR10>");
                LineWorker("TotalLine3=<ChangeCaption><LimitR30><Change><LimitR10>");
                LineWorker("TotalLine4=<Empty>");
                LineWorker("TotalLine5=------------------------------");
                LineWorker(
                    "TotalLine6=<VATCaption> <VATCode><LimitL05><VATPercent><LimitR04> x <VATBase><LimitR12><VATvalue><LimitR09>"
                );
                LineWorker("TotalLine7=---------<LimitR30>");
                LineWorker("TotalLine8=<VatTotal><LimitR30>");
                LineWorker("TotalLine9=------------------------------");
                LineWorker("FooterLine0=Вас Ви обслужва: <Operator>");
                LineWorker("FooterLine1=Бон No: <Document>");
                LineWorker("FooterLine2=<Empty>");
                LineWorker("FooterLine3=<Center><Object>");
                LineWorker("FooterLine4=<Empty>");
                LineWorker("FooterLine5=<Center>*** Благодарим Ви! ***");
                LineWorker("FooterLine6=<Empty>");
                LineWorker("FooterLine7=<Date><Stretch><Time>");
            }
        }

        /// <summary>
        /// Lines without "Line" are ignored. If "Line" appears only after '=', LastIndexOf returns
        /// -1 and Substring throws.
        /// </summary>
        private static void LineWorker(string line)
        {
            if (line.Contains("Line"))
            {
                // The name is everything before the last "Line" ahead of '=', so "HeaderLine8=..."
                // gives "Header"; a prefix that is not a SemanticLineEnum name makes Enum.Parse
                // throw, which stops the whole template load.
                var nameEnd = line.IndexOf('=') < 0 ? line.Length : line.IndexOf('=');
                var semanticName = line.Substring(0, line.Substring(0, nameEnd).LastIndexOf("Line"));
                var semantic = (SemanticLineEnum) Enum.Parse(typeof(SemanticLineEnum), semanticName);
                var semanticLine = new TemplateLineSemanticModel()
                {
                    SemanticLine = semantic,
                    Line = line.Substring(line.IndexOf('=') + 1, line.Length - line.IndexOf('=') - 1)
                };
                TemplateLineSemantic.Add(semanticLine);
            }
        }
    }
}
