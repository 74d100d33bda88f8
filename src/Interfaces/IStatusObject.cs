/*
 * Exposes printer state as raw numbers, with State as a ulong and Error as a long, plus text
 * messages and boolean flags. Each of the three check methods takes a command and returns a bool
 * along with an out array of messages, so a caller gets the reasons together with the answer.
 */
using System.Collections.Generic;
using PrinterService.Enums;

namespace PrinterService.Interfaces
{
    public interface IStatusObject
    {
        IEnumerable<string> Messages { get; }
        string ErrorMessage { get; }
        ulong State { get; }
        long Error { get; }
        bool HasOpennedDocument { get; }
        /// <summary>
        /// Собственный статус
        /// Указать, если необходимо напечатать отчет о закрытии операционного дня
        /// </summary>
        bool DailyReportNeeded { get; }
        bool HasSyntaxError { get; }

        bool CanExecuteCommand(PrinterCommandsEnum command, out string[] messages);
        bool HasWarnings(PrinterCommandsEnum command, out string[] messages);
        bool NeedUserInteraction(PrinterCommandsEnum command, out string[] messages);
    }
}
