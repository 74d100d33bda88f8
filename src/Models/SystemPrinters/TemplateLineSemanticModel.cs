/*
 * Pairs the text of one template line with the kind of line it is.
 */
using PrinterService.Enums;

namespace PrinterService.Models.SystemPrinters
{
    public class TemplateLineSemanticModel
    {
        public SemanticLineEnum SemanticLine { get; set; }
        public string Line { get; set; }
    }
}
