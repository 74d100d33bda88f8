/*
 * Drives a fiscal device through an HTTP-style JSON interface on the communicator. Each operation
 * writes a request whose route is the description of a Datecs700MXJSONCommandsEnum value and whose
 * body is the first string from commandGenerator.GenericPrinterCommand, plus a "RequestId:100"
 * header. The reply bytes are then read back and parsed with QueryJSON700MXResult into a
 * FiscalResult. Fiscal receipts and refunds first send the PIN through InitializeProperti. A
 * receipt, refund or Z-report reply that doesn't parse is read as an error body and thrown with
 * its message.
 */
using Common.Enums;
using Common.Helpers;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Enums.CommandsEnum;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.DatecsJSON;
using PrinterService.Models.Templates;
using System;
using System.Collections.Generic;
using System.Net;

namespace PrinterService.BasePrinterServices
{
    /// Connect print services to Datecs 700MX JSON VER1.3
    internal abstract class DatecsJSONFiscalPrinterServices : BasePrinterService
    {
        /// <summary>
        /// Holds the one header dictionary that every request in this class sends; Headers builds
        /// it on first use.
        /// </summary>
        private Dictionary<HttpRequestHeader, string> headers;

        public override string[] DateTimeFormats { get; }

        public override int MaxResponseLength { get; }

        public override int MaxCommandLength { get; }

        public override int MaxCommandDataLength { get; }

        protected DatecsJSONFiscalPrinterServices(IPrinterCommandsGenerator commandGenerator,
                                                  ICommunicator communicator,
                                                  Func<string, string[], bool> userInterventionRequired,
                                                  Action<string, string[]> warningVisualizer,
                                                  IMandatoryPropertyPrinterService mandatoryProperty)
                                                 : base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        /// <summary>
        /// Builds the dictionary on the first call and returns that same instance afterwards, so a
        /// change a caller makes to it is seen by every later request.
        /// </summary>
        private Dictionary<HttpRequestHeader, string> Headers()
        {
            if (headers == null)
            {
                headers = new Dictionary<HttpRequestHeader, string> { { HttpRequestHeader.ContentType, "text/plain" } };
                return headers;
            }

            return headers;
        }

        protected override bool InitializeProperti<Value>(Value value)
        {
            var Pin = commandGenerator.GenericPrinterCommand(Datecs700MXJSONCommandsEnum.Pin, value);

            // Posts the PIN command to the route named by the Pin value's description, then reads
            // the device's answer.
            communicator.Write(Headers(), RequestMethodEnum.Post, Datecs700MXJSONCommandsEnum.Pin.GetEnumDescription<Datecs700MXJSONCommandsEnum>(), commandGenerator.GenericPrinterCommand(Datecs700MXJSONCommandsEnum.Pin, value)[0], new List<string> { "RequestId:100" });
            byte[] responce = communicator.Read();
            // The reply bytes are rendered as hex text and then turned into ASCII characters,
            // giving the status code as text.
            var Responsecode = CharacterSet.MessageASCIWithSpace(ByteExtensionMethods.ByteArrayToStringHEX(responce));
            int inputOK;

            // A numeric reply of 100 passes, and any other number throws with the description of
            // that status enum value. A reply that isn't an integer skips the check, and the
            // method returns true.
            if (int.TryParse(Responsecode, out inputOK))
                if (inputOK != 100)
                {
                    throw new NotImplementedException(((Datecs700MXJSONStatusEnum)inputOK).GetEnumDescription<Datecs700MXJSONStatusEnum>());
                }

            return true;
        }

        public override string GetPrinterFiscalMemoryNumber()
        {
            // Returns a fixed string and sends nothing to the device.
            return "999999999";
        }

        public override FiscalResult PrintRefund<T>(RefundData<T> refundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            // The PIN is sent with the refund data before the refund itself, and a PIN failure
            // throws before any refund request is written.
            InitializeProperti(refundData);
            communicator.Write(Headers(), RequestMethodEnum.Post, GetRoutEnumCommand(Datecs700MXJSONCommandsEnum.InvoicesRefunde), commandGenerator.GenericPrinterCommand(Datecs700MXJSONCommandsEnum.InvoicesRefunde, refundData)[0], new List<string> { "RequestId:100" });
            byte[] responce = communicator.Read();
            var respond = QueryJSON700MXResult.DeserializPrintRefundResponce(responce);
            if (respond == null)
            {
                var message = QueryJSON700MXResult.DeserializErrorResponce(responce);
                throw new Exception(message);
            }

            // A non-numeric mtn makes Convert.ToUInt64 throw FormatException, while a null mtn
            // gives 0.
            FiscalResult result = new FiscalResult
            {
                ReceiptNumber = Convert.ToUInt64(respond.mtn),
                TotalReceipt = (decimal)respond.totalAmount,
                DocumentDateTime = respond.DateTime
            };
            return result;
        }

