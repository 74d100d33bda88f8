/*
 * Drives a fiscal printer over a byte protocol in which every reply is matched against single-byte
 * markers. QueryPrinter polls the device state with CheckPrinterState, sends the command, resends
 * it on RETRY, joins reads until the ETX terminator, and turns the reply into a result that
 * carries status and error codes. PrintFiscalReceipt and PrintRefund store the password, build a
 * print template, sync the clock, fill in the device numbers and a provisional receipt number,
 * open the document, emit template lines and items per country, send subtotal and payment, and
 * then call CloseFiscalDocument. CloseFiscalDocument overwrites the receipt number from the device
 * reply. The shared _fiscalResult ties the print methods to the close, and _FiscalDevicePassword
 * must be set before a state poll can answer a password prompt.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Common;
using Common.Enums;
using Common.Exceptions;
using Common.Helpers;
using Common.Interfaces;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Helpers.SystemPrinters;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;

namespace PrinterService.BasePrinterServices
{
    /// <summary>
    /// Abstract; a concrete variant passes the command generator and communicator through the
    /// constructor, and the methods here rely on commandGenerator to build the frames that
    /// QueryPrinter sends.
    /// </summary>
    internal abstract class TremolFiscalPrinterService : BasePrinterService
    {
        private PrintData<ItemPrintData> _printData;
        /// <summary>
        /// Rebuilt at the start of each receipt or refund from its print data and template;
        /// AddDeteailToFiscalReceipt and the country branches read it, so it must be set before
        /// items are added.
        /// </summary>
        private PrintTemplateHelper _printTemplate;
        
        #region Protocol Parameters
        /// <summary>
        /// Single-byte markers checked at the start or end of replies in QueryPrinter: an ACK-led
        /// reply carries an error code, NACK aborts, RETRY causes a resend and ETX ends a frame.
        /// </summary>
        protected const Byte ACK = 0x06;
        protected const Byte STX = 0x02;
        protected const Byte ETX = 0X0A;
        /// <summary>
        /// Sent alone by CheckPrinterState; the device answers with one State byte.
        /// </summary>
        protected const Byte CHECK_STATE = 0x09;
        /// <summary>
        /// Sent with a trailing ETX by CheckPrinterOn.
        /// </summary>
        protected const Byte CHECK_POWERON = 0x04;
        protected const Byte RETRY = 0x0E;
        protected const Byte NACK = 0x15;
        protected const Int32 NORESPONSE = -1;

        /// <summary>
        /// Single status bytes returned by the state poll; each AndBusy member is its base
        /// condition plus one, for example 0x42 for no paper and 0x43 for no paper and busy.
        /// </summary>
        protected enum State
        {
            FiscalDevaiceIsOn = 0x04,
            FiscalDevaiceIsReady = 0x40,
            FiscalDeviceIsBusy = 0x41,
            FiscalDeviceNoPaper = 0x42,
            FiscalDeviceNoPaperAndBusy = 0x43,
            FiscalDevicePrintHeadOverHeated = 0x44,
            FiscalDevicePrintHeadOverHeatedAndBusy = 0x45,
            FiscalDeviceMissingExternalDisplay = 0x46,
            FiscalDeviceMissingExternalDisplayAndBusy = 0x47,
            FiscalDeviceWaitingPass = 0x50,
            FiscalDeviceIsBusyWithAnotherLanConnection = 0x60,
            FiscalDeviceWrongLanPassword = 0x70,
        }
        #endregion

        public override bool ThrowCommunicationException { get; } = true;
        /// <summary>
        /// Filled by the print methods and then updated by CloseFiscalDocument with the device's
        /// receipt number and verification link, so a close must follow its open on the same
        /// instance.
        /// </summary>
        public FiscalResult _fiscalResult = new FiscalResult();

        protected TremolFiscalPrinterService(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) :
            base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {

        }

        public override Int32 MaxResponseLength => 217;
        public override Int32 MaxCommandLength => 210;
        public override Int32 MaxCommandDataLength => 200;

        /// <summary>
        /// Ethernet connections use a fixed 1500 ms; every other connection type keeps the base
        /// timeout.
        /// </summary>
        public override Int32 CommunicationTimeout => 
            communicator.ConnectionType == SupportedCommunicationEnum.Ethernet ? 1500 : base.CommunicationTimeout;

        /// <summary>
        /// Device date-time text is expected as day-month-year with a 24-hour time and no seconds.
        /// </summary>
        public override String[] DateTimeFormats => new String[] { @"dd-MM-yyyy HH:mm" };
        
        protected override Int32 TimeOutSeconds => 50;
        public Int32 TimeOut = 400;

        /// <summary>
        /// Each call first waits in CheckPrinterState until the device reports ready or only a
        /// missing display, and only then writes the command.
        /// </summary>
        protected override QueryPrinterResult QueryPrinter(Byte[] command, Int32 extendedTimeOutMilliseconds = 0)
        {
            var responseBytes = new List<Byte>();
            CheckPrinterState();
            while (true)
            {
                WriteCommand(command);
                responseBytes = new List<Byte>(Read());

                // A NACK as the first reply byte aborts at once with PrinterIsNotReady instead of
                // resending.
                if (responseBytes[0] == NACK) throw new CommunicationException(CommunicationStatusEnum.PrinterIsNotReady, 1);
                // On RETRY the same command is resent after a 60 ms wait; this loop puts no count
                // limit on resends.
                if (responseBytes[0] == RETRY)
                {
                    using (EventWaitHandle waitHandle = new ManualResetEvent(false))
                        waitHandle.WaitOne(TimeSpan.FromMilliseconds(60));
                }
                else break;
            }

            // A reply split across reads is joined until its last byte is ETX; at most three extra
            // reads are made, and needing a fourth throws NoResponseFromPrinter.
            Int32 errorCount = 0;
            while (responseBytes[responseBytes.Count - 1] != ETX)
            {
                if (errorCount >= 3) throw new CommunicationException(CommunicationStatusEnum.NoResponseFromPrinter);
                List<Byte> Arr = new List<Byte>(Read());
                foreach (var ba in Arr)
                {
                    responseBytes.Add(ba);
                }
                errorCount++;
            }

            StartedTask(nameof(Read), responseBytes.ToArray());
            if (responseBytes[0] == ACK)
            {
                // In an ACK reply, bytes 2 and 3 are ASCII digits: subtracting 0x30 gives their
                // values, which are joined and parsed as one number. For example, '1','2' gives 1
                // and 2, then "12", then 12, which is stored as data and mapped by GetErrorCode to
                // 10.
                var temp = new Byte[2] { (Byte)(responseBytes[2] - 0x30), (Byte)(responseBytes[3] - 0x30) };
                temp = new byte[1] { Byte.Parse(String.Join("", temp)) };
                return new TremolQueryPrinterResult(new Byte[][] { command }, responseBytes.ToArray(), temp, new TremolFiscalStatusObject((UInt64)(LastStatus?.State ?? 0), GetErrorCode(Int64.Parse(temp[0].ToString()))), commandGenerator);
            }

            while (responseBytes[0] != STX) responseBytes.RemoveAt(0);

            // Bytes before STX have been dropped; the payload then skips four header bytes and the
            // last three bytes, the final one being ETX. A 12-byte frame, for example, yields
            // bytes 4 to 8.
            var byteArray = responseBytes.GetRange(4, responseBytes.Count - 7).ToArray();
            // When the fourth command byte is 0x20, the payload is copied into a zero-padded
            // eight-byte status buffer and returned as a plain QueryPrinterResult rather than a
            // TremolQueryPrinterResult.
            if (command[3] == 0x20)
            {
                byte[] statusBytes = new byte[8];
                Array.Copy(byteArray, statusBytes, byteArray.Length);
                return new QueryPrinterResult(new Byte[][] { command }, responseBytes.ToArray(), byteArray, new TremolFiscalStatusObject(statusBytes), commandGenerator);
            }

            // Other framed replies carry the last known status state and an error code of 0.
            return new TremolQueryPrinterResult(new Byte[][] { command }, responseBytes.ToArray(), byteArray, new TremolFiscalStatusObject((UInt64)(LastStatus?.State ?? 0), 0), commandGenerator);
        }

        public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            // Default resolves to the fiscal receipt template, which also selects the template
            // collection entry below.
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = SupportedDocumentsEnum.FiscalReceipt;
            // Stored before Connect so that CheckPrinterState can answer a password prompt during
            // any later command.
            _FiscalDevicePassword = printData.UserPassword;
            // The as cast yields null unless T is exactly ItemPrintData, because generic classes
            // are not covariant.
            _printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, printData as PrintData<ItemPrintData>, _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);
            Connect();
            // The clock is synced before the document opens; a syntax error on the set command
            // returns false and stops the receipt here.
            if (!SetDateTime())
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotSetDateTime"));
            }
            // The serial number is read from the device only when the caller left it blank, and is
            // written back into printData.
            if (String.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
            {
                printData.SerialDeviceNumber = GetPrinterSerialNumber();
                if (String.IsNullOrWhiteSpace(printData.SerialDeviceNumber))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotGetSerialDeviceNumber"));
                }
            }
            // ReceiptNumber is provisional: if the last printed number is 41, it starts as 42, and
            // CloseFiscalDocument replaces it when the device reply parses.
            _fiscalResult = new FiscalResult()
            {
                DeviceNumber = printData.SerialDeviceNumber,
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                TotalReceipt = printData.Total
            };
            OpenFiscalDocument(printData.UserNumber, printData.UserPassword, printData.UnicOperationNumber);

            // Bulgaria prints header prefix and postfix lines, the items, then total prefix lines
            // as non-fiscal text. Kazakhstan sends each item as a generic add command whose result
            // is not validated. Other countries add no items here.
            switch (supportedCountriesEnum)
            {
                case SupportedCountriesEnum.Bulgaria:
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PreFix))
                        WriteNonFiscalLine(item.Item1);
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PostFix))
                        WriteNonFiscalLine(item.Item1);
                    AddDeteailToFiscalReceipt(printData.Items);
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.Item2 == SemanticLineEnum.Total && x.Item3 == PrintOrderEnum.PreFix))
                        WriteNonFiscalLine(item.Item1);
                    break;
                case SupportedCountriesEnum.Kazahstan:
                    foreach (var item in printData.Items)
                        QueryPrinter(commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.AddItemToFiscalDocument, item)[0]);
                    break;
                default:
                    break;
            }
            // Subtotal and payment are sent for every country, after the items and before the
            // closing template lines.
            PaymentTotalMethod(printData);

            // After payment, Bulgaria prints total postfix lines, then footer postfix lines, then
            // footer prefix lines, all as fiscal lines and in that order.
            switch (supportedCountriesEnum)
            {
                case SupportedCountriesEnum.Bulgaria:
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.Item2 == SemanticLineEnum.Total && x.Item3 == PrintOrderEnum.PostFix))
                        WriteFiscalLine(item.Item1);
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PostFix))
                        WriteFiscalLine(item.Item1);
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PreFix))
                        WriteFiscalLine(item.Item1);
                    break;
                default:
                    break;
            }
            CloseFiscalDocument();
            return _fiscalResult;
        }

        /// <summary>
        /// Items are matched to PrintableDetailText by index, so the template needs one entry per
        /// item in the same order. Each item goes through prefix lines, the sale command, postfix
        /// lines and then an error check.
        /// </summary>
        private void AddDeteailToFiscalReceipt<T>(List<T> items) where T : ItemPrintData
        {
            for (int i = 0; i < items.Count; i++)
            {
                // Commentless items skip their prefix and postfix template lines in this block.
                if (!items[i].IsCommentlessItem)
                    foreach (var item in _printTemplate.PrintableDetailText[i].Where(w => w.Item3 == PrintOrderEnum.PreFix))
                        WriteFiscalLine(item.Item1);
                
                // A fake item prints only its prefix template lines, once, and sends no sale
                // command to the device.
                if (items[i].IsFakeItem)
                    foreach (var item in _printTemplate.PrintableDetailText[i].Where(w => items[i].IsCommentlessItem && w.Item3 == PrintOrderEnum.PreFix))
                        WriteFiscalLine(item.Item1);
                else
                    Validate(QueryPrinter(commandGenerator.AddItemToFiscalDocument(
                        items[i].ItemName,
                        commandGenerator.VATGroups[items[i].VAT.Index],
                        items[i].SinglePrice ?? 0,
                        items[i].Quantity,
                        items[i].DiscountPercent ?? 0)[0]) as TremolQueryPrinterResult);

                // Postfix template lines are printed only for items that carry comments.
                if (!items[i].IsCommentlessItem)
                    foreach (var item in _printTemplate.PrintableDetailText[i].Where(w => w.Item3 == PrintOrderEnum.PostFix))
                        WriteFiscalLine(item.Item1);
                
                // A non-empty error message on LastCommandResult after any item stops the document
                // with an exception, leaving it open on the device.
                if (!String.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// A null calculated discount is sent as a zero subtotal discount; the payment amounts then
        /// follow as one array.
        /// </summary>
        private void PaymentTotalMethod<T>(PrintData<T> printData) where T : ItemPrintData
        {
            SubTotal(printData.DiscountValueCalculated ?? 0);
            FiscalPayment(printData.TotalAmounts.ToArray());
        }

        public override FiscalResult PrintRefund<T>(RefundData<T> refundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            // The password is stored before the default document type is resolved; the order does
            // not matter here because neither step reads the other.
            _FiscalDevicePassword = refundData.UserPassword;
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = SupportedDocumentsEnum.Refund;
            // Same template construction as receipts, with the Refund template as the default.
            _printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, refundData as RefundData<ItemPrintData>, _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);
            Connect();
            // Unlike receipts, a false result from the clock sync is ignored and the refund
            // continues.
            SetDateTime();
            if (String.IsNullOrWhiteSpace(refundData.SerialDeviceNumber))
            {
                refundData.SerialDeviceNumber = GetPrinterSerialNumber();
                if (String.IsNullOrWhiteSpace(refundData.SerialDeviceNumber))
                {
                    throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strCanNotGetSerialDeviceNumber"));
                }
            }
            _fiscalResult = new FiscalResult()
            {
                DeviceNumber = refundData.SerialDeviceNumber,
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                TotalReceipt = refundData.Total
            };
            // The refund references the original receipt by its number, date and fiscal memory
            // number, along with the reason.
            OpenRefundFiscalDocument(
                    refundData.UserNumber,
                    refundData.UserPassword,
                    refundData.UnicOperationNumber,
                    refundData.ReceiptNumber,
                    refundData.ReceiptDate,
                    refundData.FiscalMemoryNumber,
                    refundData.Reason);
            // For Bulgaria, header lines are fiscal lines, unlike on receipts, and no total
            // template lines are printed.
            switch (supportedCountriesEnum)
            {
                case SupportedCountriesEnum.Bulgaria:
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PreFix))
                        WriteFiscalLine(item.Item1);
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.Item2 == SemanticLineEnum.Header && x.Item3 == PrintOrderEnum.PostFix))
                        WriteFiscalLine(item.Item1);
                    AddDeteailToFiscalReceipt(refundData.Items);
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PreFix))
                        WriteFiscalLine(item.Item1);
                    // For Bulgaria, subtotal and payment are sent here, before the footer postfix lines.
                    SubTotal(refundData.DiscountValueCalculated ?? 0);
                    FiscalPayment(refundData.TotalAmounts.ToArray());
                    foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.Item2 == SemanticLineEnum.Footer && x.Item3 == PrintOrderEnum.PostFix))
                        WriteFiscalLine(item.Item1);
                    break;
                case SupportedCountriesEnum.Kazahstan:
                    foreach (var item in refundData.Items)
                        QueryPrinter(commandGenerator.GenericPrinterCommand(PrinterCommandsEnum.AddItemToFiscalDocument, item)[0]);
                    break;
                default:
                    break;
            }
            // All countries other than Bulgaria, including those that added no items, send
            // subtotal and payment here, after the items.
            if (supportedCountriesEnum != SupportedCountriesEnum.Bulgaria)
            {
                SubTotal(refundData.DiscountValueCalculated ?? 0);
                FiscalPayment(refundData.TotalAmounts.ToArray());
            }
            CloseFiscalDocument();
            return _fiscalResult;
        }

        protected override void CloseFiscalDocument(Boolean emergency = false)
        {
            // The close command is sent only when GetPrinterStatus allows it; otherwise the
            // provisional result values stay as they are.
            if (GetPrinterStatus(PrinterCommandsEnum.CloseFiscalDocument))
            {
                LastCommandResult = QueryPrinter(commandGenerator.CloseFiscalDocument()[0]);
                // Field 0 of the reply is taken as the receipt number and field 1 as the
                // verification link; any conversion or access failure is swallowed, keeping the
                // provisional values.
                try
                {
                    _fiscalResult.ReceiptNumber = Convert.ToUInt64(LastCommandResult[0]);
                    _fiscalResult.VerificationUrl = LastCommandResult[1];
                }
                catch {}
                // The document time comes from the local clock, not from the device.
                _fiscalResult.DocumentDateTime = DateTime.Now;
            }
            // With emergency set, errors are not raised; otherwise an error message on
            // LastCommandResult throws, even when the close itself was skipped.
            if (!emergency && !String.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
        }

        /// <summary>
        /// Polls one state byte at a time until the device is usable, asking the user or waiting as
        /// each state requires. It returns on ready or on a missing external display, and throws on
        /// fatal states, on too many unknown bytes, or when the 20-second window runs out.
        /// </summary>
        protected virtual void CheckPrinterState()
        {
            Byte[] powerState = { CHECK_STATE };
            DateTime startTime = DateTime.Now;
            Int32 retryCount = 0;
            // The 20-second window is reset when the user confirms a paper change, so waiting on
            // the user does not use up the time.
            while ((DateTime.Now - startTime).TotalSeconds <= 20)
            {
                // The poll byte is resent on every pass, including after a wait or a password
                // reply.
                WriteCommand(powerState);
                // Only unknown state bytes raise retryCount; the fifth poll after four of them
                // throws.
                if (retryCount > 3)
                {
                    throw new CommunicationException(CommunicationStatusEnum.NoResponseFromPrinter);
                }
                Int32 readByte = ReadByte();
                StartedTask(nameof(ReadByte), readByte);
                switch ((State)readByte)
                {
                    case State.FiscalDevaiceIsReady:
                        return;
                    // If the user confirms after a paper warning, polling continues with a fresh
                    // 20-second window; if the user declines, the poll throws.
                    case State.FiscalDeviceNoPaper:
                        if (userInterventionRequired(LocalizationService.GetValue("strWarning"),
                            new[] { LocalizationService.GetValue("strNoPaper") }) == false)
                        {
                            throw new UserInterventionRequiredException(LocalizationService.GetValue("strNoPaperLeft"));
                        }
                        startTime = DateTime.Now;
                        break;                    
                    // An overheated print head fails at once with no user prompt.
                    case State.FiscalDevicePrintHeadOverHeated:
                        throw new CommandCanNotBeExcutedException(LocalizationService.GetValue("strUnitOutsideOperatingTemperatureRange"));
                    // All three busy combinations show the same no-paper prompt and do not reset
                    // the window, so repeated confirmations still end when 20 seconds pass.
                    case State.FiscalDeviceNoPaperAndBusy:
                    case State.FiscalDevicePrintHeadOverHeatedAndBusy:
                    case State.FiscalDeviceMissingExternalDisplayAndBusy:
                        if (userInterventionRequired(LocalizationService.GetValue("strWarning"),
                            new[] { LocalizationService.GetValue("strNoPaper") }) == false)
                            throw new UserInterventionRequiredException(LocalizationService.GetValue("strNoPaperLeft"));
                        break;
                    // A plain busy device is polled again after an 80 ms wait.
                    case State.FiscalDeviceIsBusy:
                        using (EventWaitHandle waitHandle = new ManualResetEvent(false))
                            waitHandle.WaitOne(TimeSpan.FromMilliseconds(80));

                        break;
                    // A missing external display only raises a warning; the command then proceeds.
                    case State.FiscalDeviceMissingExternalDisplay:
                        warningVisualizer(LocalizationService.GetValue("strWarning"),
                            new[] { LocalizationService.GetValue("strNoConnectedDisplay") });
                        return;
                    // The stored password is sent as ASCII followed by the ETX byte, and the next
                    // poll shows whether it was accepted.
                    case State.FiscalDeviceWaitingPass:
                        WriteCommand(Encoding.ASCII.GetBytes(_FiscalDevicePassword + Encoding.ASCII.GetString(new byte[] { ETX })));
                        break;
                    case State.FiscalDeviceWrongLanPassword:
                        throw new CommandCanNotBeExcutedException(LocalizationService.GetValue("strIncorrectPassword"));
                    // Any byte not listed, including FiscalDevaiceIsOn and the
                    // other-LAN-connection state, counts toward the unknown limit.
                    default:
                        retryCount++;
                        continue;
                }
            }
            // A device still busy when the window ends is not ready for the command.
            throw new CommunicationException(CommunicationStatusEnum.PrinterIsNotReady);
        }

        /// <summary>
        /// Sends the power-on query and returns true only when the reply byte is 0x04.
        /// </summary>
        protected virtual Boolean CheckPrinterOn()
        {
            Byte[] powerState = { CHECK_POWERON, ETX };
            WriteCommand(powerState);
            State durstate = (State)ReadByte();
            Debug.WriteLine(durstate.ToString());
            return durstate == State.FiscalDevaiceIsOn;
        }

        /// <summary>
        /// The serial number is field 0 of the serial-number command's reply.
        /// </summary>
        public override String GetPrinterSerialNumber()
        {
            Connect();
            LastCommandResult = QueryPrinter(commandGenerator.GetPrinterSerialNumber()[0]);
            if (!String.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
            return LastCommandResult[0];
        }
                
        /// <summary>
        /// The whole payload is read as text in the generator's encoding; if parsing fails the
        /// value is 0, so callers compute a receipt number of 1. LastCommandResult is not updated
        /// here.
        /// </summary>
        protected override UInt64 GetLastPrintedDocumentNumber()
        {
            var result = QueryPrinter(commandGenerator.GetNumberOfLastPrintedDocument()[0]);
            if (!String.IsNullOrEmpty(result.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(result, result.Status.ErrorMessage);
            }
            UInt64 value;
            UInt64.TryParse(commandGenerator.Encoding.GetString(result.ResponseData, 0, result.ResponseData.Length), out value);
            return value;

        }

        /// <summary>
        /// Reuses the serial-number command and takes field 1, so the receipt flows make a second
        /// round trip for the same reply.
        /// </summary>
        public override String GetPrinterFiscalMemoryNumber()
        {
            Connect();
            LastCommandResult = QueryPrinter(commandGenerator.GetPrinterSerialNumber()[0]);
            if (!String.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
            return LastCommandResult[1];
        }

        /// <summary>
        /// A false status check for duplicates is reported as a duplicate already having been
        /// issued.
        /// </summary>
        public override FiscalResult PrintDuplicate()
        {
            Connect();
            if (!GetPrinterStatus(PrinterCommandsEnum.PrintFiscalDuplicate))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LocalizationService.GetValue("strAlreadyIssuedDuplicate"));
            }
            // The result is built before the duplicate prints; its receipt number is last printed
            // plus one and is not updated from the reply.
            FiscalResult fiscalResult = new FiscalResult()
            {
                DeviceNumber = GetPrinterSerialNumber(),
                FiscalMemoryNumber = GetPrinterFiscalMemoryNumber(),
                ReceiptNumber = GetLastPrintedDocumentNumber() + 1,
                DocumentDateTime = DateTime.Now
            };
            LastCommandResult = QueryPrinter(commandGenerator.PrintFiscalDuplicate()[0]);
            if (!String.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
            return fiscalResult;
        }

        /// <summary>
        /// Null or whitespace text feeds the paper instead of printing a line; either reply goes
        /// through Validate.
        /// </summary>
        protected override void WriteFiscalLine(String text = null)
        {
            Validate(QueryPrinter(String.IsNullOrWhiteSpace(text)
                ? commandGenerator.MovePaper()[0] : commandGenerator.WriteFiscalLine(text)[0]) as TremolQueryPrinterResult);
        }

        /// <summary>
        /// Compares the device clock with the target time, which defaults to now, and sends a set
        /// command only when they differ by more than 120 seconds in either direction.
        /// </summary>
        public override Boolean SetDateTime(DateTime? date = null)
        {
            Connect();
            DateTime dateTime = date ?? DateTime.Now;
            DateTime printerDateTime = GetDateTime();
            TimeSpan timeDiff = printerDateTime - dateTime;
            // For example, a device at 10:00:00 and a target of 10:03:00 differ by 180 s, so the
            // clock is set; a 90 s gap sends nothing.
            if (timeDiff.Duration() > TimeSpan.FromSeconds(120))
            {
                var response = QueryPrinter(commandGenerator.SetDateTime(dateTime, @"dd-MM-y HH:mm:ss")[0]);
                // Only a syntax error on the set command yields false; other errors are checked
                // below.
                if (response.Status.HasSyntaxError) return false;
            }
            // This check reads LastCommandResult as left by earlier calls, not the response from
            // the set command.
            if (!String.IsNullOrEmpty(LastCommandResult.Status.ErrorMessage))
            {
                throw new CommandCanNotBeExcutedException(LastCommandResult, LastCommandResult.Status.ErrorMessage);
            }
            return true;
        }

        /// <summary>
        /// Device errors are checked before command errors; the matching enum member name becomes
        /// the exception message.
        /// </summary>
        private void Validate(TremolQueryPrinterResult tremolQueryPrinterResult)
        {
            if (tremolQueryPrinterResult.Error != 0)
            {
                throw new CommandCanNotBeExcutedException(tremolQueryPrinterResult, EnumHelper<PrinterService.Enums.TremolFDError>.GetName(tremolQueryPrinterResult.Error));
            }
            if (tremolQueryPrinterResult.CommandError != 0)
            {
                throw new CommandCanNotBeExcutedException(tremolQueryPrinterResult, EnumHelper<PrinterService.Enums.TremolCommandError>.GetName(tremolQueryPrinterResult.CommandError));
            }
            
        }

        /// <summary>
        /// Reduces a two-digit code to its tens part when that part is non-zero, otherwise to its
        /// units digit: 12 gives 10, 7 gives 7, and 0 or any negative value gives 0.
        /// </summary>
        public Int64 GetErrorCode(Int64 value)
        {
            if (value > 0)
            {
                var divPart = value / 10 * 10;
                var modPart = value % 10;
                if (divPart > 0)
                {
                    return divPart;
                }
                else if (modPart > 0)
                {
                    return modPart;
                }
            }
            return 0;
        }
    }
}
