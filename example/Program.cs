// The start: lists the models for this OS, or runs one job of a model on the stand-in device of its
// family (an OS printer prints through CUPS) and shows the result and what the device recorded.
using Common.Enums;
using Common.Interfaces;
using PrinterService;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Templates;
using Stubs.Devices;
using System;
using System.Globalization;
using System.Linq;

// With no argument, or with "list", this prints the name of each model in
// PrinterServices.SupportedPrinters and exits with 0. Any other first argument is read as a model
// name.
if (args.Length == 0 || args[0] == "list")
{
    foreach (var printer in PrinterServices.SupportedPrinters) Console.WriteLine(printer.Name);
    return 0;
}
// A blank name exits with 1 before any model lookup is tried.
if (string.IsNullOrWhiteSpace(args[0]))
{
    Console.Error.WriteLine("No model name given: run with \"list\" to see the models.");
    return 1;
}
// The optional second argument names the job. Without it, the job is "diagnostics".
string job = args.Length > 1 ? args[1] : "diagnostics";
// The name must match exactly, including case. With duplicates the first listed model wins, and no
// match exits with 1.
var configuration = PrinterServices.SupportedPrinters.FirstOrDefault(p => p.Name == args[0]);
if (configuration == null)
{
    Console.Error.WriteLine($"Unknown model \"{args[0]}\": run with \"list\" to see the models.");
    return 1;
}

// The optional third argument is an enum member name, so an alias such as "BG" gives Bulgaria.
// Enum.Parse is case-sensitive here and throws on an unknown name, which nothing below catches.
// Without the argument, the model's first country is used, or Bulgaria (value 0) when the model
// lists none.
var country = args.Length > 2 ? Enum.Parse<SupportedCountriesEnum>(args[2]) : configuration.SupportedCountryEnums.FirstOrDefault();
var settings = new SelectedSettingsDevice
{
    FiscalDevise = configuration.Name,
    PrinterName = configuration.Name,
    SupportedCountriesEnum = country,
    UserNumber = configuration.UserCode,
    UserPassword = configuration.UserPassword,
    UserName = "Operator 1",
    Language = new CultureInfo("bg"),
};
// This flag decides which service factory is used below and whether the CUPS hint is printed at
// the end.
bool osPrinter = configuration.МanufacturerInfo.Manufacturer == SupportedPrinterManufacturers.SystemPrinter;
var mandatory = new BaseFiscalPrintSettings(settings);
StandInDevice device = StandIns.For(configuration);
// Fiscal models are given Windows-1251 and all other models CP866.
var encoding = configuration.IsFiscal ? EncodingEnum.Windows1251 : EncodingEnum.CP866;
// The intervention callback prints the title and the messages joined by "; " and returns true.
// Warnings are dropped.
Func<string, string[], bool> intervention = (title, messages) => { Console.WriteLine($"{title}: {string.Join("; ", messages)}"); return true; };
Action<string, string[]> warning = (title, messages) => { };
using IPrinterService service = osPrinter
    ? PrinterServices.GetPrinterServices(mandatory, encoding, null, intervention, warning)
    : PrinterServices.GetFiscalDeviceServices(mandatory, encoding, device, intervention, warning);
// When the factory returns no service, the run ends with 1 before any job runs.
if (service == null)
{
    Console.Error.WriteLine($"No service for \"{configuration.Name}\".");
    return 1;
}

// The items use the country's first listed VAT group. A country with no entry falls back to group
// "1", letter "A", 20%.
var vat = PrinterServices.SupportedVATGroups.TryGetValue(country, out var groups) ? groups[0] : new VATModel("1", "A", 20m);
var receipt = new ExtendedPrintData<ItemPrintData> { UserNumber = configuration.UserCode, UserPassword = configuration.UserPassword, UserName = settings.UserName, OperationNumber = 1 };
receipt.Items.Add(new ItemPrintData { ItemID = 1, ItemName = "Coffee", Quantity = 2m, SinglePrice = 1.50m, VAT = vat });
receipt.Items.Add(new ItemPrintData { ItemID = 2, ItemName = "Croissant", Quantity = 1m, SinglePrice = 2.20m, VAT = vat });
// The cash payment takes receipt.Total as it stands at this point, so the items must be added
// first. An item added afterwards would not be covered by this payment.
receipt.TotalAmounts.Add(new TotalPrintHelper(receipt.Total, PaymentEnum.Cash));
receipt.DocumentName = "Delivery note";
receipt.DocumentNumber = "42";
// The refund points back to receipt "1", uses a fixed unique operation number and is dated at the
// current time.
var refund = new RefundData<ItemPrintData>(country) { UserNumber = configuration.UserCode, UserPassword = configuration.UserPassword, UserName = settings.UserName, OperationNumber = 1, ReceiptNumber = "1", ReceiptDate = DateTime.Now, UnicOperationNumber = "DT000001-0001-0000001", Reason = RefundReasonEnum.OperatorMistake };
refund.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 1m, SinglePrice = 1.50m, VAT = vat });
refund.TotalAmounts.Add(new TotalPrintHelper(refund.Total, PaymentEnum.Cash));
var report = new ReportPrintData<ItemPrintData> { UserNumber = configuration.UserCode, UserPassword = configuration.UserPassword, ReportName = "Sales" };
// The report lists the same item objects that the receipt holds.
report.Items.AddRange(receipt.Items);