        public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments)
        {
            InitializeProperti(printData);
            communicator.Write(Headers(), RequestMethodEnum.Post, GetRoutEnumCommand(Datecs700MXJSONCommandsEnum.Invoices), commandGenerator.GenericPrinterCommand(Datecs700MXJSONCommandsEnum.Invoices, printData)[0], new List<string> { "RequestId:100" });
            byte[] responce = communicator.Read();
            // As with refunds, a reply that can't be parsed is read as an error body and thrown
            // with its message.
            var respond = QueryJSON700MXResult.DeserializeInvoiceResponce(responce);
            if (respond == null)
            {
                var message = QueryJSON700MXResult.DeserializErrorResponce(responce);
                throw new Exception(message);
            }

            // Filled like the refund result, plus the verification URL that the invoice reply
            // carries.
            FiscalResult result = new FiscalResult
            {
                ReceiptNumber = Convert.ToUInt64(respond.mtn),
                TotalReceipt = (decimal)respond.totalAmount,
                DocumentDateTime = respond.DateTime,
                VerificationUrl=respond.verificationUrl
            };
            return result;
        }

        public override string GetPrinterSerialNumber()
        {
            // A GET to the Status route with no body; the serial number is parsed out of the
            // status reply.
            communicator.Write(Headers(), RequestMethodEnum.Get, GetRoutEnumCommand(Datecs700MXJSONCommandsEnum.Status));
            byte[] responce = communicator.Read();

            return QueryJSON700MXResult.DeserializeStatusDeviceSNResponce(responce);
        }

        public override FiscalResult PrintDuplicate()
        {
            // Fetches the invoice stored under request id 100, the same id that every write in
            // this class sends.
            communicator.Write(Headers(), RequestMethodEnum.Get, GetRoutEnumCommand(Datecs700MXJSONCommandsEnum.InvoicesRequestId) + "100");
            byte[] responce = communicator.Read();
            var respond = QueryJSON700MXResult.DeserializeInvoicesRequestDeviceSNResponce(responce);
            // Falls back to relevantNumber when the stored invoice has no mtn.
            var copyModel = respond.mtn == null ? respond.relevantNumber : respond.mtn;
            // Posts an InvoicesCopy body built from that number to the Invoices route, so the
            // device issues a copy of the stored invoice.
            communicator.Write(Headers(), RequestMethodEnum.Post, GetRoutEnumCommand(Datecs700MXJSONCommandsEnum.Invoices), commandGenerator.GenericPrinterCommand(Datecs700MXJSONCommandsEnum.InvoicesCopy, copyModel)[0], new List<string> { "RequestId:100" });
            responce = communicator.Read();
            var respond1 = QueryJSON700MXResult.DeserializeInvoiceResponce(responce);
            // DeviceNumber costs one more Status round trip. The total comes from the stored
            // invoice and the date from the copy's reply. ReceiptNumber is the text after the
            // first nine characters, so "XXXXXXXXX123" gives 123. A number shorter than nine
            // characters makes Substring throw.
            FiscalResult result = new FiscalResult()
            {
                DeviceNumber = GetPrinterSerialNumber(),
                ReceiptNumber = Convert.ToUInt32(copyModel.Substring(9, copyModel.Length - 9)),
                FiscalMemoryNumber = "",
                DocumentDateTime = respond1.DateTime,
                TotalReceipt = (decimal)respond.totalAmount
            };
            return result;
        }

        public override FiscalResult MoneyTransfer(MoneyTransferEnum transferType, decimal _amount, string _clerkNumber, string _password)
        {
            // Posts a CashInOut body built from a MoneyTransferModel of the type, amount, clerk
            // and password. The reply is parsed, and the method returns a new FiscalResult with no
            // fields set.
            communicator.Write(Headers(), RequestMethodEnum.Post, GetRoutEnumCommand(Datecs700MXJSONCommandsEnum.CashInOut), commandGenerator.GenericPrinterCommand(Datecs700MXJSONCommandsEnum.CashInOut, new MoneyTransferModel(transferType, _amount, _clerkNumber, _password))[0], new List<string> { "RequestId:100" });
            byte[] responce = communicator.Read();
            var respond = QueryJSON700MXResult.DeserializeRequestCashInOutResponce(responce);
            return new FiscalResult();
        }

        public override FiscalResult PrintDailyReport(bool isZReport)
        {
            // Only a Z report contacts the device. Any other report returns an empty FiscalResult
            // at once.
            if (isZReport)
            {
                // Requests the report with empty command data; a reply that doesn't parse is
                // thrown as an error message.
                communicator.Write(Headers(), RequestMethodEnum.Post, GetRoutEnumCommand(Datecs700MXJSONCommandsEnum.Reports), commandGenerator.GenericPrinterCommand(Datecs700MXJSONCommandsEnum.Reports, "")[0], new List<string> { "RequestId:100" });
                byte[] responce = communicator.Read();
                var respond = QueryJSON700MXResult.DeserializeRequestReportsResponce(responce);
                if (respond == null)
                {
                    var message = QueryJSON700MXResult.DeserializErrorResponce(responce);
                    throw new Exception(message);
                }

                // Sends the parsed report back as a FreeText command, so its contents go to the
                // device as text.
                communicator.Write(Headers(), RequestMethodEnum.Post, GetRoutEnumCommand(Datecs700MXJSONCommandsEnum.FreeText), commandGenerator.GenericPrinterCommand(Datecs700MXJSONCommandsEnum.FreeText, respond)[0], new List<string> { "RequestId:100" });
            }
            return new FiscalResult();
        }
        private string GetRoutEnumCommand(Datecs700MXJSONCommandsEnum commandsEnum)
        {
            // The route string for a command is the description attached to its enum value.
            return commandsEnum.GetEnumDescription<Datecs700MXJSONCommandsEnum>();
        }
        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOutMilliseconds = 0)
        {
            throw new NotImplementedException();
        }
    }
}
