/*
 * Prints receipts and reports on an operating-system printer rather than on a fiscal device. Each
 * public print method builds a PrintTemplateHelper into the shared _TemplateHelper field from the
 * template for its document kind, then calls PrintFromOS, which chooses a route by the detected
 * platform. On Windows the helper draws pages through System.Drawing's PrintDocument. On Linux and
 * macOS the helper's buffered lines are rendered into a one-page PDF at a fixed temp path, and
 * that file is handed to lpr. Sales from fiscal receipts are added to PayMemoryHelper after
 * printing, and a Z report clears them after printing.
 */
using System;
using System.Drawing.Printing;
using Common.Interfaces;
using PdfSharpCore.Drawing;
using PdfSharpCore.Drawing.Layout;
using PdfSharpCore.Pdf;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.PrinterCommandsGenerators.StandartPrintCommandsGenerators;
using System.Diagnostics;
using PrinterService.Helpers;
using PrinterService.Helpers.SystemPrinters;
using PrinterService.Models;

namespace PrinterService.PrintersServices.StandartPrintPrinterServices
{
    class SystemPrintPrinterServices : BaseSystemPrinterService
    {
        /// <summary>
        /// Name of the OS printer. It is set once in the constructor and used by both the Windows
        /// path and the lpr path.
        /// </summary>
        private string PrinterName;
        /// <summary>
        /// Date-time formats do not apply to an OS printer, so reading this property always throws
        /// NotSupportedException.
        /// </summary>
        public override string[] DateTimeFormats => throw new NotSupportedException();
        /// <summary>
        /// Default font. PrintFromOS overwrites it on Linux and macOS, and the PDF path reads it,
        /// so after a Linux or macOS print it keeps the font of that platform.
        /// </summary>
        private string PrintFont = "Lucida Console";
        public SystemPrintPrinterServices(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty, string systemPrinterName)
            : base(new StandartPrintCommandsGenerators(new Models.BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                  communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
            PrinterName = systemPrinterName;
        }

        public override FiscalResult PrintDailyReport(bool isZReport)
        {
            // The report model is a shared static that is created on first use. A report printed
            // before any sale therefore still has a model to fill.
            if (PayMemoryHelper._ReportPrintModel == null)
            {
                PayMemoryHelper.InitModelPropery();
            }
            var reportPrintModel = PayMemoryHelper._ReportPrintModel;
            // Only the report letter differs between a Z and an X report. Both use the Report
            // template with a line width of 40.
            if (isZReport)
                reportPrintModel.ReportName = "Z";
            else
                reportPrintModel.ReportName = "X";

            _TemplateHelper = new PrintTemplateHelper(commandGenerator.VATGroups, reportPrintModel,
                        _mandatoryProperty.TemplateСollection[SupportedDocumentsEnum.Report], 40);

            PrintFromOS();
            // Memory is cleared only for a Z report, and only after PrintFromOS returns. If
            // printing throws, the accumulated sales are kept.
            if(isZReport)
                PayMemoryHelper.ResetPrintMemory();
            // An OS printer produces no fiscal data, so callers receive null from this method.
            return null;
        }

        public override void PrintDocument<T>(T printData, SupportedDocumentsEnum supportedDocuments)
        {
            // Default is mapped to NonFiscalReceipt. The resulting kind is then used as the key
            // into TemplateСollection.
            if (supportedDocuments == SupportedDocumentsEnum.Default)
                supportedDocuments = SupportedDocumentsEnum.NonFiscalReceipt;

            switch (supportedDocuments)
            {
                case SupportedDocumentsEnum.BoricaTransaction:
                    // The value is cast to TransactionPrintData, so for a BoricaTransaction
                    // printData must actually be of that type.
                    var transactionPrintData = (TransactionPrintData)Convert.ChangeType(printData, typeof(T));
                    _TemplateHelper = new PrintTemplateHelper(commandGenerator.VATGroups, transactionPrintData,
                        _mandatoryProperty.TemplateСollection[supportedDocuments], (int)commandGenerator.NonFiscalLineLenght);
                    break;
                default:
                    // Other document kinds pass printData through unchanged. They use the
                    // generator's non-fiscal line width instead of the fixed 40 used by receipts
                    // and reports.
                    _TemplateHelper = new PrintTemplateHelper(commandGenerator.VATGroups, 
                        printData, _mandatoryProperty.TemplateСollection[supportedDocuments], (int)commandGenerator.NonFiscalLineLenght);
                    break;
            }            
            PrintFromOS();
        }
        /// <summary>
        /// Sends the current _TemplateHelper to the printer for the detected platform. On any
        /// platform other than the three handled here, it returns without printing and without
        /// raising an error.
        /// </summary>
        private void PrintFromOS()
        {
            var runningPlatform = SystemPrinterOperating.GetOperatingSystem();
            if (runningPlatform == RunPlatform.Windows)
            {
                WindowsPrint();
            }
            else if (runningPlatform == RunPlatform.Linux)
            {
                // Linux and macOS each get a monospaced font so that padded template columns line
                // up in the PDF.
                PrintFont = "FreeMono";
                LinuxPrint();
            }
            else if (runningPlatform == RunPlatform.OSX)
            {
                PrintFont = "Menlo";
                PrintMacOs();
            }
        }

        public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            if (supportedDocuments == SupportedDocumentsEnum.Default)
                supportedDocuments = SupportedDocumentsEnum.FiscalReceipt;
            var type = printData.GetType();
            // This cast needs T to be ItemPrintData. The stored _printData is also what is
            // recorded in pay memory after printing.
            _printData = (PrintData<ItemPrintData>)Convert.ChangeType(printData, type);
            // The numeric value of the paper type is taken as the number of characters per line.
            NonFiscalLineLenght = (int)printData.UserPaperType;
            if (NonFiscalLineLenght == 0) //Ако в настройките не е въведена ширина на печат използвай 48 символа за да бъдат в репорта 
            {
                NonFiscalLineLenght = 48;
            }
            // The template width here is fixed at 40 and does not depend on the
            // NonFiscalLineLenght set just above.
            _TemplateHelper = new PrintTemplateHelper(commandGenerator.VATGroups, _printData,
                _mandatoryProperty.TemplateСollection[supportedDocuments], 40);
            PrintFromOS();                                 
            // Sales are recorded only after PrintFromOS returns. A print that throws therefore
            // adds nothing to the memory that daily reports read.
            PayMemoryHelper.AddItemsSale(_printData);
            return new FiscalResult();
        }

