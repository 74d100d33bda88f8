/*
 * Builds fiscal receipts, refunds, non-fiscal receipts, reports and device reports by sequencing
 * commands from commandGenerator through QueryPrinter, which derived classes implement. The print
 * methods build a PrintTemplateHelper from the selected template, connect, sync the clock, open a
 * document, write template lines grouped by semantic section and order, and close. Document opens
 * cancel a document already open, wait for user interaction, and print a Z report and resend when
 * the device demands it. FiscalResult objects carry device, fiscal memory and receipt numbers read
 * from the printer around the command, and LastCommandResult and LastStatus hold the latest reply
 * for the error checks after each step.
 */
using static Common.Helpers.StringHelper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Common.Enums;
using Common.Exceptions;
using Common.Helpers;
using Common.Interfaces;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;
using PrinterService.Models.Templates;
using PrinterService.Helpers;
using PrinterService.Helpers.SystemPrinters;
using System.Globalization;
using System.Text;

namespace PrinterService.BasePrinterServices
{
    /// <summary>
    /// Cash register command generator
    /// </summary>
    internal abstract partial class BasePrinterService : PlatformSpecificPrinterService
    {
        /// <summary>
        /// Rebuilt by PrintFiscalReceipt, PrintNonFiscalReceipt, PrintReport, PrintDocument and
        /// PrintRefund before any lines are written; the detail writers read it, so they rely on
        /// one of these having set it for the current document.
        /// </summary>
        public PrintTemplateHelper _printTemplate;
        PrintData<ItemPrintData> _printData; 

        #region Private fields

        /// <summary>
        ///Query to the printer   
        /// </summary>
        /// <param name="command">Printer Command.</param>
        /// <param name="extendedTimeOut">The maximum time in seconds for executing the command.By default, the command execution time is determined by the <see cref="TimeOutSeconds"/> property</param>
        /// <returns>Printer response.</returns>
        protected abstract QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOut = 0);

        #endregion

        /// <summary>
        /// Gets whether the service supports country Bulgaria or Romania.
        /// </summary>
        public SupportedCountriesEnum SupportedCountriesEnum { get; private set; }

        /// <summary>
        /// Tax setting for the device - ЗНОМ password
        /// </summary>
        public string _FiscalDevicePassword = "Telbebex";

        /// <summary>
        /// Assigned and returned only by PrintNonFiscalReceipt; the fiscal print methods build
        /// their own local FiscalResult.
        /// </summary>
        private FiscalResult _fiscalResult = new FiscalResult();

        private List<byte> dataRead = new List<byte>();
        private List<byte> dataReadStream = new List<byte>();

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePrinterService"/> class.
        /// </summary>
        /// <param name="commandGenerator">Command generator</param>
        /// <param name="communicator">Receives and transmits commands to the printer.</param>
        /// <param name="userInterventionRequired">Called when the user is required to interfere.</param>
        /// <param name="warningVisualizer">Called when a warning arrives.</param>
        /// <param name="mandatoryProperty">Mandatory property for printer</param>
        protected BasePrinterService(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
            // Supported countries to the service.
            SupportedCountriesEnum = mandatoryProperty.selectedSettings.SupportedCountriesEnum;
        }

        #region IPrinterService protected members

        /// <summary>
        /// Gets an throw exception if different communication problem occure.
        /// </summary>
        public override bool ThrowCommunicationException => true;

        /// <summary>
        /// Gets the date and time format used in the status of the printing device.
        /// </summary>
        public override string FirmwareDateTimeFormat => "ddMMMyy HHmm";

        /// <summary>
        /// The maximum time in seconds for executing the command.
        /// </summary>
        protected virtual int TimeOutSeconds => 0;

        /// <summary>
        /// The last command executed in service.
        /// </summary>
        public string LastMethod { get; private set; }

        #endregion

        #region ICashRegisterService public members
        /// <summary>
        /// Synchronizes device and computer time.
        /// </summary>
        /// <param name="date">Computer time.If null will be used the current computer time.</param>
        /// <returns><see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
        public override bool SetDateTime(DateTime? date = null)
        {
            // Sends a set-time command only when the device clock differs from the target by 120
            // seconds or more in either direction. Example: device 10:00:00 and target 10:01:30
            // differ by 90 seconds, so true is returned and nothing is sent; a gap of three
            // minutes goes on to the format loop.
            Connect();
            // A null date means the local clock at the moment of the call.
            DateTime now = date ?? DateTime.Now, deviceDate;
            TimeSpan difference;

            // GetDateTime connects, runs its own status check and may throw, so a device that
            // refuses the clock read stops the sync before any set command is sent.
            deviceDate = GetDateTime();
            difference = deviceDate - now;

            // Duration makes the check symmetric, so a device running ahead or behind is treated
            // alike.
            if (difference.Duration() < TimeSpan.FromSeconds(120))
            {
                return true;
            }

            // The formats in DateTimeFormats are tried in order, and the first reply without a
            // syntax error counts as success; the remaining formats are not sent.
            foreach (string dateTimeFormat in DateTimeFormats)
            {
                // The reply stays local and does not replace LastCommandResult.
                QueryPrinterResult printerResult = QueryPrinter(commandGenerator.SetDateTime(now, dateTimeFormat)[0]);
                if (!printerResult.Status.HasSyntaxError)
                {
                    return true;
                }
            }

            // Because the attempts above are not stored, the error checked here comes from the
            // reply GetDateTime left in LastCommandResult.
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }

            return false;
        }

        /// <summary>
        /// Get Number of last issued fiscal memory or customer invoice
        /// <para/>Fiscal Memory receipt numbers - a sequential number for receipt and payment operations
        /// <para/>
        /// Consecutive numbering of executed sales, refunds and fiscal transactions.
        /// <para/>
        /// The sales receipt, refunds and fiscal transactions are recorded to the inner fiscal memory.
        /// The receipts are marked with consecutive numbers in increasing order.
        /// </summary>
        /// <returns>Number of last issued fiscal memory/customer invoice.</returns>

        protected override ulong GetLastPrintedDocumentNumber()
        {
            // The whole response payload is decoded with the generator's Encoding and parsed as an
            // unsigned integer; a payload of 0000123 yields 123, which callers turn into 124 by
            // adding 1. A refused status or an unparseable payload falls through to the error
            // check and then to 0.
            if (GetPrinterStatus(PrinterCommandsEnum.GetNumberOfLastPrintedDocument))
            {
                QueryPrinterResult result = QueryPrinter(commandGenerator.GetNumberOfLastPrintedDocument()[0]);
                if (ulong.TryParse(commandGenerator.Encoding.GetString(result.ResponseData, 0, result.ResponseData.Length), out ulong number))
                {
                    return number;
                }
            }

            // The number query's reply was kept local, so this checks the reply left by
            // GetPrinterStatus.
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }

            return 0;
        }

        /// <summary>
        /// Prints fiscal receipt duplicate.
        /// </summary>
        /// <returns>Result that contains identification data for the fiscal printer, document and fiscal transaction.</returns>
        public override FiscalResult PrintDuplicate()
        {
            // The identification values are read before the duplicate is sent; each getter
            // connects again and replaces LastCommandResult. ReceiptNumber is the last printed
            // number plus one, and a refused status returns null without an exception.
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.PrintFiscalDuplicate))
            {
                FiscalResult fiscalResult = new FiscalResult
                {
                    DeviceNumber = GetPrinterSerialNumber(),
                    FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                    ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                    DocumentDateTime = DateTime.Now,
                };

                // After sending, CanExecuteCommand is applied to the duplicate command's own
                // reply, and a refusal is raised with the localized text before the printer's
                // error message is looked at.
                LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.PrintFiscalDuplicate()[0])).Status;
                if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.PrintFiscalDuplicate, out lastStopMessages))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                }

                // Command is already executed or Warnings are ignored.
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }

                return fiscalResult;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region Fiscal Receipt and Refund
        /// <summary>
        /// Cancels a fiscal receipt.
        /// </summary>
        protected virtual void CancelFiscalDocument()
        {
            // A refused status skips the cancel silently, and the cancel reply is stored but not
            // checked, so CancelDocuments can go on to its next step.
            if (GetPrinterStatus(PrinterCommandsEnum.CancelFiscalDocument))
            {
                LastCommandResult= QueryPrinter(commandGenerator.CancelFiscalDocument()[0]);
            }
        }

        /// <summary>
        /// Close a fiscal receipt.
        /// </summary>
        protected virtual void CloseFiscalDocument(bool emergency = false)
        {
            // With emergency set, as CancelDocuments does, an error message in the reply is
            // ignored; otherwise it is raised. On a refused status the checked reply is the status
            // reply from GetPrinterStatus.
            if (GetPrinterStatus(PrinterCommandsEnum.CloseFiscalDocument))
            {
                LastCommandResult = QueryPrinter(commandGenerator.CloseFiscalDocument()[0]);
            }

            if (!emergency && !string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
        }

        /// <summary>
        /// Open a sales or refund receipt.
        /// </summary>
        /// <param name="clerkNumber">Number of the operator knowing and using the device.</param>
        /// <param name="password">Password to verify for access.</param>
        /// <param name="unicOperationNumber">A unique operation number at client level. Used in front end only</param>
        /// <param name="isInvoice">Fiscal receipt or Invoice</param>
        /// <exception cref="UserInterventionRequiredException">Device status is needed user interaction</exception>
        /// <exception cref="CommandCanNotBeExcutedException"></exception>
        protected virtual void OpenFiscalDocument(string clerkNumber, string password, string unicOperationNumber, bool isInvoice = false/*Fiscal Receipt or Invoice*/)
        {
                /***********************************
                *                      Status checkpoint                     *
                ************************************/
                QueryPrinterResult TempCommandResult;
                // Status checkpoint: an already open document is cancelled, status is re-read,
                // CanExecuteCommand must accept it and interaction is awaited, as for the
                // non-fiscal open.
                LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
                LastStatus = TempCommandResult.Status;

                // Check if there is an opened fiscal document.
                if (LastStatus.HasOpennedDocument)
                {
                    // Cancel the opened documents
                    CancelDocuments();
                } // End - if (LastStatus.HasOpennedDocument)

                // Check the status before open fiscal document
                LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
                LastStatus = TempCommandResult.Status;

                // Status Checkpoint
                if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
                {
                    // Warnings or errors.
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                }

                // Open fiscal receipt needs user interaction.
                if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages))
                {
                    do
                    {
                        // A declined prompt ends the open with UserInterventionRequiredException;
                        // a confirmed one re-reads status and asks again while interaction is
                        // still needed.
                        if (!userInterventionRequired(LocalizationService.GetValue("strWarning"), LastInteractionMessages))
                        {
                            // Another reason to close the process.
                            throw new UserInterventionRequiredException(LastCommandResult, LocalizationService.GetValue("strUserInterventionRequired"));
                        }

                        LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
                        LastStatus = TempCommandResult.Status;
                    } while (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages));
                } // END if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages))

                /***********************************
                *                      Command execution                     *
                ************************************/
                LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.OpenFiscalDocument(clerkNumber, password, unicOperationNumber)[0]);
                // The open reply becomes LastStatus; the recovery block below runs only when that
                // reply needs interaction or refuses the command.
                LastStatus = TempCommandResult.Status;

                if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages) || !LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
                {
                    // Interaction on the open reply is answered with a prompt, and a decline
                    // throws with the strCommandCanNotBeExecuted text.
                    if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages))
                    {
                        if (!userInterventionRequired(LocalizationService.GetValue("strWarning"), LastInteractionMessages))
                        {
                            // Another reason to close the process.
                            throw new UserInterventionRequiredException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                        }
                        // A Z report is printed after the operator agrees, then the open is
                        // resent; the checks below see the resend's reply.
                        PrintDailyReport(true);
                        LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.OpenFiscalDocument(clerkNumber, password, unicOperationNumber)[0])).Status;
                    }

                    // Whichever reply is current now, the original or the resend, must allow the
                    // command, or the open fails with the localized refusal.
                    if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
                    {
                        throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                    }

                    // A reply that still flags a required daily report gets a second Z report and
                    // a second resend; that last reply is checked only through its error message
                    // below.
                    if (LastStatus.DailyReportNeeded)
                    {
                        PrintDailyReport(true);
                        LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.OpenFiscalDocument(clerkNumber, password, unicOperationNumber)[0])).Status;
                    }
                }

                // Command is already executed.
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    // LastCommandResult can be the first open reply or one of the resends here,
                    // depending on the recovery path taken.
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }

                // There are warnings
                if (LastStatus.HasWarnings(PrinterCommandsEnum.OpenFiscalDocument, out lastWarningMessages))
                {
                    warningVisualizer(LocalizationService.GetValue("strWarning"), LastWarningMessages);
                } // END if (LastStatus.HasWarnings(PrinterCommandsEnum.OpenFiscalDocument, out lastWarningMessages))
        }

        /// <summary>
        /// Open sales receipt without UnicOperationNumber
        /// </summary>
        protected virtual void OpenFiscalDocument(string clerkNumber, string password, bool isInvoice = false/*Fiscal Receipt or Invoice*/)
        {
            /***********************************
                 *                      Status checkpoint                     *
                 ************************************/
            QueryPrinterResult TempCommandResult;

            // Same sequence as the overload that takes an operation number; only the open command
            // built by the generator differs. PrintFiscalReceipt uses this overload for Romania.
            LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
            LastStatus = TempCommandResult.Status;

            // Check if there is an opened fiscal document.
            if (LastStatus.HasOpennedDocument)
            {
                // Cancel the opened documents
                CancelDocuments();
            } // End - if (LastStatus.HasOpennedDocument)

            //Check the status before open fiscal document
            LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
            LastStatus = TempCommandResult.Status;

            // Status Checkpoint
            if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
            {
                // Warnings or errors.
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
            }

            // Open fiscal receipt needs user interaction.
            if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages))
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
                } while (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages));
            } // END if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages))

            /***********************************
             *                      Command execution                     *
             ************************************/
            LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.OpenFiscalDocument(clerkNumber, password)[0]);
            LastStatus = TempCommandResult.Status;

            // Recovery mirrors the other overload: prompt, Z report and resend on interaction, a
            // refusal check, then a further Z report and resend when a daily report is still
            // needed.
            if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages) || !LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
            {
                if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenFiscalDocument, out lastInteractionMessages))
                {
                    if (!userInterventionRequired(LocalizationService.GetValue("strWarning"), LastInteractionMessages))
                    {
                        // Another reason to close the process.
                        throw new UserInterventionRequiredException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                    }
                    // PrintDailyReport runs its own Connect, status check and identification
                    // reads, replacing LastCommandResult, before the open is resent.
                    PrintDailyReport(true);
                    LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.OpenFiscalDocument(clerkNumber, password)[0])).Status;
                }

                if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                }

                if (LastStatus.DailyReportNeeded)
                {
                    PrintDailyReport(true);
                    LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.OpenFiscalDocument(clerkNumber, password)[0])).Status;
                }
            }

            // Command is already executed.
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }

            // There are warnings
            if (LastStatus.HasWarnings(PrinterCommandsEnum.OpenFiscalDocument, out lastWarningMessages))
            {
                warningVisualizer(LocalizationService.GetValue("strWarning"), LastWarningMessages);
            } // END if (LastStatus.HasWarnings(PrinterCommandsEnum.OpenFiscalDocument, out lastWarningMessages))
        } // End - OpenFiscalDocument

        /// <summary>
        /// Open refund receipt
        /// </summary>
        /// <param name="clerkNumber"></param>
        /// <param name="password"></param>
        /// <param name="unicOperationNumber"></param>
        /// <param name="receiptNumber"></param>
        /// <param name="receiptDate"></param>
        /// <param name="fiscalMemoryNumber"></param>
        /// <exception cref="UserInterventionRequiredException">Device status is needed user interaction</exception>
        /// <exception cref="CommandCanNotBeExcutedException"></exception>
        protected virtual void OpenRefundFiscalDocument(string clerkNumber, string password, string unicOperationNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason)
        {
            /***********************************
                *                      Status checkpoint                     *
                ************************************/
            QueryPrinterResult TempCommandResult;

            // Same checkpoint as the fiscal open, using the OpenRefundFiscalDocument rules; the
            // original receipt's number, date, fiscal memory number and refund reason go only into
            // the open command.
            LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
            LastStatus = TempCommandResult.Status;

            // Check if there is an opened fiscal document.
            if (LastStatus.HasOpennedDocument)
            {
                // Cancel the opened documents
                CancelDocuments();
            }

            // Check the status before open refund document
            LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.GetStatusBytes()[0]);
            LastStatus = TempCommandResult.Status;

            // Status Checkpoint
            if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, out lastStopMessages))
            {
                // Warnings or errors.                
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
            }

            // Refund receipt needs user interaction.
            if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenRefundFiscalDocument, out lastInteractionMessages))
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
                } while (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenRefundFiscalDocument, out lastInteractionMessages));
            }

            /***********************************
             *                      Command execution                     *
             ************************************/
            LastCommandResult = TempCommandResult = QueryPrinter(commandGenerator.OpenRefundFiscalDocument(clerkNumber, password, unicOperationNumber, receiptNumber, receiptDate, fiscalMemoryNumber, reason)[0]);
            LastStatus = TempCommandResult.Status;

            if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenRefundFiscalDocument, out lastInteractionMessages) || !LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenFiscalDocument, out lastStopMessages))
            {
                if (LastStatus.NeedUserInteraction(PrinterCommandsEnum.OpenRefundFiscalDocument, out lastInteractionMessages))
                {
                    if (!userInterventionRequired(LocalizationService.GetValue("strWarning"), LastInteractionMessages))
                    {
                        // Another reason to close the process.
                        throw new UserInterventionRequiredException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                    }
                    // Z report first, then resend the refund open.
                    PrintDailyReport(true);
                    LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.OpenRefundFiscalDocument(clerkNumber, password, unicOperationNumber, receiptNumber, receiptDate, fiscalMemoryNumber, reason)[0])).Status;
                }

                if (!LastStatus.CanExecuteCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, out lastStopMessages))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                }

                if (LastStatus.DailyReportNeeded)
                {
                    PrintDailyReport(true);
                    // Each resend after a Z report carries the same original-receipt data and
                    // refund reason.
                    LastStatus = (LastCommandResult = QueryPrinter(commandGenerator.OpenRefundFiscalDocument(clerkNumber, password, unicOperationNumber, receiptNumber, receiptDate, fiscalMemoryNumber, reason)[0])).Status;
                }
            }

            // Command is already executed.
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }

            // There are warnings
            if (LastStatus.HasWarnings(PrinterCommandsEnum.OpenRefundFiscalDocument, out lastWarningMessages))
            {
                // Invoke here is equivalent to calling the delegate directly, as the other open
                // methods do.
                warningVisualizer.Invoke(LocalizationService.GetValue("strWarning"), LastWarningMessages);
            }
        }

        /// <summary>
        /// // Makes payment in fiscal receipt.
        /// </summary>
        /// <param name="totals"></param>
        /// <returns></returns>
        protected virtual bool FiscalPayment(params TotalPrintHelper[] totals)
        {
            // Payments are sent only after the status allows FiscalPayment. Null or empty totals
            // become a single zero payment from TotalPrintHelper.GetZeroPayment, which is how
            // CancelDocuments, calling with no arguments, settles an open receipt. A refused
            // status throws on an error message or returns false.
            if (GetPrinterStatus(PrinterCommandsEnum.FiscalPayment))
            {
                // Send zero payment if there is no total amount.
                if (totals == null || totals.Length == 0) totals = new TotalPrintHelper[] { TotalPrintHelper.GetZeroPayment() };

                // Print all totals.
                foreach (TotalPrintHelper total in totals)
                {
                    // Each total is a separate command and each reply overwrites
                    // LastCommandResult; no payment reply is checked here, so true is returned
                    // once all have been sent, and only the last reply remains for later checks.
                    LastCommandResult = QueryPrinter(commandGenerator.FiscalPayment(total.PaymentType, total.PaidАmount)[0]);
                    string returnBytes = commandGenerator.Encoding.GetString(LastCommandResult.ResponseData, 0, LastCommandResult.ResponseData.Length);
                }

                return true;
            }
            else
            {
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }

                return false;
            }
        }

       
        /// <summary>
        /// Add subtotal line into fiscal document
        /// </summary>
        /// <returns></returns>
        protected virtual bool SubTotal(decimal? discount)
        {
            // A null discount is sent as 0. There is no status gate here; the subtotal goes
            // straight to the printer and an error message in its reply throws.
            if (discount == null) { discount = 0; }
            LastCommandResult = QueryPrinter(commandGenerator.PrintSubTotal((decimal)discount)[0]);
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
            // The only value returned is false; PrintFiscalReceipt discards it.
            return false;
        }
        #endregion

        #region Commands for print
        /// <summary>
        /// Print Items for selling or refunds in fiscal receipt.
        /// </summary>
        /// <param name="items"></param>
        protected virtual void  AddDeteailToFiscalReceipt<T>(List<T> items) where T : ItemPrintData
        {
            // Item i is paired with PrintableDetailText[i] by position; ElementAtOrDefault yields
            // null when the list is shorter, and that item's extra lines are skipped. For an item
            // that is neither commentless nor fake the order is prefix lines, item command,
            // postfix lines; a commentless real item sends only the item command.
            for (int i = 0; i < items.Count; i++)
            {
                if(!items[i].IsCommentlessItem)
                {

                    // Prefix lines for items that carry comments; commentless items get none at
                    // this point.
                    if(_printTemplate.PrintableDetailText.ElementAtOrDefault(i) != null)
                    {
                        foreach (var str in _printTemplate.PrintableDetailText[i].Where(w => w.Item3 == PrintOrderEnum.PreFix))
                        {
                            WriteFiscalLine(str.Item1);
                        }
                    }
                }

                // A fake item prints its prefix lines in place of a sale line and sends no item
                // command; when it is not commentless, they were printed above.
                if (items[i].IsFakeItem)
                {
                    if (_printTemplate.PrintableDetailText.ElementAtOrDefault(i) != null)
                    {
                        // The filter's IsCommentlessItem test means these lines are written only
                        // for commentless fake items, so no prefix line is printed twice.
                        foreach (var str in _printTemplate.PrintableDetailText[i].Where(w => items[i].IsCommentlessItem && w.Item3 == PrintOrderEnum.PreFix))
                        {
                            WriteFiscalLine(str.Item1);
                        }
                    }
                }
                else
                {
                    // The VAT group is looked up by the item's VAT index in VATGroups; a missing
                    // single price or discount percent is sent as 0 through GetValueOrDefault.
                    LastCommandResult = QueryPrinter(commandGenerator.AddItemToFiscalDocument(
                        items[i].ItemName,
                        commandGenerator.VATGroups[items[i].VAT.Index],
                        items[i].SinglePrice.GetValueOrDefault(),
                        items[i].Quantity,
                        items[i].DiscountPercent.GetValueOrDefault())[0]);
                    // LastStatus follows the item reply, so later status readers see the sale
                    // line's outcome.
                    LastStatus = LastCommandResult.Status;
                    if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                    {
                        throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                    }
                }

                if (!items[i].IsCommentlessItem)
                {

                    if (_printTemplate.PrintableDetailText.ElementAtOrDefault(i) != null)
                    {
                        // Postfix lines follow the item command, or follow the prefix lines for a
                        // fake item with comments.
                        foreach (var str in _printTemplate.PrintableDetailText[i].Where(w => w.Item3 == PrintOrderEnum.PostFix))
                        {
                            WriteFiscalLine(str.Item1);
                        }
                    }
                }

                // This final check looks at whichever reply is last: the postfix line, the item
                // command or, for a fake item that wrote nothing, the reply left by the previous
                // step.
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Print Item in nonFiscal receipt.
        /// </summary>
        /// <param name="items"></param>
        protected virtual void AddItemToNonFiscalReceipt<T>(T item, Template template) where T : ItemPrintData
        {
            // Formats comments and the item line through PrintHelper from the given template's
            // bodies rather than from _printTemplate, using the non-fiscal VAT groups and line
            // width; each resulting line goes through WriteNonFiscalLine.
            if (!item.IsCommentlessItem)
            {
                foreach (string comment in PrintHelper<T>.FormatComments(item, commandGenerator.NonFiscalLineLenght, template.Bodies.Where(t => t.Order == PrintOrderEnum.PreFix)))
                {
                    WriteNonFiscalLine(comment);
                }
            }

            // The item line is printed for every item, commentless or not.
            foreach (string itemLine in PrintHelper<T>.FormatItem(item, commandGenerator.VATGroupsNonFiscal[item.VAT.Index], commandGenerator.NonFiscalLineLenght))
            {
                WriteNonFiscalLine(itemLine);
            }

            if (!item.IsCommentlessItem)
            {
                foreach (string comment in PrintHelper<T>.FormatComments(item, commandGenerator.NonFiscalLineLenght, template.Bodies.Where(t => t.Order == PrintOrderEnum.PostFix)))
                {
                    WriteNonFiscalLine(comment);
                }
            }
        }


        /// <summary>
        /// Print Item in nonFiscal document.
        /// </summary>
        /// <param name="items"></param>
        protected virtual void AddTemplateItemToNonFiscalDocument<T>(T item) where T : class
        {
            // Lines come from the Detail section of _printTemplate.BufferPrintableText, not from
            // item, and each line is echoed to Debug output; PrintReport calls this overload with
            // its whole item list.
            foreach (var str in _printTemplate.BufferPrintableText
                .Where(x => x.Item2 == SemanticLineEnum.Detail))
            {
                WriteNonFiscalLine(str.Item1);
                Debug.WriteLine(str.Item1);
            }
        }

        /// <summary>
        /// Print Item in nonFiscal document.
        /// </summary>
        /// <param name="items"></param>
        protected virtual void AddTemplateItemToNonFiscalDocument<T>(T item, Template template) where T : class
        {
            // Prefix comments for the item are written before postfix comments, both formatted
            // from the template bodies of that order.
            foreach (string comment in PrintHelper<T>.FormatComments(item, commandGenerator.NonFiscalLineLenght, template.Bodies.Where(t => t.Order == PrintOrderEnum.PreFix)))
            {
                WriteNonFiscalLine(comment);
            }

            foreach (string comment in PrintHelper<T>.FormatComments(item, commandGenerator.NonFiscalLineLenght, template.Bodies.Where(t => t.Order == PrintOrderEnum.PostFix)))
            {
                WriteNonFiscalLine(comment);
            }
        }

        /// <summary>
        /// Print Client Information in fiscal receipt.
        /// </summary>
        protected virtual void PrintClientInformation(string number, ClientIdentificationTypeEnum numberType, string sellerName, string receiverName, string clientName, string taxNumber, string address)
        {
            // Same pattern as WriteFiscalLine: a refused status sends nothing, and the error check
            // then reads the status reply.
            if (GetPrinterStatus(PrinterCommandsEnum.PrintClientInformation))
            {
                LastCommandResult = QueryPrinter(commandGenerator.PrintClientInformation(number, numberType, sellerName, receiverName, clientName, taxNumber, address)[0]);
            }
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
        }
        #endregion

        #region Report

        /// <summary>
        /// Print system diagnostic info
        /// </summary>
        public override bool PrintDiagnostics()
        {
            // Returns true as soon as the command is sent; the reply is stored but not checked for
            // errors.
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.PrintDiagnostics))
            {
                LastCommandResult = QueryPrinter(commandGenerator.PrintDiagnostics()[0]);
                return true;
            }
            else
            {
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the date and time from the printing device.
        /// </summary>
        /// <returns>Return the date and time from the printing device.</returns>
        public override DateTime GetDateTime()
        {
            Connect();

            // Unlike the other getters, a refused status throws here rather than returning a
            // default value.
            if (!GetPrinterStatus(PrinterCommandsEnum.GetCurrentDateTime))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCannotSetDateTime"));
            }

            LastCommandResult = QueryPrinter(commandGenerator.GetDateTime()[0]);

            // Check if valid date time
            foreach (string dateTimeFormat in DateTimeFormats)
            {
                // Field 0 is tried against the formats in DateTimeFormats with invariant culture;
                // the first exact match is returned.
                if (DateTime.TryParseExact(LastCommandResult[0], dateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                {
                    return date;
                }
            }

            // No format matched: the printer's error message is raised when present, otherwise
            // NotSupportedException with strDateTimeFormatProblem.
            if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
            else
            {
                throw new NotSupportedException(LocalizationService.GetValue("strDateTimeFormatProblem"));
            }
        }

        /// <summary>
        /// Prints fiscal report at end of day or only daily sales report.
        /// </summary>
        /// <param name="isZReport">X report or Z report.</param>
        /// <returns>Result that contains identification data for the fiscal printer, document and fiscal transaction.</returns>
        /// <remarks>Z Report – Daily Closure, erases the Data Collecting in the Cash Register.
        /// <para/>
        /// X report – Report without closing the day.Does not erasee the Data Collecting in the Cash Register</remarks>
        public override FiscalResult PrintDailyReport(bool isZReport)
        {
            // Device and fiscal memory numbers and the expected receipt number, last printed plus
            // one, are captured before the report is sent, and each getter connects and runs its
            // own status check. OpenFiscalDocument and OpenRefundFiscalDocument call this with
            // true during recovery and ignore the result, which is null when the status refuses
            // the report.
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.DailyReport))
            {
                FiscalResult fiscalResult = new FiscalResult
                {
                    DeviceNumber = GetPrinterSerialNumber(),
                    FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                    ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                    DocumentDateTime = DateTime.Now,
                };

                // isZReport selects the report kind inside the generator; only the reply's error
                // message is checked.
                LastCommandResult = QueryPrinter(commandGenerator.DailyReport(isZReport)[0]);
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }

                return fiscalResult;
            }
            else
            {
                return null;
            }
        }

       
        /// <summary>
        /// Print document fiscal receipt .
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData"></param>
        /// <returns></returns>
        public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments)
        {
            // Default becomes FiscalReceipt. Because class generics are invariant, the as-cast
            // hands printData to the template helper only when it is a PrintData<ItemPrintData>;
            // for any other T the helper receives null.
            if(supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = SupportedDocumentsEnum.FiscalReceipt;
            _printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, printData as PrintData<ItemPrintData>, _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);
            // Connect, then a clock sync that must report success; SetDateTime can also throw by
            // itself.
            Connect();

            if (!SetDateTime())
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotSetDateTime"));
            }
            // Outside Romania a blank SerialDeviceNumber is filled from the device, and a value
            // still blank aborts before any document is opened; in Romania the given value is kept
            // as is.
            if (SupportedCountriesEnum != SupportedCountriesEnum.Romania)
            {
                if (string.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
                {
                    // GetPrinterSerialNumber connects and status-checks on its own and returns an
                    // empty string when the status refuses the request without an error.
                    printData.SerialDeviceNumber = GetPrinterSerialNumber();
                    if (string.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
                    {
                        throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotGetSerialDeviceNumber"));
                    }
                }
            }

            // Identification is captured before the open; ReceiptNumber, the last document number
            // plus one, once the open (and any Z report it forces) is done.
            FiscalResult fiscalResult = new FiscalResult
            {
                DeviceNumber = printData.SerialDeviceNumber,
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                TotalReceipt = printData.Total,
                DocumentDateTime = DateTime.Now,
            };

            // Romania opens without the unique operation number; every other country passes it.
            if(SupportedCountriesEnum == SupportedCountriesEnum.Romania)
            OpenFiscalDocument(printData.UserNumber, printData.UserPassword, false);
            else OpenFiscalDocument(printData.UserNumber, printData.UserPassword, printData.UnicOperationNumber, false);
            fiscalResult.ReceiptNumber = GetLastPrintedDocumentNumber() + 1;

            // Header PreFix lines, then Header PostFix lines, go out as fiscal lines, each through
            // its own status check.
            foreach (var str in _printTemplate.BufferPrintableText
                        .Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteFiscalLine(str.Item1);
            }

            // Items follow the header; when a line or item throws, no cleanup runs here, and the
            // next document open cancels a document it finds open.
            AddDeteailToFiscalReceipt(printData.Items);

            // Total PreFix lines come after the items and before the subtotal command.
            foreach (var str in _printTemplate.BufferPrintableText
                        .Where(x => x.Item2 == SemanticLineEnum.Total && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteFiscalLine(str.Item1);
            }

            // The subtotal carries DiscountValueCalculated, with null sent as 0.
            SubTotal(printData.DiscountValueCalculated);

            // An empty TotalAmounts list becomes one zero payment; the boolean result is not
            // checked here, unlike in PrintRefund.
            FiscalPayment(printData.TotalAmounts.ToArray());

            // Total PostFix lines are written after the payment commands.
            foreach (var str in _printTemplate.BufferPrintableText
                      .Where(x => x.Item2 == SemanticLineEnum.Total && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteFiscalLine(str.Item1);
            }


            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteFiscalLine(str.Item1);
            }


            // Closes without emergency, so an error message in the close reply throws and
            // fiscalResult is not returned.
            CloseFiscalDocument();

            return fiscalResult;
        }

        /// <summary>
        /// Print document nonFiscal receipt .
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData"></param>
        /// <returns></returns>
        public override FiscalResult PrintNonFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            // Default becomes NonFiscalReceipt, and the template uses the non-fiscal VAT groups.
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = SupportedDocumentsEnum.NonFiscalReceipt;
            _printTemplate = new PrintTemplateHelper(commandGenerator.VATGroupsNonFiscal, printData as PrintData<ItemPrintData>, _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);

            // The result is filled before Connect: DeviceNumber stays empty, TotalReceipt is 0,
            // and ReceiptNumber is the last printed number plus one at this moment.
            _fiscalResult = new FiscalResult
            {
                DeviceNumber = "",
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                TotalReceipt = 0,
                DocumentDateTime = DateTime.Now,
            };

            // _FiscalDevicePassword is replaced with the configured user password.
            _FiscalDevicePassword = _mandatoryProperty.selectedSettings.UserPassword;
            
            Connect();

            // The outcome of SetDateTime is ignored here, unlike PrintFiscalReceipt, which throws
            // on false.
            SetDateTime();
            
            // The non-fiscal document opens with the configured user number and password, not with
            // values from printData.
            OpenNonFiscalDocument(_mandatoryProperty.selectedSettings.UserNumber, _mandatoryProperty.selectedSettings.UserPassword);

            foreach (var str in _printTemplate.BufferPrintableText
                        .Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            // Detail lines come from PrintableDetailText only; no item commands are sent on a
            // non-fiscal receipt.
            AddDeteailToNonFiscalReceipt(printData.Items);

            foreach (var str in _printTemplate.BufferPrintableText
                        .Where(x => x.Item2 == SemanticLineEnum.Total && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                      .Where(x => x.Item2 == SemanticLineEnum.Total && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            // CloseNonFiscalDocument is skipped without error when the status forbids it.
            CloseNonFiscalDocument();

            return _fiscalResult;
        }

        /// <summary>
        /// For each item index that has detail text, prefix lines then postfix lines are written;
        /// items past the end of PrintableDetailText print nothing.
        /// </summary>
        public void AddDeteailToNonFiscalReceipt<T>(List<T> items) where T : ItemPrintData
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (_printTemplate.PrintableDetailText.ElementAtOrDefault(i) != null)
                {
                    foreach (var str in _printTemplate.PrintableDetailText[i].Where(w => w.Item3 == PrintOrderEnum.PreFix))
                    {
                        WriteNonFiscalLine(str.Item1);
                    }

                    foreach (var str in _printTemplate.PrintableDetailText[i].Where(w => w.Item3 == PrintOrderEnum.PostFix))
                    {
                        WriteNonFiscalLine(str.Item1);
                    }
                }
            }
        }

        /// <summary>
        /// Print document report .
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData"></param>
        /// <returns></returns>
        public override void PrintReport<T>(ReportPrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            // Default becomes Report. The template helper receives printData only when it is a
            // ReportPrintData<ItemPrintData>, since the as-cast yields null for any other T.
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = SupportedDocumentsEnum.Report;
            _printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, printData as ReportPrintData<ItemPrintData>, _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);

            Connect();

            SetDateTime();

            // A report opens with the credentials carried in printData; its SetDateTime result is
            // ignored.
            OpenNonFiscalDocument(printData.UserNumber, printData.UserPassword);

            foreach (var str in _printTemplate.BufferPrintableText
                        .Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            // Between header and footer only the Detail lines of the buffer are printed; there is
            // no total section.
            AddTemplateItemToNonFiscalDocument(printData.Items);

            foreach (var str in _printTemplate.BufferPrintableText
                        .Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            CloseNonFiscalDocument();
        }

        /// <summary>
        /// Print document nonFiscal receipt .
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData"></param>
        /// <returns></returns>
        public override void PrintDocument<T>(T printData, SupportedDocumentsEnum supportedDocuments)
        {
            // Default becomes NonFiscalReceipt. Only header and footer sections are printed; there
            // are no detail or total lines.
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = SupportedDocumentsEnum.NonFiscalReceipt;

            switch(supportedDocuments)
            {
                case SupportedDocumentsEnum.BoricaTransaction: 
                    {
                        // printData goes through Convert.ChangeType to its own type T and is then
                        // cast to TransactionPrintData, so BoricaTransaction needs printData to be
                        // a TransactionPrintData at run time.
                        var convData = (TransactionPrintData)Convert.ChangeType(printData, typeof(T));
                        _printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, convData, _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);
                        break;
                    }
                default:
                    // Every other document kind hands printData to the template helper unchanged.
                    _printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, printData, _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);
                    break;
            }

            Connect();

            SetDateTime();

            // Credentials come from the configured settings, as in PrintNonFiscalReceipt.
            OpenNonFiscalDocument(_mandatoryProperty.selectedSettings.UserNumber, _mandatoryProperty.selectedSettings.UserPassword);

            foreach (var str in _printTemplate.BufferPrintableText
                        .Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteNonFiscalLine(str.Item1);
            }
            
            foreach (var str in _printTemplate.BufferPrintableText
                        .Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteNonFiscalLine(str.Item1);
            }

            CloseNonFiscalDocument();
        }


       
        /// <summary>
        /// Print document refund .
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printData"></param>
        /// <returns></returns>
        public override FiscalResult PrintRefund<T>(RefundData<T> refundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            _FiscalDevicePassword = refundData.UserPassword;
            _FiscalDevicePassword = refundData.UserPassword;
            // Default becomes Refund; the template uses the fiscal VAT groups.
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = SupportedDocumentsEnum.Refund;
            _printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, refundData as RefundData<ItemPrintData>, _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);

            Connect();

            // The SetDateTime result is ignored here.
            SetDateTime();

            // Captured before the serial lookup; a blank SerialDeviceNumber is filled in below.
            FiscalResult fiscalResult = new FiscalResult()
            {
                DeviceNumber = refundData.SerialDeviceNumber,
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                TotalReceipt = refundData.Total,
                DocumentDateTime = System.DateTime.Now,
            };
            // The serial lookup runs for every country here, unlike PrintFiscalReceipt, which
            // skips it for Romania.
            if(string.IsNullOrWhiteSpace(refundData.SerialDeviceNumber))
            {
                refundData.SerialDeviceNumber = GetPrinterSerialNumber();
                if(string.IsNullOrWhiteSpace(refundData.SerialDeviceNumber))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotGetSerialDeviceNumber"));
                }
                fiscalResult.DeviceNumber = refundData.SerialDeviceNumber;
            }


            // The open carries the original receipt's number, date, fiscal memory number and the
            // refund reason, and it may print a Z report first.
            OpenRefundFiscalDocument(
                refundData.UserNumber,
                refundData.UserPassword,
                refundData.UnicOperationNumber,
                refundData.ReceiptNumber,
                refundData.ReceiptDate,
                refundData.FiscalMemoryNumber,
                refundData.Reason);
            fiscalResult.ReceiptNumber = GetLastPrintedDocumentNumber() + 1;   // after any Z report the open forces

            // Refund sections run header prefix and postfix, items, footer prefix, payments, then
            // footer postfix; no total-section lines are printed.
            foreach (var str in _printTemplate.BufferPrintableText
                        .Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteFiscalLine(str.Item1);
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteFiscalLine(str.Item1);
            }

            // Refund items go through the same fiscal detail writer as sales.
            AddDeteailToFiscalReceipt(refundData.Items);

            foreach (var str in _printTemplate.BufferPrintableText
                        .Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PreFix))
            {
                WriteFiscalLine(str.Item1);
            }

            // FiscalPayment returns false only when the status refuses payment without an error
            // message; that case becomes the localized refusal here.
            if (!FiscalPayment(refundData.TotalAmounts.ToArray()))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult,LocalizationService.GetValue("strCommandCanNotBeExecuted"));
            }

            foreach (var str in _printTemplate.BufferPrintableText
                    .Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PostFix))
            {
                WriteFiscalLine(str.Item1);
            }

            // Closed without emergency, so an error in the close reply throws.
            CloseFiscalDocument(false);

            return fiscalResult;
        }

        /// <summary>
        /// Prints the fiscal report between the dates.
        /// </summary>
        /// <param name="startDate">Start date of report.</param>
        /// <param name="endDate">End date of report.</param>
        /// <returns>Result that contains identification data for the fiscal printer, document and fiscal transaction.</returns>
        public override FiscalResult PrintSummaryMonthReport(DateTime startDate, DateTime endDate)
        {
            // Same shape as PrintDailyReport: identification and the expected receipt number, last
            // plus one, are read before the summary command for the date range is sent, and a
            // refused status returns null.
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.DetailedFiscalReportFromDateToDate))
            {
                FiscalResult fiscalResult = new FiscalResult
                {
                    DeviceNumber = GetPrinterSerialNumber(),
                    FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                    ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                    DocumentDateTime = DateTime.Now,
                };

                // The gate uses the DetailedFiscalReportFromDateToDate rule while the command sent
                // is the summary report for the range.
                LastCommandResult = QueryPrinter(commandGenerator.SummaryFiscalFromDateToDate(startDate, endDate)[0]);
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }

                return fiscalResult;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Money transfer in/out.
        /// </summary>
        /// <param name="amount">Transfer amount.</param>
        /// <param name="clerkNumber">Printer operator number</param>
        /// <param name="password">Printer operator password</param>
        /// <returns>Result that contains identification data for the fiscal printer, document and fiscal transaction.</returns>
        public override FiscalResult MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password)
        {
            // The transfer is sent first; CanExecuteCommand on its reply, then its error message,
            // must pass before any identification is read.
            Connect();

            if (GetPrinterStatus(PrinterCommandsEnum.MoneyTransfer))
            {
                if (!(LastCommandResult = QueryPrinter(commandGenerator.MoneyTransfer(transferType, amount, clerkNumber, password)[0])).Status.CanExecuteCommand(PrinterCommandsEnum.MoneyTransfer, out lastStopMessages))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                }

                // Command is already executed or Warnings are ignored.
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }

                // Identification is read after the transfer, and ReceiptNumber is the last printed
                // number without the +1 used elsewhere. TotalReceipt is positive for CashIn and
                // negated otherwise: a cash-out of 50 gives -50.
                FiscalResult fiscalResult = new FiscalResult
                {
                    DeviceNumber = GetPrinterSerialNumber(),
                    FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                    ReceiptNumber = GetLastPrintedDocumentNumber(),
                    TotalReceipt = transferType == MoneyTransferEnum.CashIn ? amount : -1 * amount,
                    DocumentDateTime = DateTime.Now,
                };
                return fiscalResult;
            }
            else
            {
                // A refused status returns null without checking an error message.
                return null;
            }
        }
        #endregion

       
        #region Private members of the ICashRegisterService class
        /// <summary>
        /// Initialize the printer for further operations from the service.
        /// </summary>
        /// <returns><see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
        protected override bool Initialize()
        {
            // Always throws NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Initialize individual printer properti with specified value.
        /// </summary>
        /// <typeparam name="Value">The type of the value.</typeparam>
        /// <param name="value">New value for the property to update.</param>
        /// <returns><see langword="true"/> if successful; otherwise, <see langword="false"/>.</returns>
        protected override bool InitializeProperti<Value>(Value value)
        {
            // Always throws NotSupportedException, whatever value is passed.
            throw new NotSupportedException();
        }

        #endregion
        #region IDispose
        /// <summary>
        /// The event is triggered when object is no longer needed. Just before the object is destroyed by the garbage collector, it performs any necessary final clean-up such as closing communication and other opened connections.
        /// </summary>
        public override void Dispose()
        {
            // Disconnect from device
            Disconnect();

            // Destroying object
            Debug.WriteLine("Dispose service");
            // Disconnect catches its own exceptions, so Dispose does not fail on the disconnect;
            // finalization is then suppressed for this instance.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
