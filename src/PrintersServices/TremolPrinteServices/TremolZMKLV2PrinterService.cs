/*
 * Connects the Tremol ZMKL-V2 model to the shared Tremol fiscal service and replaces
 * MoneyTransfer. The new method sends the transfer, checks the reply status in two steps, and then
 * queries the device for the numbers it reports.
 */
using System;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;
using PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators;
using Common.Resources;

namespace PrinterService.PrintersServices.TremolPrinteServices
{
    /// <summary>
    /// PrinterService for device Tremol ZМКL-V2
    /// Interface specification - V210211
    /// </summary>
    class TremolZMKLV2PrinterService : TremolFiscalPrinterService
    {
        public TremolZMKLV2PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new TremolZMKLV2PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding,
                                                                                      mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }

        /// <summary>
        /// Returns null without sending anything when GetPrinterStatus refuses MoneyTransfer.
        /// Otherwise it throws CommandCanNotBeExcutedException or returns a filled FiscalResult.
        /// </summary>
        public override FiscalResult MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password)
        {
            Connect();
            if (GetPrinterStatus(PrinterCommandsEnum.MoneyTransfer))
            {
                // Only the first generated command is sent. The password is right-padded with
                // spaces to four characters, so "12" goes out as "12" followed by two spaces.
                LastCommandResult = QueryPrinter(commandGenerator.MoneyTransfer(transferType, amount, clerkNumber, password.PadRight(4, ' '))[0]);
                // CanExecuteCommand also fills lastStopMessages. A reply that passes it can still
                // carry an ErrorMessage, which is checked next.
                if (!LastCommandResult.Status.CanExecuteCommand(PrinterCommandsEnum.MoneyTransfer, out lastStopMessages))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCommandCanNotBeExecuted"));
                }
                if (!string.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
                // The serial, fiscal memory and document numbers each need further device queries.
                // Only the enum's default value keeps the amount positive, so 25 becomes -25 for
                // any other type. The time comes from the host clock.
                return new FiscalResult
                {
                    DeviceNumber = GetPrinterSerialNumber(),
                    FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                    ReceiptNumber = GetLastPrintedDocumentNumber(),
                    TotalReceipt = transferType == default(MoneyTransferEnum) ? amount : -1 * amount,
                    DocumentDateTime = DateTime.Now
                };
            }
            else
                return null;
        }
    }
}
