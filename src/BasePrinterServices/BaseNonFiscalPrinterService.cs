/*
 * Prints documents on a printer that has no fiscal functions. Each print call builds a
 * PrintTemplateHelper from the command generator's VAT groups, the template for the resolved
 * document type and the non-fiscal line length. It then opens the communicator, sends the
 * initialize command and writes the template's buffered lines section by section. It ends with
 * NumberOfLinesBeforeCut paper feeds and a cut when HasCutter is true. Line, feed and cut commands
 * all pass through QueryPrinter, which pauses before writing and reads no reply.
 * PrintNonFiscalReceipt remembers its input so PrintDuplicate can replay it, and fiscal-only
 * operations throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Common.Exceptions;
using Common.Helpers;
using Common.Interfaces;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Helpers.SystemPrinters;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;

namespace PrinterService.BasePrinterServices
{
	internal abstract class BaseNonFiscalPrinterService : PlatformSpecificPrinterService
	{
		/// <summary>
		/// Set by SaveToDeclaration on every PrintNonFiscalReceipt call and replayed by
		/// PrintDuplicate; null when the last receipt's data was not an
		/// ExtendedPrintData&lt;ItemPrintData&gt;.
		/// </summary>
		private ExtendedPrintData<ItemPrintData> lastExtendedPrintData;
		/// <summary>
		/// Document type of the last non-fiscal receipt, stored after Default has already been
		/// replaced by NonFiscalReceipt.
		/// </summary>
		private SupportedDocumentsEnum lastTemplate;
		/// <summary>
		/// Rebuilt at the start of every print method. AddDeteailToNonFiscalReceipt and
		/// AddTemplateItemToNonFiscalDocument read it, so they only work after the calling print
		/// method has assigned it.
		/// </summary>
		private PrintTemplateHelper _printTemplate;
		private PrintData<ItemPrintData> _printData;
		private FiscalResult _fiscalResult = new FiscalResult();
		private string _FiscalDevicePassword = "<FISCAL_DEVICE_PASSWORD>";

		protected BaseNonFiscalPrinterService(IPrinterCommandsGenerator commandGenerator, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
			: base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
		{
		}

		public override bool ThrowCommunicationException => false;
		/// <summary>
		/// Over TCP the read timeout is fixed at 1000 ms, and other connection types keep the base
		/// value; ReadByte passes this value to TimeoutHelper.
		/// </summary>
		public override int CommunicationTimeout => communicator.ConnectionType == Common.Enums.SupportedCommunicationEnum.Tcp ? 1000 : base.CommunicationTimeout;
		/// <summary>
		/// These limits and the firmware date format throw when read, so shared code must not query
		/// them for this printer type.
		/// </summary>
		public override int MaxResponseLength => throw new NotSupportedException();
		public override int MaxCommandLength => throw new NotSupportedException();
		public override int MaxCommandDataLength => throw new NotSupportedException();
		public override string FirmwareDateTimeFormat => throw new NotSupportedException();

		/// <summary>
		/// Number of MovePaper feeds sent after the last text line and before CutPaper; for example
		/// 4 sends four feeds, and 0 or a negative value sends none.
		/// </summary>
		protected abstract int NumberOfLinesBeforeCut { get; }

		/// <summary>
		/// When false, CutPaper sends nothing and the document ends after the feeds.
		/// </summary>
		protected abstract bool HasCutter { get; }


		protected override bool Initialize()
		{
			// The return value of QueryPrinter is ignored here; only the command bytes are sent.
			QueryPrinter(commandGenerator.Initialize());
			return true;
		}
		protected override bool InitializeProperti<Value>(Value value)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes the parts in a fixed order: header lines (SemanticLineEnum.Header), the item
		/// details, the totals, then the footer, each split into its PreFix lines and then its
		/// PostFix lines. Changing the order of these loops changes the printed layout.
		/// </summary>
		public override FiscalResult PrintNonFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments)
		{
			// Default is mapped to NonFiscalReceipt before saving, so the duplicate and the
			// template lookup use the same document type.
			if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = Enums.SupportedDocumentsEnum.NonFiscalReceipt;
			
			// Saved before printing starts, so a receipt whose printing later fails still becomes
			// the one PrintDuplicate replays.
			SaveToDeclaration(printData, supportedDocuments);
			// Null unless the runtime type of printData is PrintData<ItemPrintData> or derives
			// from it; that value is what the template helper receives.
			_printData = printData as PrintData<ItemPrintData>;

			_printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, _printData,
				_mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);

			// Connect turns any open failure into a CommunicationException with CanNotOpenPort, so
			// nothing is written when the port cannot be opened.
			Connect();
			if (!Initialize())
			{
				throw new CommandCanNotBeExcutedException(LastCommandResult, string.Join("\r\n", LastCommandResult.Status.Messages));
			}

			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PreFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PostFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			// Item lines go between the header and the totals, and item x prints the detail block
			// at index x of PrintableDetailText.
			AddDeteailToNonFiscalReceipt(printData.Items);
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Total && x.PrintOrderEnum == PrintOrderEnum.PreFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Total && x.PrintOrderEnum == PrintOrderEnum.PostFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PreFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PostFix))
			{
				WriteNonFiscalLine(item.Text);
			}

			for (var i = 0; i < NumberOfLinesBeforeCut; i++)
			{
				MovePaper();
			}

			CutPaper();
			// Device and memory numbers are empty and the amounts are zero; only DocumentDateTime
			// carries a value, the local time when printing finished.
			var result = new FiscalResult { DeviceNumber = "", FiscalMemoryNumber = "", ReceiptNumber = 0, TotalReceipt = 0, DocumentDateTime = DateTime.Now };
			return result;
		}
		private void AddDeteailToNonFiscalReceipt<T>(List<T> items) where T : ItemPrintData
		{
			// The loop runs over the item count, not the block count. For 3 items and 2 detail
			// blocks, blocks 0 and 1 print and index 2 gives null from ElementAtOrDefault, so
			// nothing is printed for it. Blocks beyond the last item are never printed.
			for (var x = 0; x < items.Count; x++)
			{
				if (_printTemplate.PrintableDetailText.ElementAtOrDefault(x) != null)
				{
					foreach (var item in _printTemplate.PrintableDetailText[x].Where(w => w.PrintOrderEnum == PrintOrderEnum.PreFix))
					{
						WriteNonFiscalLine(item.Text);
					}
					foreach (var item in _printTemplate.PrintableDetailText[x].Where(w => w.PrintOrderEnum == PrintOrderEnum.PostFix))
					{
						WriteNonFiscalLine(item.Text);
					}
				}
			}
		}
		private void SaveToDeclaration<T> (PrintData<T> printData, SupportedDocumentsEnum supportedDocuments) where T : ItemPrintData
		{
			// Converting an object to its own runtime type returns it unchanged when it is not
			// IConvertible, so the result below depends only on the as cast.
			var value = printData.GetType();
			// Stays null unless the argument's runtime type is an
			// ExtendedPrintData<ItemPrintData>.
			lastExtendedPrintData = Convert.ChangeType(printData, value) as ExtendedPrintData<ItemPrintData>;
			lastTemplate = supportedDocuments;
		}

		public override void PrintReport<T>(ReportPrintData<T> printData,  SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
		{
            // Default is mapped to Report.
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = Enums.SupportedDocumentsEnum.Report;
			// Report data is cast to ReportPrintData<ItemPrintData>; data whose runtime type does
			// not match reaches the helper as null.
			_printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, printData as ReportPrintData<ItemPrintData>,
				_mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);

			Connect();
			if (!Initialize())
			{
				throw new CommandCanNotBeExcutedException(LastCommandResult, string.Join("\r\n", LastCommandResult.Status.Messages));
			}
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PreFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PostFix))
			{
				WriteNonFiscalLine(item.Text);
			}

			// The report body is the Detail lines the helper placed in BufferPrintableText.
			// Reports have no totals section, so the footer follows directly.
			AddTemplateItemToNonFiscalDocument(printData.Items);
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PreFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PostFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			for (var i = 0; i < NumberOfLinesBeforeCut; i++)
			{
				MovePaper();
			}
			CutPaper();
		}
		public override void PrintDocument<T>(T printData, SupportedDocumentsEnum supportedDocuments)
        {
            // Default is mapped to Generic.
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = Enums.SupportedDocumentsEnum.Generic;
            switch (supportedDocuments)
			{
				case SupportedDocumentsEnum.BoricaTransaction:
					// The explicit cast throws InvalidCastException when the transaction document
					// type is requested with data that is not a TransactionPrintData.
					var transactionPrintData = (TransactionPrintData)Convert.ChangeType(printData, typeof(T));
					_printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, transactionPrintData,
					   _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);
					break;
				default:
					_printTemplate = new PrintTemplateHelper(commandGenerator.VATGroups, printData,
					  _mandatoryProperty.TemplateСollection[supportedDocuments], commandGenerator.NonFiscalLineLenght);
					break;
			}
			Connect();

			if (!Initialize())
			{
				throw new CommandCanNotBeExcutedException(LastCommandResult, string.Join("\r\n", LastCommandResult.Status.Messages));
			}

			// Generic and transaction documents print only header and footer sections; no detail
			// or total lines are written.
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PreFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Header && x.PrintOrderEnum == PrintOrderEnum.PostFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PreFix))
			{
				WriteNonFiscalLine(item.Text);
			}
			foreach (var item in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Footer && x.PrintOrderEnum == PrintOrderEnum.PostFix))
			{
				WriteNonFiscalLine(item.Text);
			}

			for (var i = 0; i < NumberOfLinesBeforeCut; i++)
			{
				MovePaper();
			}
			CutPaper();
		}

		/// <summary>
		/// Disconnect logs and swallows Close failures, so Dispose does not throw because of them.
		/// </summary>
		public override void Dispose()
		{
			Disconnect();
			GC.SuppressFinalize(this);
		}

		protected virtual void Disconnect()
		{
			try
			{
				communicator.Close();
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
			}
		}

		protected virtual void Connect()
		{
			try
			{
				communicator.Open();
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
				throw new CommunicationException(Common.Enums.CommunicationStatusEnum.CanNotOpenPort, ex);
			}
		}
		protected virtual int ReadByte()
		{
			// The read runs under TimeoutHelper with CommunicationTimeout, and a read that throws
			// yields -1 instead of an exception. The second delegate reconnects by closing and
			// reopening the port, and a failed reopen becomes a CommunicationException with
			// CanNotOpenPort.
			if (!TimeoutHelper.TimeoutFunc(() =>
			{
				try
				{
					var response = communicator.ReadByte();
					return response;
				}
				catch
				{
					return -1;
				}

			},
			 CommunicationTimeout, out var resultBuffer,
			 () =>
			 {
				 try
				 {
					 Disconnect();
					 Connect();
				 }
				 catch (Exception)
				 {
					 throw new CommunicationException(Common.Enums.CommunicationStatusEnum.CanNotOpenPort);
				 }
			 })) 
			{
				// ThrowCommunicationException is false in this class, so a timed-out read returns
				// -1 unless a subclass overrides the property.
				if (ThrowCommunicationException)
				{
					throw new CommunicationException(Common.Enums.CommunicationStatusEnum.TimeOut);
				}
				return -1;
			}
			return resultBuffer;
		}
		protected virtual QueryPrinterResult QueryPrinter(byte[][] command, int extendedTimeOut = 0)
		{
			// The new event is never set, so the wait always runs the full 60 ms and each command
			// is preceded by that delay.
			using (var _commandLock = new ManualResetEvent(false))
			{
				_commandLock.WaitOne(TimeSpan.FromMilliseconds(60));
			}
			// Each inner array is written as its own chunk, in order. No reply is read and null is
			// returned, so callers get no status from the printer.
			foreach (var item in command)
			{
				communicator.Write(item);
			}
			return null;
		}

		protected void CutPaper()
		{
			if (HasCutter)
			{
				// The cut goes through QueryPrinter like any other command and gets the same 60 ms
				// pause.
				QueryPrinter(commandGenerator.CutPaper());
			}
		}
		/// <summary>
		/// Writes the raw bytes straight to the communicator without the pause used by
		/// QueryPrinter; StartedTask is called first with the Serial communication type.
		/// </summary>
		public void WriteCommand(byte[] command)
		{
			StartedTask<byte[]>("Write", command, Common.Enums.TypeCommunicationEnum.Serial);
			communicator.Write(command);
		}
		/// <summary>
		/// Each line is its own QueryPrinter call, so pauses add up: a 20-line receipt spends about
		/// 1.2 s in pauses alone, not counting feeds and the cut.
		/// </summary>
		protected virtual void WriteNonFiscalLine(string text = null)
		{
			QueryPrinter(commandGenerator.WriteNonFiscalLine(text));
		}
		protected virtual void MovePaper()
		{
			QueryPrinter(commandGenerator.MovePaper());
		}

		/// <summary>
		/// Writes every Detail line from the shared buffer in buffer order and echoes each one to
		/// debug output.
		/// </summary>
		protected virtual void AddTemplateItemToNonFiscalDocument<T>(T item) where T : class
		{
			foreach (var line in _printTemplate.BufferPrintableText.Where(x => x.SemanticLineEnum == SemanticLineEnum.Detail))
			{
				WriteNonFiscalLine(line.Text);
				Debug.WriteLine(line.Text);
			}
		}

		/// <summary>
		/// This method and the fiscal-only operations below throw NotSupportedException with the
		/// localized strNotSupportedFunction message.
		/// </summary>
		public override bool PrintDiagnostics() 
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction")); 
		}
		protected override ulong GetLastPrintedDocumentNumber()
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		/// <summary>
		/// Reprints the last non-fiscal receipt with its saved document type and returns a new
		/// empty FiscalResult instead of the reprint's own result.
		/// </summary>
		public override FiscalResult PrintDuplicate()
		{
			PrintNonFiscalReceipt(lastExtendedPrintData, lastTemplate);
			return new FiscalResult();
		}
		public override bool SetDateTime(DateTime? date = null)
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override DateTime GetDateTime()
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override FiscalResult PrintDailyReport(bool isZReport)
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override FiscalResult PrintRefund<T>(RefundData<T> refundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override string GetPrinterSerialNumber()
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override DateTime GetPrinterFirmwareDate()
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override string GetPrinterFirmwareRevision()
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override string GetPrinterFiscalMemoryNumber()
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override FiscalResult PrintSummaryMonthReport(DateTime startDate, DateTime endDate)
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override FiscalResult MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password)
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
		public override string[] GetJournal(DateTime startDate, DateTime endDate)
		{
			throw new NotSupportedException(LocalizationService.GetValue("strNotSupportedFunction"));
		}
	}
}