        public override FiscalResult PrintNonFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocumentsEnum = SupportedDocumentsEnum.Default)
        {
            if (supportedDocumentsEnum == SupportedDocumentsEnum.Default)
                supportedDocumentsEnum = SupportedDocumentsEnum.NonFiscalPayReceipt;
            var type = printData.GetType();
            _printData = (PrintData<ItemPrintData>)Convert.ChangeType(printData, type);
            NonFiscalLineLenght = (int)printData.UserPaperType;
            if (NonFiscalLineLenght == 0) //Ако в настройките не е въведена ширина на печат използвай 48 символа за да бъдат в репорта 
            {
                NonFiscalLineLenght = 48;
            }
            _TemplateHelper = new PrintTemplateHelper(commandGenerator.VATGroups, _printData,
                _mandatoryProperty.TemplateСollection[supportedDocumentsEnum], 40);
            PrintFromOS();
            return new FiscalResult();

        }

        /// <summary>
        /// The PrintPage handler passes the event args and the document by ref to the template
        /// helper, which does all the drawing for each page.
        /// </summary>
        private void WindowsPrint()
        {
            var pd = new PrintDocument();
            pd.PrinterSettings.PrinterName = PrinterName;
            pd.PrintPage += (sender1, e1) =>
             {
                 _TemplateHelper.GeneratePrintDocument(ref e1, ref pd);
             };
            try
            {
                pd.Print();
            }
            catch (Exception ex)
            {
                // Any failure from Print is rethrown as a new exception, with the original kept as
                // the inner exception.
                throw new Exception("Exception Occured While Printing", ex);
            }
        }

