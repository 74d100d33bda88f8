/*
 * A template line kind together with its macro rows, each row an array of MacrosModel.
 */
using PrinterService.Enums;
using System.Collections.Generic;

namespace PrinterService.Models.SystemPrinters
{
    public class TemplateSemantic
    {
        public SemanticLineEnum SemanticLine { get; set; }
        public List<MacrosModel[]> MacrosRow { get; set; }
    }
}
