/*
 * Drives the printer through status-checked command exchanges. Each operation first reads the
 * status bytes through QueryPrinter and checks whether the command may run. It then prompts
 * through userInterventionRequired until no interaction is needed, and only then sends the command
 * built by commandGenerator. LastCommandResult and LastStatus are shared state overwritten by
 * every exchange, and later error checks read whatever reply was stored last. GetPrinterStatus is
 * the common gate for closing, device-info reads, line writing and the journal readout, while
 * OpenNonFiscalDocument performs the same steps inline and throws where the gate would return
 * false. The public getters call Connect before anything else.
 */
using Common.Enums;
using Common.Exceptions;
using Common.Helpers;
using Common.Interfaces;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;
using PrinterService.Models.Templates;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace PrinterService.BasePrinterServices
{
    /// <summary>
    /// Cash register command generator
    /// </summary>
    internal abstract partial class BasePrinterService : PlatformSpecificPrinterService
    {
        /// <summary>
        /// Opens a non-fiscal document after the same cancel, status and interaction checks used
        /// for fiscal opens, but sends the open only once and has no daily-report recovery; every
        /// refusal throws.
        /// </summary>
        protected virtual void OpenNonFiscalDocument(string clerkNumber, string password)
        {
            /***********************************
            *                      Status checkpoint                     *
            ************************************/
            QueryPrinterResult TempCommandResult;
            
            // A document left open on the device is cleared first; CancelDocuments runs cancel,
            // zero payment and both closes, each gated by its own status check.
            LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
            LastStatus = TempCommandResult.Status;

            // Check if there is an opened fiscal document.
            if (LastStatus.HasOpennedDocument)
            {
                // Cancel the opened documents
                CancelDocuments();
            } // End - if (LastStatus.HasOpennedDocument)

            // Check the status before open nonfiscal document
            LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
            // Status is read again because the cancel steps change the device state; the checks
            // below must not act on the reply taken before them.
            LastStatus = TempCommandResult.Status;

            // Status Checkpoint
            if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenNonFiscalDocument, out lastStopMessages))
            {
                // Warnings or errors.
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
            }

            // Open non fiscal receipt needs user interaction.
            if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenNonFiscalDocument, out lastInteractionMessages))
            {
                // Each pass asks the user and then re-reads status; it repeats while the user
                // confirms and the status still asks for interaction, and a decline throws
                // UserInterventionRequiredException.
                do
                {
                    if (!userInterventionRequired(LocalizationService.GetValue("strWarning"), LastInteractionMessages))
                    {
                        // Another reason to close the process.
                        throw new UserInterventionRequiredException(LastCommandResult, LocalizationService.GetValue("strUserInterventionRequired"));
                    }

                    LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
                    LastStatus = TempCommandResult.Status;
                } while (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenNonFiscalDocument, out lastInteractionMessages));
            } // END if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenNonFiscalDocument, out lastInteractionMessages))

            /***********************************
            *                      Command execution                     *
            ************************************/
            LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.OpenNonFiscalDocument(clerkNumber, password)[0]);
            // From here LastStatus describes the open command's own reply, so the error and
            // warning checks below judge the command, not the earlier status query.
            LastStatus = TempCommandResult.Status;

            // Command is already executed.
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                // The printer's own message is passed through unchanged, while the earlier
                // refusals use the localized strCommandCanNotBeExecuted text.
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }

            // There are warnings
            if (LastStatus.HasWarnings(PrinterCommandsEnum.OpenNonFiscalDocument, out lastWarningMessages))
            {
                // Warnings do not stop the open; they are shown and the method returns normally.
                warningVisualizer(LocalizationService.GetValue("strWarning"), LastWarningMessages);
            } // END if (LastStatus.HasWarnings(PrinterCommandsEnum.OpenFiscalDocument, out lastWarningMessages))
        }

        

        /// <summary>
        /// Cancels all documents.
        /// </summary>
        protected virtual void CancelDocuments()
        {
            // Order matters: any open sale is cancelled, a zero payment is sent, the fiscal close
            // runs with emergency set so its error is not raised, and the non-fiscal close comes
            // last. A step whose command the status forbids is skipped by GetPrinterStatus, but
            // GetPrinterStatus and FiscalPayment can still throw on an error message.
            CancelFiscalDocument();
            FiscalPayment();
            CloseFiscalDocument(true);
            CloseNonFiscalDocument();
        }

        /// <summary>
        /// Closes a non fiscal document.
        /// </summary>
        protected virtual void CloseNonFiscalDocument()
        {
            // When the status forbids closing, nothing is sent and no error is raised; the close
            // reply is stored in LastCommandResult but not examined.
            if (GetPrinterStatus(PrinterCommandsEnum.CloseNonFiscalDocument))
            {
                LastCommandResult = QueryPrinter(commandGenerator.CloseNonFiscalDocument()[0]);
            }
        }

        /// <summary>
        /// Get printer status.
        /// </summary>
        /// <returns></returns>
        protected virtual bool GetPrinterStatus(PrinterCommandsEnum command)
        {
            // Shared gate for most commands. It returns false, without throwing, only when
            // CanExecuteCommand refuses the first status reply, leaving the reasons in
            // lastStopMessages for the caller. Otherwise it runs the interaction loop, throws on
            // an error message, shows warnings and returns true, after which the caller sends the
            // real command.
            QueryPrinterResult TempCommandResult;
            LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
            LastStatus = TempCommandResult.Status;

            // CanExecuteCommand is evaluated on this first reply only; a status re-read inside the
            // interaction loop is tested for interaction, error and warnings.
            if (!LastStatus.CanExecuteCommand(command, out lastStopMessages))
            {
                return false;
            }

            // Open non fiscal receipt needs user interaction.
            if (LastStatus.NeedUserInteraction(command, out lastInteractionMessages))
            {
                do
                {
                    if (!userInterventionRequired(LocalizationService.GetValue("strWarning"), LastInteractionMessages))
                    {
                        // Another reason to close the process.
                        throw new UserInterventionRequiredException(LastCommandResult, LocalizationService.GetValue("strUserInterventionRequired"));
                    }

                    LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
                    LastStatus = TempCommandResult.Status;
                } while (LastStatus.NeedUserInteraction(command, out lastInteractionMessages));
            } // END if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenNonFiscalDocument, out lastInteractionMessages))

            // Command is already executed.
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                // Here the error text is used as a key for LocalizationService, whereas the other
                // checks in this class pass ErrorMessage through unchanged.
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue(LastStatus.ErrorMessage));
            }

            // There are warnings
            if (LastStatus.HasWarnings(command, out lastWarningMessages))
            {
                warningVisualizer(LocalizationService.GetValue("strWarning"), LastWarningMessages);
            } // END if (LastStatus.HasWarnings(PrinterCommandsEnum.OpenNonFiscalDocument, out lastWarningMessages))
            return true;
        }

        #region Report
        /// <summary>
        /// Gets the device serial number.
        /// </summary>
        /// <returns>Printer serial number.</returns>
        public override string GetPrinterSerialNumber()
        {
            // Connect runs on every call, so each getter opens the communicator itself before its
            // status check.
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterSerialNumber))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterSerialNumber()[0]);
                // The serial number is field 4 of the parsed reply.
                return LastCommandResult[4];
            }
            else
            {
                // On a refused status, LastCommandResult still holds the status reply from
                // GetPrinterStatus; its error message is raised, and an empty string is returned
                // when there is none.
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the device fiscal memory serial number.
        /// </summary>
        /// <returns>Printer fiscal memory serial number.</returns>
        public override string GetPrinterFiscalMemoryNumber()
        {
            Connect();
            // The gate uses the GetPrinterSerialNumber status rule; the fiscal memory number is
            // then read from field 5 of the reply.
            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterSerialNumber))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFiscalMemoryNumber()[0]);
                return LastCommandResult[5];
            }
            else
            {
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Gets the device firmware revision.
        /// </summary>
        /// <returns>String representing the firmware revision.</returns>
        public override string GetPrinterFirmwareRevision()
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterFirmwareRevision))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFirmwareRevision()[0]);
                // Only the first space-delimited token of field 0 is kept: a field of A B yields
                // A, and a field with no space is returned whole.
                return LastCommandResult[0].Split(' ')[0];
            }
            else
            {
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the printer firmware date.
        /// </summary>
        /// <returns>Printer firmware date.</returns>
        /// <exception cref="CommunicationException"/>
        /// <exception cref="CommandCanNotBeExcutedException"/>
        /// <exception cref="NotSupportedException">Returned date format is not supported. See text <paramref name="Strings.strWrongDatTimeFormat"/> </exception>
        public override DateTime GetPrinterFirmwareDate()
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.GetPrinterFirmwareDate))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetPrinterFirmwareDate()[0]);
                // Everything after the first space of field 1 is parsed. With no space, IndexOf
                // gives -1 and the +1 makes the start 0, so the whole field is parsed against
                // FirmwareDateTimeFormat.
                string strFirmwareDate = LastCommandResult[1].Substring(LastCommandResult[1].IndexOf(' ') + 1);

                // Check if valid message
                if (DateTime.TryParseExact(strFirmwareDate, FirmwareDateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime firmwareDate))
                {
                    return firmwareDate;
                }
            }
          
            // A refused status and an unparseable reply both end here with NotSupportedException;
            // no printer error message is checked on either path.
            throw new NotSupportedException(LocalizationService.GetValue("strWrongDatTimeFormat"));
        }
        #endregion

        /// <summary>
        /// Write nonfiscal data to printer
        /// </summary>
        /// <param name="text">Data for printing</param>
        /// <exception cref="CommandCanNotBeExcutedException">Printer not return succesfull message.</exception>
        protected virtual void WriteNonFiscalLine(string text = null)
        {
            // The text goes through StringHelper.LengthCompare with the non-fiscal line length and
            // left alignment before it is tested; null or whitespace then sends MovePaper instead
            // of a text line. The reply is neither stored in LastCommandResult nor checked, and a
            // refused status sends nothing without error.
            if (GetPrinterStatus(PrinterCommandsEnum.WriteNonFiscalLine))
            {
                // Print text or move paper
                text = StringHelper.LengthCompare(text, commandGenerator.NonFiscalLineLenght, StringHelper.SubAligment.Left);
                QueryPrinter(string.IsNullOrWhiteSpace(text)
                    ? commandGenerator.MovePaper()[0]
                    : commandGenerator.WriteNonFiscalLine(text)[0]);
            }
        }

        /// <summary>
        /// Write fiscal data (detail) to printer
        /// </summary>
        /// <param name="text">Data for printing</param>
        protected virtual void WriteFiscalLine(string text = null)
        {
            // Unlike the non-fiscal writer, the text is sent without length handling, and null or
            // whitespace feeds paper.
            if (GetPrinterStatus(PrinterCommandsEnum.WriteFiscalLine))
            {
                // Print text or move paper
                LastCommandResult = QueryPrinter(string.IsNullOrWhiteSpace(text)
                    ? commandGenerator.MovePaper()[0]
                    : commandGenerator.WriteFiscalLine(text)[0]);
            }
            // This check also runs when the status refused the line; LastCommandResult is then the
            // status reply from GetPrinterStatus.
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
        }

        /// <summary>
        /// Gets printer electronic journal between dates.
        /// </summary>
        /// <param name="startDate">Start Date</param>
        /// <param name="endDate">End Date</param>
        /// <returns>Printer electronic journal for required date range..</returns>
        public override string[] GetJournal(DateTime startDate, DateTime endDate)
        {
            // Returns an empty array when the status refuses the report or the first reply's field
            // 0 is F.
            Connect();

            List<string> result = new List<string>();

            if (GetPrinterStatus(PrinterCommandsEnum.GetJournalReport))
            {
                LastCommandResult = QueryPrinter(commandGenerator.GetJournalFirstRecord(startDate, endDate)[0]);

                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }

                // Field 0 equal to F ends the readout; any other value means a record is present,
                // and each record reply is processed before the next one is requested.
                if(LastCommandResult[0] != "F")
                {
                    do
                    {
                        string line;
                        int i = 1;
                        List<string> oneLineJournal = new List<string>();
                        // Fields are collected from index 1 up to the first null or empty field; a
                        // record whose field 1 is empty contributes an empty string.
                        while (!string.IsNullOrEmpty(line = LastCommandResult[i++]))
                        {
                            oneLineJournal.Add(line);
                        }
                        result.Add(RemoveTrailingSpaces(oneLineJournal));

                        // Next-record replies are not checked for an error message; only field 0
                        // decides whether the loop goes on.
                        LastCommandResult = QueryPrinter(commandGenerator.GetJournalNextRecord()[0]);
                    } while(LastCommandResult[0] != "F");
                }
            }

            return result.ToArray();
        }


        /// <summary>
        /// Joins a record's fields with commas. When the result is wider than NonFiscalLineLenght,
        /// the last run of three spaces is cut to one: for ab, three spaces, c, LastIndexOf gives
        /// 2, tmp is 3 and Remove(3, 2) leaves ab c. With no such run LastIndexOf is -1, tmp is 0
        /// and the text is unchanged; only one run is shortened per call.
        /// </summary>
        protected string RemoveTrailingSpaces(List<string> source)
        {
            string text = string.Join(",", source);
            if(text.Length > commandGenerator.NonFiscalLineLenght)
            {
                var tmp = text.LastIndexOf("   ") + 1;
                if(tmp > 0)
                {
                    text = text.Remove(tmp, 2);
                }
            }
            return text;
        }
    }
}
