/*
 * Turns a list of macro templates plus receipt, report or transaction data into fixed-width text
 * lines, then draws those lines on a print page. Each constructor stores its data and document
 * kind and runs Routing at once. Routing fills BufferPrintableText row by row through
 * ReplaceValueInObject, then splits, aligns and wraps those lines to the line length, and does the
 * same to the per-item groups in PrintableDetailText. While rows are filled, font and QR macros
 * record changes in LineFont and LineCommand, keyed by buffer position, and PrePrint and PostPrint
 * macros set the order tag stored with each later line. GeneratePrintDocument then draws the
 * finished buffer using those maps and takes the arguments of a print-page handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PrinterService.Models.SystemPrinters;
using PrinterService.Models;
using PrinterService.Enums;
using System.Linq;
using System.Text.RegularExpressions;
using PrinterService.Enums.SytemPrinters;
using System.Drawing.Printing;
using PrinterService.Helpers.SellHelper;

namespace PrinterService.Helpers.SystemPrinters
{
    /// <summary>
    /// Holds all build state for one document; because every constructor runs the whole build, an
    /// instance is already filled and formatted once it exists.
    /// </summary>
    public class PrintTemplateHelper

        {

        /// <summary>
        /// Source for every row in the transaction case, and for header and footer rows when the
        /// fiscal constructor receives report data; in the plain fiscal case it stays null and
        /// _PrintData is used instead.
        /// </summary>
        private object objPrintData { get; set; }

        /// <summary>
        /// Indexed by the numeric VAT code an item carries: with { 'A', 'B', 'C' }, code 1 prints
        /// B.
        /// </summary>
        private char[] VATGroups;

        /// <summary>
        /// Order tag given to each row added to BufferPrintableText; a PrePrint or PostPrint macro
        /// switches it, and it stays switched for the row being built and every later one.
        /// </summary>
        private PrintOrderEnum printOrder { get; set; } = PrintOrderEnum.PreFix;

        #region Print Models
        /// <summary>
        /// Set only by the fiscal receipt constructor; supplies the VAT models that repeat Total
        /// rows and the values of VATTotal macros.
        /// </summary>
        private VATHelper _VATHelper { get; }
        /// <summary>
        /// Null when the fiscal constructor gets an object that is neither
        /// PrintData&lt;ItemPrintData&gt; nor report data; the other two constructors never set it.
        /// </summary>
        private PrintData<ItemPrintData> _PrintData { get; }
         /// <summary>
         /// Set only by the report constructor; report rows and QR values are read from it.
         /// </summary>
         private ReportPrintModel _ReportPrintModel { get; }

#endregion Print Models

        /// <summary>
        /// Current font state as { size, bold flag, italic flag }, starting at 8 points, not bold
        /// and not italic; changes build up across rows, and each change records the whole state.
        /// </summary>
        private int[] fontSettings = new int[] { 8, 0, 0 };


        // Print Template Compnents
        private List<TemplateSemantic> _Templates { get; set; }
        /// <summary>
        /// Printable width in characters, 40 unless a constructor gets another value; splitting,
        /// wrapping, alignment and Symbol lines all use it.
        /// </summary>
        private int _NonFiscalLineLength { get; }

        /// <summary>
        /// Filled macro rows of the detail block, in the order they were added; every Detail
        /// template appended by PasteReadyDetail shares this one list.
        /// </summary>
        private List<MacrosModel[]> BufferDetails { get; set; }

        //                                           Line Text | Line Semantick | Print Position
        private List<(string Text, SemanticLineEnum SemanticLineEnum, PrintOrderEnum PrintOrderEnum)> PrintableDetailBuffer { get; set; } = new List<(string Text, SemanticLineEnum SemanticLineEnum, PrintOrderEnum PrintOrderEnum)>();
        // Export
        public List<(string Text, SemanticLineEnum SemanticLineEnum, PrintOrderEnum PrintOrderEnum)> BufferPrintableText { get; set; } = new List<(string Text, SemanticLineEnum SemanticLineEnum, PrintOrderEnum PrintOrderEnum)>();

        /// <summary>
        /// One array per receipt item, holding that item's detail lines; PositionBlockDetail
        /// formats them separately. Detail lines are also stored in BufferPrintableText, which is
        /// the buffer GeneratePrintDocument draws.
        /// </summary>
        public List<(string Text, SemanticLineEnum SemanticLineEnum, PrintOrderEnum PrintOrderEnum)[]> PrintableDetailText = new List<(string Text, SemanticLineEnum SemanticLineEnum, PrintOrderEnum PrintOrderEnum)[]>();

        /// <summary>
        /// Font to switch to at a buffer index; when a font macro is met, the key is the current
        /// buffer count plus one.
        /// </summary>
        private Dictionary<int, Font> LineFont = new Dictionary<int, Font>();

        /// <summary>
        /// Line command at a buffer index; the QR macro sets it with the same count-plus-one key.
        /// </summary>
        private Dictionary<int, CommandLineEnum> LineCommand = new Dictionary<int, CommandLineEnum>();

        /// <summary>
        /// Builds a BoricaTransaction document: every template row is filled from the transaction
        /// object, and neither _VATHelper nor _PrintData is set.
        /// </summary>
        public PrintTemplateHelper(char[] VATGroups, TransactionPrintData printData, List<TemplateSemantic> templates, int nonFiscalLineLenght = 40)
        {
            this.VATGroups = VATGroups;
            _NonFiscalLineLength = nonFiscalLineLenght;
            _PrintTypeDoc = SupportedDocumentsEnum.BoricaTransaction;
            _Templates = templates;
            objPrintData = (object)printData;

            InitProperty();
            Routing();
        } 

        // Fiscal Receipt
        public PrintTemplateHelper(char[] VATGroups, object printData, List<TemplateSemantic> templates, int nonFiscalLineLenght = 40)
        {
            this.VATGroups = VATGroups;
            _NonFiscalLineLength = nonFiscalLineLenght;
            _PrintTypeDoc = SupportedDocumentsEnum.FiscalReceipt;
            // Null when printData is not a PrintData<ItemPrintData>; the report branch below then
            // supplies a new one holding only the report's items.
            _PrintData = printData as PrintData<ItemPrintData>;
            // A report fills the header and footer itself and its items the detail lines.
            if (printData is ReportPrintData<ItemPrintData> report)
            {
                objPrintData = report;
                _PrintData = new PrintData<ItemPrintData>();
                _PrintData.Items.AddRange(report.Items);
            }
            // Must follow the report branch, because that branch may replace _PrintData.
            _VATHelper = new VATHelper(_PrintData);
            _Templates = templates;

            // InitProperty must run before Routing, because Routing writes into the collections it
            // creates.
            InitProperty();
            Routing();
        }

        // Report Receipt
        public PrintTemplateHelper(char[] VATGroups, ReportPrintModel reportPrintModel, List<TemplateSemantic> templates, int nonFiscalLineLenght = 40)
        {
        this.VATGroups = VATGroups;
        _NonFiscalLineLength = nonFiscalLineLenght;
        _PrintTypeDoc = SupportedDocumentsEnum.Report;
        _ReportPrintModel = reportPrintModel;
        _Templates = templates;

        InitProperty();
        Routing();
        }

        /// <summary>
        /// Gives the instance fresh detail, font and command collections; BufferPrintableText and
        /// PrintableDetailBuffer keep the instances from their field initialisers.
        /// </summary>
        private void InitProperty()
        {
            VATGroups = VATGroups;
            PrintableDetailText = new List<(string Text, SemanticLineEnum SemanticLineEnum, PrintOrderEnum PrintOrderEnum)[]>();
            BufferDetails = new List<MacrosModel[]>();
            LineFont = new Dictionary<int, Font>();
            LineCommand = new Dictionary<int, CommandLineEnum>();
        }

        /// <summary>
        /// Draws every entry of BufferPrintableText in order on one page, using only the text of
        /// each entry; the semantic and order tags are not read here. Each text line moves the y
        /// cursor 15 down before it is drawn. With text at indexes 0 and 1 (y 15 and 30) and a QR
        /// command at index 2, the image sits at y 40 and the next text line at y 155.
        /// </summary>
        public void GeneratePrintDocument(ref PrintPageEventArgs e1, ref PrintDocument p)
        {
            int line = 0;
            CommandLineEnum nextLineCommand = CommandLineEnum.Text;

            // Font in use until the first LineFont entry is reached: 8 points, regular.
            Font final_font = new Font(TemplateAssistent.FontName, 8, FontStyle.Regular);

            for (int i = 0; i < BufferPrintableText.Count; i++)
            {
                // LineFont and LineCommand hold changes only, keyed by buffer index. Once set, a
                // font stays in effect for every following line until another entry replaces it;
                // a QR command applies to one line only.
                if (LineFont.ContainsKey(i)) final_font = LineFont[i];
                if (LineCommand.ContainsKey(i)) nextLineCommand = LineCommand[i];

                switch (nextLineCommand)
                {
                    case CommandLineEnum.Text:
                        // The cursor is advanced inside the rectangle argument, so the first text
                        // line lands at y 15, not 0.
                        e1.Graphics.DrawString(BufferPrintableText[i].Item1, final_font, new SolidBrush(Color.Black),
                                       new RectangleF(0, line = line + 15, p.DefaultPageSettings.PrintableArea.Width,
                                       p.DefaultPageSettings.PrintableArea.Height));
                        break;
                    // The text of a QR line is not drawn; only the image is.
                    case CommandLineEnum.Qrcode:
                        // A QR code is drawn at a fixed x of 90, ten units below the previous
                        // line, then the line cursor moves 100 down to leave room for the image.
                        // The command then resets to Text for the following lines.
                        Point pa = new Point(90, Convert.ToInt32(line = line + 10));
                        // The QR payload always comes from the fiscal receipt data, so the image
                        // is drawn only when _PrintData is set; the report and transaction
                        // constructors leave it null.
                        if (_PrintData != null)
                            e1.Graphics.DrawImage(TemplateAssistent.QRimg(_PrintData.VerificationUrl), pa);
                        line += 100;
                        nextLineCommand = CommandLineEnum.Text;
                        break;
                    default: break;
                }              
            }
        }
         
        /// <summary>
        /// Runs the build in a fixed order: values are filled first, then the main buffer is split,
        /// tagged and wrapped, then the detail groups. The formatting passes look for the tags the
        /// filling step writes, such as &lt;BreakRighte&gt;, alignment tags and &lt;Limit.
        /// </summary>
        public void Routing()
        {
            ProcessingSemanticInvoice();

            PositionInPrintTemplate();
            PositionBlockDetail();
        }

        /// <summary>
        /// Redirect on change invoice for format
        /// </summary> 
        private void ProcessingSemanticInvoice()
        {

            // Only fiscal receipts, reports and BoricaTransaction documents produce lines; every
            // other document kind leaves the buffers empty.
            switch (_PrintTypeDoc)
            {
                case SupportedDocumentsEnum.FiscalReceipt:
                    // The semantic lines are read into a list first, because the Detail branch
                    // rebuilds _Templates and appends to it while this loop runs. The lookup
                    // inside the loop reads _Templates as it is at that moment and takes the first
                    // template with that semantic line.
                    foreach (var semanticLine in _Templates.Select(w => w.SemanticLine).ToList())
                    {
                        ObjRoutingInvoiceProperty(_Templates.Where(w => w.SemanticLine == semanticLine).First());
                    }
                    break;
                case SupportedDocumentsEnum.NonFiscalReceipt:
                    break;
                case SupportedDocumentsEnum.FiscalInvoiceDeviceCounter:
                    break;
                case SupportedDocumentsEnum.FiscalInvoiceExternalCounter:
                    break;
                case SupportedDocumentsEnum.ProformaInvoice:
                    break;
                case SupportedDocumentsEnum.Refund:
                    break;
                case SupportedDocumentsEnum.Credit:
                    break;
                case SupportedDocumentsEnum.StockReceipt:
                    break;
                case SupportedDocumentsEnum.Report:
                    foreach (var semanticLine in _Templates.Select(w => w.SemanticLine).ToList())
                    {
                        ObjRoutingReportProperty(_Templates.Where(w => w.SemanticLine == semanticLine).First());
                    }
                    break;

                case SupportedDocumentsEnum.BoricaTransaction:
                    // Every template, whatever its semantic line, has each of its rows filled
                    // straight from the transaction object.
                    foreach (var semanticLine in _Templates.Select(w => w.SemanticLine).ToList())
                    {
                        var vs = _Templates.Where(w => w.SemanticLine == semanticLine).First().MacrosRow;

                        foreach(MacrosModel[] unit in vs)
                        {

                            ReplaceValueInObject(unit, semanticLine, objPrintData);
                        }
                    }
                    break;
                case SupportedDocumentsEnum.BoricaReport:
                    break;
                case SupportedDocumentsEnum.Generic:
                    break;
                case SupportedDocumentsEnum.Mandatory:
                    break;
            }
        }

        /// <summary>
        /// Fills report rows: Header, Total and Footer rows read from _ReportPrintModel, the VAT
        /// section arrives as ready-made lines from VATHelper, and Detail templates are skipped.
        /// </summary>
        private void ObjRoutingReportProperty(TemplateSemantic templateSemantic)
        {
            switch (templateSemantic.SemanticLine)
            {
                case SemanticLineEnum.Header:
                case SemanticLineEnum.Total:
                case SemanticLineEnum.Footer:

                    foreach (var item in templateSemantic.MacrosRow)
                    {
                        ReplaceValueInObject(item, templateSemantic.SemanticLine, _ReportPrintModel);
                    }
                    break;
                case SemanticLineEnum.VAT:

                    // These lines skip macro filling, so they carry no font or command changes of
                    // their own; the later passes still split, tag and wrap them like other lines.
                    List<string> tempdata = VATHelper.GetPaymentsBlock(_ReportPrintModel.VATModels);

                        foreach (var l in tempdata)
                        {
                        BufferPrintableText.Add((l, SemanticLineEnum.VAT, printOrder));
                        }


                    break;

                default:
                    break;
            }

        }
        /// <summary>
        /// Обработка на детайлния блок.Current Implement-> break all <BreakRighte> in new line
        /// </summary>
        private void PositionBlockDetail()
        {
            // Runs the split, tag and length passes of PositionInPrintTemplate on each item's
            // group, with one difference: in the length pass an over-long line is cut at the limit
            // and the rest is dropped, while the main buffer wraps it onto new lines. With a limit
            // of 40, a 55-character detail line keeps only its first 40 characters.
            for (int k = 0; k < PrintableDetailText.Count(); k++)
            {
            //RowSplitByMacro
            for (int kc = 0; kc < PrintableDetailText[k].Count(); kc++)
                {
                    // Only the text after the first marker goes to BreakText; when it returns
                    // several pieces, the line becomes the first piece and the text before the
                    // marker is not kept.
                    if (PrintableDetailText[k][kc].Item1.Contains("<BreakRighte>"))
                    {
                        List<string> breakRighte = new List<string>();
                        string[] spliter = Regex.Split(PrintableDetailText[k][kc].Item1, "<BreakRighte>");
                        TemplateAssistent.BreakText(breakRighte, spliter[1], _NonFiscalLineLength, "<BreakRighte>");

                        if (breakRighte.Count > 1)
                        {
                            PrintableDetailText[k][kc] = (breakRighte[0], PrintableDetailText[k][kc].Item2, PrintableDetailText[k][kc].Item3);
                            // An array has a fixed length, so the group is copied to a list, the
                            // extra pieces are inserted right after position kc, and the array is
                            // replaced; the kc loop then continues over the new array, inserted
                            // pieces included.
                            var de= this.PrintableDetailText[k];
                              var buffer = de.ToList();
                            for (int bb = 1; bb < breakRighte.Count; bb++)
                            {
                                buffer.Insert(kc + bb, (breakRighte[bb], PrintableDetailText[k][kc].Item2, PrintableDetailText[k][kc].Item3));
                            }
                            this.PrintableDetailText[k] = buffer.ToArray();
                           
                        }
                        else
                        {
                            // With one piece or none, only the marker is removed and the line
                            // keeps its full text.
                            PrintableDetailText[k][kc] = (PrintableDetailText[k][kc].Item1.Replace("<BreakRighte>", ""), PrintableDetailText[k][kc].Item2, PrintableDetailText[k][kc].Item3);
                        }




                    }
                }

            //RowSpecial
            for (int i = 0; i < PrintableDetailText[k].Count(); i++)
                {
                    // In this block, alignment tags are resolved before <Limit; the main buffer
                    // resolves them in the opposite order.
                    foreach (var obj in TemplateAssistent.AligmentList)
                    {
                        if (PrintableDetailText[k][i].Item1.Contains(obj))
                            PrintableDetailText[k][i] =
                                (TemplateAssistent.PositionAligmentText(PrintableDetailText[k][i].Item1, obj, _NonFiscalLineLength),
                                    PrintableDetailText[k][i].Item2,
                                    PrintableDetailText[k][i].Item3);
                    }

                    if (PrintableDetailText[k][i].Item1.Contains("<Limit"))
                        PrintableDetailText[k][i] =
                            (TemplateAssistent.PositionLimitText(PrintableDetailText[k][i].Item1),
                                PrintableDetailText[k][i].Item2,
                                PrintableDetailText[k][i].Item3);
                }

            //LimitLine
            for (int s = 0; s < PrintableDetailText[k].Count(); s++)
                {
                    // The while loop ends after one pass: once the line is cut to the limit, the
                    // next read of the same index finds it short enough.
                    if (PrintableDetailText[k][s].Item1.Length > _NonFiscalLineLength)
                    {
                        string sample = PrintableDetailText[k][s].Item1;
                        int steper = s;
                        while (sample.Length > _NonFiscalLineLength)
                        {
                            sample = PrintableDetailText[k][steper].Item1;
                            if (sample.Length > _NonFiscalLineLength)
                            {
                                PrintableDetailText[k][steper] = (sample.Substring(0, _NonFiscalLineLength), PrintableDetailText[k][s].Item2, BufferPrintableText[s].Item3);
                            }
                            else sample = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Position print default sematics
        /// </summary>
        private void PositionInPrintTemplate()
        {

            //RowSplitByMacro
            for (int i = 0; i < BufferPrintableText.Count; i++)
            {
                // First pass: BreakText breaks a line holding <BreakRighte> into pieces, starting
                // from the text after the first marker. The extra pieces are inserted right after
                // the line with the same tags, so the loop goes on to visit them too.
                if (BufferPrintableText[i].Item1.Contains("<BreakRighte>"))
                {
                    List<string> breakRighte = new List<string>();
                    string[] spliter = Regex.Split(BufferPrintableText[i].Item1, "<BreakRighte>");
                    TemplateAssistent.BreakText(breakRighte, spliter[1], _NonFiscalLineLength, "<BreakRighte>");

                    if (breakRighte.Count > 1)
                    {
                        BufferPrintableText[i] = (breakRighte[0], BufferPrintableText[i].Item2, BufferPrintableText[i].Item3);

                        for (int b = 1; b < breakRighte.Count; b++)
                        {
                            BufferPrintableText.Insert(i + b, (breakRighte[b], BufferPrintableText[i].Item2, BufferPrintableText[i].Item3));
                        }
                    }
                    else
                    {
                        // With one piece, only the marker is removed and the rest of the line is
                        // kept.
                        BufferPrintableText[i] = (BufferPrintableText[i].Item1.Replace("<BreakRighte>", ""), BufferPrintableText[i].Item2, BufferPrintableText[i].Item3);
                    }

                }
            }

            //RowSpecial
            for (int i = 0; i < BufferPrintableText.Count; i++)
            {
                // On each line, <Limit tags are resolved before alignment tags; both helpers
                // receive the whole line.
                if (BufferPrintableText[i].Item1.Contains("<Limit"))
                    BufferPrintableText[i] =
                        (TemplateAssistent.PositionLimitText(BufferPrintableText[i].Item1),
                            BufferPrintableText[i].Item2,
                            BufferPrintableText[i].Item3);

                foreach (var obj in TemplateAssistent.AligmentList)
                {
                    if (BufferPrintableText[i].Item1.Contains(obj))
                        BufferPrintableText[i] =
                            (TemplateAssistent.PositionAligmentText(BufferPrintableText[i].Item1, obj, _NonFiscalLineLength),
                                BufferPrintableText[i].Item2,
                                BufferPrintableText[i].Item3);
                }
            }

            //LimitLine
            for (int i = 0; i < BufferPrintableText.Count; i++)
            {
                // Lines longer than the limit are wrapped: the first _NonFiscalLineLength
                // characters stay, and the rest goes onto a new line right below, which is checked
                // again. With a limit of 40, a 95-character line becomes lines of 40, 40 and 15
                // characters, all carrying the first line's tags.
                if (BufferPrintableText[i].Item1.Length > _NonFiscalLineLength)
                {
                    string sample = BufferPrintableText[i].Item1;
                    int steper = i;
                    while (sample.Length > _NonFiscalLineLength)
                    {
                        // sample still holds the previous line's length here, so the loop re-reads
                        // the line at steper and ends once that line fits.
                        sample = BufferPrintableText[steper].Item1;
                        if (sample.Length > _NonFiscalLineLength)
                        {
                            BufferPrintableText[steper] = (sample.Substring(0, _NonFiscalLineLength), BufferPrintableText[i].Item2, BufferPrintableText[i].Item3);
                            BufferPrintableText.Insert(++steper, (sample.Substring(_NonFiscalLineLength, sample.Length - _NonFiscalLineLength), BufferPrintableText[i].Item2, BufferPrintableText[i].Item3));
                        }
                        else sample = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Creater Object For fulfill a data in Gnerated template 
        /// </summary>
        /// <param name="templateSemantic"></param>
        private void ObjRoutingInvoiceProperty(TemplateSemantic templateSemantic)
        {
            
            // Header and Footer rows read from objPrintData when it is set, else from _PrintData;
            // Detail rows are filled once per item; Total rows may repeat once per VAT group; VAT
            // templates produce nothing here.
            switch (templateSemantic.SemanticLine)
            {
                case SemanticLineEnum.Header:
                case SemanticLineEnum.Footer:

                    foreach (MacrosModel[] item in templateSemantic.MacrosRow)
                    {
                        ReplaceValueInObject(item, templateSemantic.SemanticLine, objPrintData ?? _PrintData);
                    }
                    break;
                case SemanticLineEnum.Detail:
                    // The rows are copied into a new list before DeleteSematicDetail removes the
                    // Detail templates from _Templates and starts a new BufferDetails.
                    var BufferDetail = new List<MacrosModel[]>(templateSemantic.MacrosRow);
                    DeleteSematicDetail(); 

                    // For each item, every row is filled with that item as the source. The item's
                    // lines are then moved from PrintableDetailBuffer into PrintableDetailText as
                    // one array, and the buffer restarts empty, so three items give three arrays.
                    foreach (ItemPrintData item in _PrintData.Items)
                    {
                        foreach (MacrosModel[] bufferItem in BufferDetail)
                        {
                            ReplaceValueInObject(bufferItem, SemanticLineEnum.Detail, item);
                        }

                        PrintableDetailText.Add(PrintableDetailBuffer.ToArray());
                        PrintableDetailBuffer = new List<(string Text, SemanticLineEnum SemanticLineEnum, PrintOrderEnum PrintOrderEnum)>();
                        PasteReadyDetail();
                    }
                    break;
                case SemanticLineEnum.Total:

                    foreach (MacrosModel[] unit in templateSemantic.MacrosRow)
                    {

                        // A row counts as a VAT row when any of its macro names contains one of
                        // the VAT macro strings. Such a row is filled once per VAT model, in
                        // VATname order, and never on its own: two models give two lines, and no
                        // models give none.
                        if (unit.Any(m => TemplateAssistent.VatMacros.Any(v => m.Macros.ToString().Contains(v))))
                        {
                            foreach (VATHelperModel unit2 in _VATHelper._VATModels.OrderBy(o => o.VATname))
                            {
                                ReplaceValueInObject(unit, SemanticLineEnum.Total, unit2);
                            }
                            continue;
                        }
                        else
                            ReplaceValueInObject(unit, SemanticLineEnum.Total);
                    }
                    break;
                case SemanticLineEnum.VAT:
                    break;
            }
        }

        /// <summary>
        /// Each call adds one more Detail template whose rows are the shared BufferDetails list, so
        /// after n items _Templates holds n such entries over the same list.
        /// </summary>
        private void PasteReadyDetail()
        {
            _Templates.Add(new TemplateSemantic() { MacrosRow = BufferDetails, SemanticLine = SemanticLineEnum.Detail });
        }

        /// <summary>
        /// Removes every Detail template and starts a new BufferDetails, so detail rows collected
        /// afterwards start from empty.
        /// </summary>
        private void DeleteSematicDetail()
        {
            _Templates = _Templates.Where(w => w.SemanticLine != SemanticLineEnum.Detail).ToList();
            BufferDetails = new List<MacrosModel[]>();
        }    

        /// <summary>
        /// Exchange the keyword of objects in template whit a current keyword
        /// </summary>
        /// <param name="Rows"></param>
        /// <param name="semanticLine"></param>
        /// <param name="obj"></param>
        private void ReplaceValueInObject(MacrosModel[] Rows, SemanticLineEnum semanticLine, object obj = null)
        {
            // Builds one line by joining each macro's value in order; a value of "none" adds
            // nothing. A row can be dropped as empty: the rest of its macros are then not visited
            // and nothing is added to any buffer, but effects of macros already visited, such as
            // font, order or QR entries, remain.
            bool isEmptyRow = false;
            string concatBufferRow = string.Empty;
            string value = string.Empty;

            foreach (MacrosModel unit in Rows)
            {
                value = string.Empty;
                switch (unit.MacrosState)
                {
                    case MacrosStateEnum.Method:
                        
                        string resultMethodAction;

                        MethodActionResult(unit, ref Rows, out resultMethodAction, obj);


                        value = resultMethodAction;
                        break;

                    // Alignment macros emit their name in angle brackets, a tag that
                    // PositionInPrintTemplate later resolves through
                    // TemplateAssistent.AligmentList.
                    case MacrosStateEnum.Aligment:
                    case MacrosStateEnum.BrAligment:
                        value = string.Format("<{0}>", unit.Macros);
                        ChangeTemplateResult(unit, value);
                        break;

                    // The tag is the macro name followed by its TextFormat, in angle brackets; the
                    // later passes find it by its <Limit prefix.
                    case MacrosStateEnum.Limit:
                        value = string.Format("<{0}{1}>", unit.Macros, unit.TextFormat);
                        break;

                    case MacrosStateEnum.Propery:
                        switch (semanticLine)
                        {
                            case SemanticLineEnum.Header:
                            case SemanticLineEnum.Detail:
                            case SemanticLineEnum.Footer:

                                value = TemplateAssistent.ValueFromeObject(obj, unit.NameInObject.ToString(), unit.TextFormat);

                                // ignore ItemQtty = 1.000 and LineCount == 5
                                if (unit.Macros == AllMacrosEnum.ItemQtty && value == "1.000" && Rows.Length == 5) isEmptyRow = true;

                                // For macros in DeleteNullLineMacros, the row is dropped when the
                                // value is empty or equals the property name itself.
                                if (TemplateAssistent.DeleteNullLineMacros.Any(a => a.Equals(unit.Macros)))
                                {
                                    if (value == "" || unit.NameInObject.ToString() == value)
                                    {
                                        isEmptyRow = true;
                                    }
                                }
                                ChangeTemplateResult(unit, value);
                                break;

                            // VAT macros read from the VAT model passed in; all other Total
                            // properties read from _PrintData, whatever obj is.
                            case SemanticLineEnum.Total:

                                //vat check
                                if (TemplateAssistent.VatMacros.Any(a => a.Equals(unit.Macros.ToString()))) value = TemplateAssistent.ValueFromeObject(obj, unit.NameInObject.ToString(), unit.TextFormat);
                                else value = TemplateAssistent.ValueFromeObject(_PrintData, unit.NameInObject.ToString(), unit.TextFormat);

                                // TryParse leaves 0 when the value is not a number, so the row is
                                // dropped both for a zero amount such as 0.00 and for text that
                                // does not parse; a value of 12.50 keeps it.
                                if (TemplateAssistent.DeleteNullLineMacros.Any(a => a.Equals(unit.Macros)))
                                {
                                    decimal test;
                                    decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out test);
                                
                                    if (test == 0m)
                                    {
                                       isEmptyRow = true;
                                    }
                                }
                                ChangeTemplateResult(unit, value);
                                break;
                            case SemanticLineEnum.VAT:
                                break;
                            default:
                                break;
                        }
                        break;
                    case MacrosStateEnum.Resource:
                    case MacrosStateEnum.Text:
                        // Text and resource macros print their TextFormat as it is.
                        value = unit.TextFormat;
                        ChangeTemplateResult(unit, unit.TextFormat);
                        break;

                    // Font macros add no text to the row; they only change the font state.
                    case MacrosStateEnum.DrawSetings:

                        DrawSetingsAction(unit);

                        break;
                    default: break;
                }

                if (isEmptyRow) { break; } else if (value != "none") concatBufferRow += value;

            }

            if (!isEmptyRow)
            {

                // The row is stored with the semantic line it came from and with the printOrder in
                // effect after all its macros ran.
                BufferPrintableText.Add((concatBufferRow, semanticLine, printOrder));

                // Detail rows are also kept per item in PrintableDetailBuffer, and their macro
                // array is recorded in BufferDetails.
                if (semanticLine == SemanticLineEnum.Detail)
                {
                    PrintableDetailBuffer.Add((concatBufferRow, semanticLine, printOrder));
                    MacrosModel[] bufferPasteRow = new MacrosModel[Rows.Length];
                    bufferPasteRow = Rows;
                    BufferDetails.Add(bufferPasteRow);
                }
            }
        }
       

        /// <summary>
        /// Applies one font macro to fontSettings and stores the resulting font at key
        /// BufferPrintableText.Count + 1. The row being built will land at index Count, so the
        /// change takes effect one line later: with 3 lines stored, the current row is index 3 with
        /// the old font, and index 4 onward uses the new one. A second font macro before another
        /// row is added overwrites the same key.
        /// </summary>
        private void DrawSetingsAction(MacrosModel unit)
        {
            // Font Draw
            #region Draw
            switch (unit.Macros)
            {
                case AllMacrosEnum.FontSizeINC:
                    fontSettings[0]++;
                    break;
                case AllMacrosEnum.FontSizeDEC:
                    fontSettings[0]--;
                    break;
                case AllMacrosEnum.FontBoldON:
                    fontSettings[1] = 1;
                    break;
                case AllMacrosEnum.FontBoldOFF:
                    fontSettings[1] = 0;
                    break;
                case AllMacrosEnum.FontItalicON:
                    fontSettings[2] = 1;
                    break;
                case AllMacrosEnum.FontItalicOFF:
                    fontSettings[2] = 0;
                    break;
                default:
                    break;
            }
            if (LineFont.ContainsKey((BufferPrintableText.Count + 1))) LineFont[(BufferPrintableText.Count + 1)] = TemplateAssistent.GetFontStyle(fontSettings);
            else LineFont.Add((BufferPrintableText.Count + 1), TemplateAssistent.GetFontStyle(fontSettings));

            #endregion
        }

        /// <summary>
        /// Computes the text of a method macro and may change shared state: PrePrint and PostPrint
        /// switch printOrder, and QRCode registers a QR command one index past the buffer end, as
        /// font changes do. QRCode, Symbol and VATTotal also write their value back into the
        /// template through ChangeTemplateResult; macros with no branch give an empty string.
        /// </summary>
        private void MethodActionResult(MacrosModel unit, ref MacrosModel[] models, out string result, object obj)
        {
            switch (unit.Macros)
            {
                case AllMacrosEnum.ItemVATCode:

                    unit.Buffer = TemplateAssistent.ValueFromeObject(obj, unit.NameInObject.ToString(), unit.TextFormat);
                    // The value must parse as an integer within the bounds of VATGroups; otherwise
                    // Convert or the array index throws.
                    result = Convert.ToString(VATGroups[Convert.ToInt32(unit.Buffer)]);
                    break;
                case AllMacrosEnum.PrePrint:
                    printOrder = PrintOrderEnum.PreFix;
                    result = string.Empty;
                    break;
                case AllMacrosEnum.PostPrint:
                    printOrder = PrintOrderEnum.PostFix;
                    result = string.Empty;
                    break;
                case AllMacrosEnum.QRCode:
                // Dictionary.Add throws if a command is already stored at this index, so only one
                // QR macro may come before each new row.
                LineCommand.Add(BufferPrintableText.Count + 1, CommandLineEnum.Qrcode);
                    // The QR value is read from _ReportPrintModel, while GeneratePrintDocument
                    // draws the image from _PrintData's VerificationUrl.
                    unit.Buffer = TemplateAssistent.ValueFromeObject(_ReportPrintModel, unit.NameInObject.ToString(), unit.TextFormat);

                    ChangeTemplateResult(unit, unit.Buffer);

                    result = unit.Buffer;
                    break;
                case AllMacrosEnum.Symbol:

                    // Fills a whole line with the first character of TextFormat, or with spaces
                    // when it is empty; "=" with a width of 40 gives 40 equals signs.
                    unit.Buffer = "".PadRight(_NonFiscalLineLength, unit.TextFormat.Length == 0 ? ' ' : unit.TextFormat[0]);

                    ChangeTemplateResult(unit, unit.Buffer);

                    result = unit.Buffer;
                    break;
                case AllMacrosEnum.VATTotal:
                    unit.Buffer = TemplateAssistent.ValueFromeObject(_VATHelper, unit.NameInObject.ToString(), unit.TextFormat);

                    ChangeTemplateResult(unit, unit.Buffer);

                    result = unit.Buffer;
                    break;
                case AllMacrosEnum.DateTimeNow:
                    // Local time at the moment of building, formatted with TextFormat as a .NET
                    // date format string.
                    result = DateTime.Now.ToString(unit.TextFormat);
                    break;
                default:
                    result = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Writes value into the Buffer of the first template macro in _Templates with the same
        /// macro, property name and state. That can be a different instance from row when a
        /// template repeats the macro, and nothing happens when none matches.
        /// </summary>
        private void ChangeTemplateResult(MacrosModel row, string value)
        {
            MacrosModel foundObject = _Templates
                .SelectMany(x => x.MacrosRow)
                .SelectMany(x => x)
                .FirstOrDefault(x => x.Macros == row.Macros && x.NameInObject == row.NameInObject && x.MacrosState == row.MacrosState);


            if (foundObject != null)
            {
                foundObject.Buffer = value;
            }
        }

        #region Print Property
        /// <summary>
        /// Document kind set by the constructor; ProcessingSemanticInvoice switches on it.
        /// </summary>
        private SupportedDocumentsEnum _PrintTypeDoc { get; set; }

        #endregion Print Property
    }
}