        /// <summary>
        /// Renders the temp PDF first and then hands it to lpr. A false result from either step
        /// becomes an exception, so lpr never runs when the PDF could not be written.
        /// </summary>
        private void PrintMacOs()
        {
            if (!PrintImageList())
                throw new Exception("Exception Occured While Creating PDF");
            if (!PrintTempFile())
                throw new Exception("Exception Occured While Printing");
        }

        /// <summary>
        /// Follows the same sequence as PrintMacOs. Only the font chosen in PrintFromOS differs.
        /// </summary>
        private void LinuxPrint()
        {
            if (!PrintImageList())
                throw new Exception("Exception Occured While Creating PDF");
            if (!PrintTempFile())
                throw new Exception("Exception Occured While Printing");
        }

        private bool PrintTempFile()
        {
            try
            {
                // Now print the PDF document
                using (Process p = new Process())
                {
                    // Quotes and backslashes are stripped so the name stays inside the quoted -P
                    // argument. A null name becomes an empty string.
                    var printerName = (PrinterName ?? string.Empty).Replace("\"", string.Empty).Replace("\\", string.Empty);
                    // Provide the printing application (this is https://linux.die.net/man/1/lpr)
                    p.StartInfo.FileName = "lpr";
                    // -C passes "receipt" as the job name and -P names the destination printer.
                    // The file is the PDF that PrintImageList has just written.
                    p.StartInfo.Arguments = $"-C receipt -P \"{printerName}\" \"{GetTempFolderPath()}\"";
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardInput = false;
                    // The method blocks until lpr exits. The exit code is not read, so false is
                    // returned only when an exception occurs, for example when lpr cannot be
                    // started.
                    p.Start();

                    // Wait for Exit. This should print the document as well
                    p.WaitForExit();
                    p.Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception is reduced to false, and the caller turns that into a generic
                // printing exception.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the PDF path from TMPDIR, falling back to /tmp when TMPDIR is unset or empty. For
        /// example, TMPDIR=/var/tmp gives /var/tmp/TestTemp.pdf. Because the file name is fixed,
        /// each print overwrites the previous file.
        /// </summary>
        private static string GetTempFolderPath()
        {
            string tempPath = Environment.GetEnvironmentVariable("TMPDIR");
            if(string.IsNullOrEmpty(tempPath))
            {
                tempPath = "/tmp";
            }
            return tempPath + "/TestTemp.pdf";
        }

        /// <summary>
        /// Renders the helper's buffered lines into a single-page PDF at the temp path. Returns
        /// false on any exception and true once the file is saved.
        /// </summary>
        public bool PrintImageList()
        {
            try
            {
                PdfDocument pdf = new PdfDocument();

                // Create empty page in pdf document
                PdfPage pdfPage = pdf.AddPage();

                // Instantiate Graphics from PdfPage
                var xgraphics = XGraphics.FromPdfPage(pdfPage);

                // Unicode encoding lets characters outside the single-byte range, such as
                // Cyrillic, be drawn.
                XPdfFontOptions options = new XPdfFontOptions(PdfFontEncoding.Unicode);
                // Now Create font
                XFont font = new XFont(PrintFont, 12, XFontStyle.Regular, options);

                XTextFormatter tf = new XTextFormatter(xgraphics);
                // Lines start 20 points from the top and 15 from the left, and each line is 11
                // points below the one before. For example, the third line is drawn at 20 + 2 × 11
                // = 42. All lines go onto the same single page.
                var pageStartHeigth = 20;
                foreach (var bufferLine in _TemplateHelper.BufferPrintableText)
                {
                    // Now create a rectangle to draw
                    var rect = new XRect(15, pageStartHeigth, pdfPage.Width, pdfPage.Height);

                    // And create Text for it 
                    tf.DrawString(bufferLine.Text + "\r\n", font, XBrushes.Black, rect, new TextFormatAlignment { Horizontal = XParagraphAlignment.Left, Vertical = PdfSharpCore.Drawing.Layout.enums.XVerticalAlignment.Top });
                    pageStartHeigth += 11;
                }

                // Now save the pdf document...
                pdf.Save(GetTempFolderPath());
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }
    }
}