object result;
try
{
    // Each job name maps to one service call. "report" and "document" go through Run so that their
    // arm yields "done", and "journal" turns a null journal into empty text. An unknown name
    // yields a message, and the run still ends with 0.
    result = job switch
    {
        "diagnostics" => service.PrintDiagnostics(),
        "date" => service.GetDateTime(),
        "setdate" => service.SetDateTime(DateTime.Now),
        "x" => service.PrintDailyReport(false),
        "z" => service.PrintDailyReport(true),
        "receipt" => service.PrintFiscalReceipt(receipt),
        "nonfiscal" => service.PrintNonFiscalReceipt(receipt),
        "refund" => service.PrintRefund(refund),
        "report" => Run(() => service.PrintReport(report)),
        "document" => Run(() => service.PrintDocument(receipt, SupportedDocumentsEnum.Generic)),
        "firmware" => $"{service.GetPrinterFirmwareDate()} {service.GetPrinterFirmwareRevision()}",
        "money-in" => service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, configuration.UserCode, configuration.UserPassword),
        "money-out" => service.MoneyTransfer(MoneyTransferEnum.CashOut, 5m, configuration.UserCode, configuration.UserPassword),
        "period" => service.PrintSummaryMonthReport(DateTime.Today.AddDays(-30), DateTime.Today),
        "journal" => string.Join(Environment.NewLine, service.GetJournal(DateTime.Today.AddDays(-1), DateTime.Today) ?? new string[0]),
        // The device duplicates its last document: the job prints the built-in receipt first.
        "duplicate" => ((Func<object>)(() => { if (configuration.IsFiscal) service.PrintFiscalReceipt(receipt); else service.PrintNonFiscalReceipt(receipt); return service.PrintDuplicate(); }))(),
        "serial" => service.GetPrinterSerialNumber(),
        "fm" => service.GetPrinterFiscalMemoryNumber(),
        _ => $"Unknown job \"{job}\".",
    };
}
catch (Exception e) when (e is NotSupportedException || e is NotImplementedException)
{
    // Only a refused operation (NotSupportedException or NotImplementedException) ends with exit
    // code 2. Any other exception goes uncaught and stops the program.
    Console.WriteLine($"Refused: {e.GetType().Name}: {e.Message}");
    return 2;
}
// A FiscalResult prints its device, fiscal memory, receipt number, total with two decimals and
// time. Any other result prints through string interpolation, so a null result prints as empty
// text.
Console.WriteLine(result is FiscalResult fiscal
    ? $"FiscalResult: device {fiscal.DeviceNumber}, FM {fiscal.FiscalMemoryNumber}, receipt {fiscal.ReceiptNumber}, total {fiscal.TotalReceipt:0.00}, at {fiscal.DocumentDateTime}"
    : $"Result: {result}");
// For a system printer, this prints an lpstat command that lists the completed jobs of that queue.
if (osPrinter)
    Console.WriteLine($"Sent as a PDF to the CUPS queue \"{configuration.Name}\": lpstat -W completed -o \"{configuration.Name}\"");
// The recorded lines are listed only when StandIns.For returned a device.
if (device != null)
{
    Console.WriteLine("Device recorded:");
    foreach (var line in device.Recorded) Console.WriteLine("  " + line);
}
return 0;

// Runs the action and returns "done", so the switch arm has a value even when the call itself
// gives no result.
static string Run(Action action)
{
    action();
    return "done";
}
