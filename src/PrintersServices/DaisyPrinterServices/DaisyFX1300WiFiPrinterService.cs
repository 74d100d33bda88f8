/*
 * Drives a Daisy FX1300 through a JSON request-and-reply API. For each operation the command
 * generator builds a JSON body, which is POSTed to "/Api"; the reply is read back and checked, and
 * an error flag raises an exception carrying a Bulgarian operator message. Every print, report and
 * number query calls Initialize before its main command. Initialize refreshes the cached serial
 * number, fiscal memory number and last document number, cancels any open document and resets the
 * device clock when it has drifted. Receipt results are built locally from LastDocNum + 1 and the
 * host clock, not from the print reply.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Models;
using static PrinterService.Models.DaisyECRJSON.DaisyCmdDataModel;
using CommandsEnum = PrinterService.Enums.CommandsEnum;
using PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators;
using PrinterService.Interfaces;
using System;
using System.Collections.Generic;
using System.Text.Json;
using PrinterService.Models.DaisyECRJSON;
using PrinterService.Helpers.SystemPrinters;
using PrinterService.BasePrinterServices;

namespace PrinterService.PrintersServices.DaisyPrinterServices
{
    class DaisyFX1300WiFiPrinterService : DaisyFiscalPrinterServices
    {
        /// <summary>
        /// The generator has to exist before the base constructor runs, so a static helper builds
        /// it from the communicator's connection type and the selected settings.
        /// </summary>
        public DaisyFX1300WiFiPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(InitCommandGenerator(communicator.ConnectionType, encoding, mandatoryProperty.selectedSettings), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        /// <summary>
        /// For DZTcpIpClientOrServer this builds the Wi-Fi generator, whose property generator
        /// carries the user number, user password and a fixed port path string. Any other
        /// connection type gets the plain FX1300 generator with no connection properties.
        /// </summary>
        private static IPrinterCommandsGenerator InitCommandGenerator(SupportedCommunicationEnum connectionType, EncodingEnum encoding, ISelectedSettingsPrintDevice selectedSettings)
        {
            switch (connectionType)
            {
                case SupportedCommunicationEnum.DZTcpIpClientOrServer:
                    {
                        return new DaisyFX1300WiFiPrinterCommandGenerator(new BasePropertyCommandGenerator(encoding, selectedSettings.SupportedCountriesEnum, VariosPropertyCommModel.InitProp(
                            selectedSettings.UserNumber, selectedSettings.UserPassword, "/dev/ttyS0")));
                    }
                default: return new DaisyFX1300PrinterCommandGenerator(new BasePropertyCommandGenerator(encoding, selectedSettings.SupportedCountriesEnum, null));
            }
        }

        /// <summary>
        /// Copied from the diagnostic info by Initialize; it stays null until Initialize has run
        /// once.
        /// </summary>
        private string FiscalSerNumber { get; set; }

        /// <summary>
        /// Copied from the FM field of the diagnostic info by Initialize; it stays null until
        /// Initialize has run.
        /// </summary>
        private string FiskMemNumber { get; set; }

        /// <summary>
        /// Last document number reported at the latest Initialize. Receipt, refund and duplicate
        /// results report this value plus one, so 41 here gives ReceiptNumber 42.
        /// </summary>
        private int LastDocNum { get; set; }
        /// <summary>
        /// Runs a full Initialize before answering, so reading the number can also cancel an open
        /// document and reset the device clock.
        /// </summary>
        public override string GetPrinterFiscalMemoryNumber()
        {
            Initialize();
            return FiskMemNumber;
        }

        /// <summary>
        /// Runs a full Initialize first, with the same side effects as the fiscal memory query.
        /// </summary>
        public override string GetPrinterSerialNumber()
        {
            Initialize();
            return FiscalSerNumber;
        }

        /// <summary>
        /// Sends the fiscal cancel first and then the service-document close. Each goes through
        /// CommandCommunicator, so an error reply to the first throws before the second is sent.
        /// </summary>
        protected override void CancelDocuments()
        {
            CancelFiscalDocument();
            CloseNonFiscalDocument();
        }

        /// <summary>
        /// Closes the non-fiscal (service) document with a single JSON command; an error reply
        /// throws from DecompResponceError.
        /// </summary>
        protected override void CloseNonFiscalDocument()
        {
            CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.FDEndServiceDoc);
        }

        /// <summary>
        /// Cancels the open fiscal receipt with a single JSON command; an error reply throws from
        /// DecompResponceError.
        /// </summary>
        protected override void CancelFiscalDocument()
        {
            CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.FDCancelRcp);
        }

        protected override bool Initialize()
        {
            // One InitializeInfo request returns several device answers in a single reply, and the
            // code below reads them by position.
            var responce = CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.InitializeInfo);
            
            var resultObj = JsonSerializer.Deserialize<PrinterService.Models.Daysi.DaisyECRJSONResponce.Root>(responce);
            // The parsing relies on this order in COMPortMsgList: index 0 is the status, 1 the
            // diagnostic info, 2 the device date and time, 3 the last document number. A reply
            // with fewer than four entries throws ArgumentOutOfRangeException.
            var status = JsonSerializer.Deserialize<FDStatus>(resultObj.WebSrvCmd.Cmd.COMPortMsgList[0].ResCommand.CmdData.ToString());
            var fDDiagnosticInfo = JsonSerializer.Deserialize<FDDiagnosticInfo>(resultObj.WebSrvCmd.Cmd.COMPortMsgList[1].ResCommand.CmdData.ToString());
            var fdGetDateTime = JsonSerializer.Deserialize<FDGetDateTime>(resultObj.WebSrvCmd.Cmd.COMPortMsgList[2].ResCommand.CmdData.ToString());
            var fDLastDocNo = JsonSerializer.Deserialize<FDLastDocNo>(resultObj.WebSrvCmd.Cmd.COMPortMsgList[3].ResCommand.CmdData.ToString());

            FiscalSerNumber = fDDiagnosticInfo.SerNum;
            LastDocNum = fDLastDocNo.DocNo;
            FiskMemNumber = fDDiagnosticInfo.FM;

            // Packs the six status bytes into one 64-bit value, with two zero bytes on top.
            // BitConverter uses the host byte order, so on a little-endian host StatusByte0 is the
            // lowest byte. Convert.ToByte throws OverflowException for any status value above 255.
            DaisyFiscalStatusObject statusObj = new DaisyFiscalStatusObject(BitConverter.ToUInt64(new byte[] { Convert.ToByte(status.StatusByte0), 
                                                 Convert.ToByte(status.StatusByte1), Convert.ToByte(status.StatusByte2), Convert.ToByte(status.StatusByte3), 
                                                 Convert.ToByte(status.StatusByte4), Convert.ToByte(status.StatusByte5), 0, 0 }, 0));

            // A document left open on the device is cancelled first, so that the command that
            // follows Initialize does not run inside it.
            if (statusObj.HasOpennedDocument)
            {
                CancelDocuments();
            }

            //local time setting 
            SynchronizeTime(fdGetDateTime.Date);

            var responce2 = commandGenerator.GenericPrinterCommand(CommandsEnum.DaisyJSONCommandsEnum.InitFDDiagnosticInfo, fDDiagnosticInfo)[0];
            // Returns true on every path; failures reach the caller as exceptions from
            // deserialization or CommandCommunicator.
            return true;
        }
        /// <summary>
        /// Sends FDSetDateTime only when device time and host time differ by more than 300 seconds
        /// in either direction. For example, a device at 10:00:00 and a host at 10:06:00 give -360
        /// s; the absolute value 360 is over 300, so the clock is set. The int cast drops
        /// fractions, so 300.9 s counts as 300 and sends nothing. Convert.ToDateTime parses with
        /// the current culture and throws FormatException when the device date does not fit it.
        /// </summary>
        private void SynchronizeTime(string fiscalDate)
        {
            var deviceDate = Convert.ToDateTime(fiscalDate);
            var now = DateTime.Now;
            var interval = Convert.ToDateTime(fiscalDate) - DateTime.Now;
            var intervSecInt = (int)interval.TotalSeconds;
            if (Math.Abs(intervSecInt) > 300)
            {
                var test = CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.FDSetDateTime);
            }
        }
        /// <summary>
        /// Initialize runs before the template is built. The template always comes from the
        /// NonFiscalReceipt entry, and only its buffered text is sent to the device.
        /// </summary>
        public override FiscalResult PrintNonFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocumentsEnum = SupportedDocumentsEnum.Default)
        {
            this.Initialize();
            // The as cast gives null when T is not ItemPrintData, so for other item types the
            // template helper receives null data.
            this._printTemplate = new PrintTemplateHelper(this.commandGenerator.VATGroups, printData as PrintData<ItemPrintData>, this._mandatoryProperty.TemplateСollection[SupportedDocumentsEnum.NonFiscalReceipt], this.commandGenerator.NonFiscalLineLenght);
            var responce = CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.PrintNonFiscalReceipt, _printTemplate.BufferPrintableText);

            // Number and time are computed locally. If LastDocNum is int.MaxValue, the unchecked +
            // 1 wraps negative and Convert.ToUInt64 throws OverflowException.
            return new FiscalResult() { ReceiptNumber = Convert.ToUInt64(LastDocNum + 1), TotalReceipt = printData.TotalAmount, DocumentDateTime = DateTime.Now };
        }
        public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments)
        {
            // Default maps to FiscalReceipt, so the template lookup uses a concrete document type.
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = SupportedDocumentsEnum.FiscalReceipt;
            // The template is built before Initialize, so a failure here stops the call before any
            // device traffic. The purchase command below is given printData itself, not the
            // template text.
            this._printTemplate = new PrintTemplateHelper(this.commandGenerator.VATGroups, printData as PrintData<ItemPrintData>, this._mandatoryProperty.TemplateСollection[supportedDocuments], this.commandGenerator.NonFiscalLineLenght);
            this.Initialize();
            var responce = CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.PurchaseFiscalReceipt, printData);
            return new FiscalResult() { ReceiptNumber = Convert.ToUInt64(LastDocNum + 1), TotalReceipt = printData.TotalAmount, DocumentDateTime = DateTime.Now };
        }
        /// <summary>
        /// Prints arbitrary text as a non-fiscal receipt with a fixed line width of 28. A Borica
        /// transaction gets its own template data. Every other document type is filled from
        /// printData.
        /// </summary>
        public override void PrintDocument<T>(T printData, SupportedDocumentsEnum supportedDocuments)
        {
            // Default maps to NonFiscalReceipt, and that type selects the template through the
            // default branch.
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = SupportedDocumentsEnum.NonFiscalReceipt;
            switch (supportedDocuments)
            {
                case SupportedDocumentsEnum.BoricaTransaction:
                    // printData is cast to TransactionPrintData, which throws InvalidCastException
                    // when the object passed in is not one.
                    var bTransaction = (TransactionPrintData)Convert.ChangeType(printData, typeof(T));
                    this._printTemplate = new PrintTemplateHelper(this.commandGenerator.VATGroups, bTransaction, this._mandatoryProperty.TemplateСollection[supportedDocuments], 28);
                    break;

                default:
                    this._printTemplate = new PrintTemplateHelper(this.commandGenerator.VATGroups, printData, this._mandatoryProperty.TemplateСollection[supportedDocuments], 28);
                    break;
            }
            // Initialize runs after the template is built, so a template failure sends nothing to
            // the device.
            this.Initialize();
           var responce= CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.PrintNonFiscalReceipt, _printTemplate.BufferPrintableText);
        }

        public override FiscalResult PrintRefund<T>(RefundData<T> refundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            // Default maps to Refund for the template lookup; the refund command below sends
            // refundData itself.
            if (supportedDocuments == SupportedDocumentsEnum.Default) supportedDocuments = SupportedDocumentsEnum.Refund;
            // The as cast gives null when refundData is not a PrintData<ItemPrintData>, so the
            // template helper then receives null.
            this._printTemplate = new PrintTemplateHelper(this.commandGenerator.VATGroups, refundData as PrintData<ItemPrintData>, this._mandatoryProperty.TemplateСollection[supportedDocuments], this.commandGenerator.NonFiscalLineLenght);
            this.Initialize();
            var responce = CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.RefoundFiscalReceipt, refundData);
            return new FiscalResult() { ReceiptNumber = Convert.ToUInt64(LastDocNum + 1), TotalReceipt = refundData.TotalAmount, DocumentDateTime = DateTime.Now };
        }

        /// <summary>
        /// Deserializes the JSON reply and throws CommandCanNotBeExcutedException when HasErr is
        /// set. Result code "25" is exempt and passes without an exception, as does any reply
        /// without the error flag.
        /// </summary>
        public void DecompResponceError(byte[] responce)
        {
            var resultObj = JsonSerializer.Deserialize<PrinterService.Models.Daysi.DaisyECRJSONResponce.Root>(responce);
            if (resultObj.WebSrvCmd.HasErr && resultObj.WebSrvCmd.Res != "25")
            {
                throw new Models.Exceptions.CommandCanNotBeExcutedException(GetErrorMessage(resultObj.WebSrvCmd.Res));
            }
        }
        /// <summary>
        /// Maps a device result code to a Bulgarian operator message. Any unlisted code, such as
        /// "2" or "17", is returned unchanged as the message.
        /// </summary>
        private string GetErrorMessage(string errorCode)
        {
            switch (errorCode)
            {
                case "1":
                    return "ПРЕПЪЛВАНЕ - Въпросната операция ще доведе до препълване. Натиснете C и пуснете всички отчети с нулиране.";
                case "3":
                    return "ПРЕПЪЛНЕН БОН - Нямате право на повече продажби в този бон. Натиснете C и приключете бележката.";
                case "4":
                    return "ПРЕП.БРОЙ ПЛ. - Нямате право на повече плащания в този бон. Натиснете C и приключете бележката.";
                case "5":
                    return "НУЛЕВА СУМА - Опит за извършване на нулева транзакция. Натиснете C и приключете бележката.";
                case "6":
                    return "ЗАПОЧНАТО ПЛ. - Опит за извършване на продажба, след като е започнато плащане. Натиснете C и приключете бележката.";
                case "7":
                    return "ЗАБР.ОПЕРАЦИЯ - Нямате право на такава операция. Натиснете C и приключете бележката.";
                case "8":
                    return "ЗАБР.ДАН.ГРУПА - Забранена за продажби дан. група. Натиснете C и направете. Продажба по програмирана дан. гр.";
                case "9":
                    return "ГР.ДИАПАЗОН Ф‐РА - Опит за издаване на разширена клиентска бележка (фактура) без въведен диапазон. Натиснете C Виж системни параметри.";
                case "10":
                    return "НЕКОРЕКТНА ДАТА - Въвеждане на неправилна дата. Натиснете C и сверете датата си.";
                case "11":
                    return "МНОГО ТОЧКИ - Въвеждане на повече от една десетична точка. Натиснете C – виж системни параметри.";
                case "12":
                    return "Въвеждане на повече от един символ '+' или '‐'";
                case "13":
                    return "Символът '+' или '‐' не е в първа позиция";
                case "14":
                    return "РЕШЕН СИМВОЛ  Недопустим символ, напр. баркод, който съдържа не само цифри Натиснете C и въведете верни стойности";
                case "15":
                    return "МНОГО ДЕС.ЗНАЦИ  Повече от допустимия брой знаци след десетичната точка Натиснете C виж системен параметър 1";
                case "16":
                    return "МНОГО ЗНАЦИ  Въведени са повече от разрешения брой символи Натиснете C и въведете правилен брой символи";
                case "19":
                    return "ОТВОРЕН БОН - Има отворен бон. Натиснете C и приключете бона.";
                case "20":
                    return "ГРЕШЕН КЛАВИШ - В дадената ситуация не се обслужва натиснатия от Вас клавиш. Натиснете C и продължете работа.";
                case "21":
                    return "ГРЕШНА СТОЙНОСТ - Стойността е извън допустимите граници. Натиснете C и въведете стойност в допустимите граници.";
                case "22":
                    return "ЗАБР.ОПЕРАЦИЯ - Виж системен параметър. Натиснете C - виж системни параметри.";
                case "23":
                    return "ЗАБРАНЕН ВОЙД - Опит за 'дълбок' войд след отстъпка/надбавка в/у междинна сума. Натиснете C и приключете бележката.";
                case "24":
                    return "ГР.ОПЕРАЦИЯ - Опит за 'дълбок' войд на несъществуваща транзакция. Натиснете C и приключете бона.";
                case "25":
                    return "ГР.ОПЕРАЦИЯ - Опит за извършване на плащане без да има продажби..";
                case "26":
                    return "НЯМА ЗАПАС - Опит за продажба на артикул с количество, надвишаващо запаса му. Натиснете C и виж запаса на този артикул.";
                case "27":
                    return "ГР.ОТГ.ВЕЗНА - Некоректна комуникация с електронна везна. Натиснете C и въведете верни стойности.";
                case "28":
                    return "НЯМА НАЛИЧНОСТ - Опит за продажба без наличност. Натиснете C и продължете работа.";
                case "30":
                    return "ПЪЛНА ФП - ФП е пълна. Не можете да продължите работа. Незабавно се обърнете към сервизен специалист.";
                case "41":
                    return "ГР. БАРКОД - Некоректен баркод (грешна контролна сума). Натиснете C и въведете верни данни.";
                case "42":
                    return "НУЛЕВ БАРКОД - Опит за продажба с нулев баркод (БК). Натиснете C и въведете баркод.";
                case "43":
                    return "ЗАБР.БАРКОД - Опит за програмиране с тегловен баркод. Натиснете C и продължете работа.";
                case "44":
                    return "НЕНАМЕРЕН БК - Опит за продажба с непрограмиран баркод. Натиснете C и програмирайте БК.";
                case "45":
                    return "ДУБЛИРАН БК - Опит за програмиране на вече съществуващ баркод. Натиснете C и програмирайте друг БК.";
                case "61":
                    return "**ПОВРЕДЕН КЛЕН  Опит за работа с КЛЕН, неотговарящ на изискванията Не може да продължите работа. Незабавно се обърнете към сервизен специалист ";
                case "66":
                    return "Въведена е грешна парола за Оператор. Необходимо е да се въведе правилна парола за съответния режим.";
                case "70":
                    return "НЯМА ФИСКАЛНА  !!! Не е открита ФП !!!! Не може да продължите работа. Незабавно се обърнете към сервизен специалист.";
                case "71":
                    return "ПОДМЯНА ФП  !!! Некоректни данни във ФП !!!! Не може да продължите работа. Незабавно се обърнете към сервизен специалист.";
                case "72":
                    return "ГР. ЗАПИС ФП  !!! Грешка при запис във ФП !!!! Не може да продължите работа. Незабавно се обърнете към сервизен специалист.";
                case "76":
                    return "ИНФОРМАЦИЯ НАП  Необходима е информация от сървъра на НАП. Не може да продължите работа. Незабавно се обърнете към сервизен специалист.";
                case "81":
                    return "ПРЕП.ДН.ОТЧЕТ  Дневният финансов отчет с нулиране и запис във фискалната памет е препълнен. Натиснете C и пуснете дневен финансов отчет с нулиране и запис във фискалната памет.";
                case "82":
                    return "ПРЕП.24 h  Не е пуснат дневен отчет. Натиснете C и пуснете дневен финансов отчет с нулиране и запис във фискалната памет.";
                case "83":
                    return "ПРЕП.ОПЕРАТОР  Отчетът по оператори е препълнен. Натиснете C и пуснете отчет по оператори в режим нулиране.";
                case "84":
                    return "ПРЕП. АРТ.  Отчетът по артикули е препълнен. Натиснете C и пуснете отчет по артикули в режим нулиране.";
                case "85":
                    return "ПРЕП. ПЕР. ОТЧЕТ  Периодичен отчет е препълнен. Натиснете C и пуснете периодичен отчет в режим нулиране.";
                case "90":
                    return "ПЕР.ОТЧЕТ  Не е нулиран периодичен отчет. Натиснете C и пуснете периодичен отчет в режим нулиране.";
                case "91":
                    return "ДН. ОТЧЕТ  Не е нулиран дневният финансов отчет с нулиране и запис във фискалната памет. Натиснете C и пуснете дневен финансов отчет с нулиране и запис във фискалната памет.";
                case "92":
                    return "ОПЕР. ОТЧЕТ  Не е нулиран отчетът по оператори. Натиснете C и пуснете отчет по оператори в режим нулиране.";
                case "93":
                    return "ОТЧЕТ АРТ.  Не е нулиран отчетът по артикули. Натиснете C и пуснете отчет по артикули в режим нулиране.";
                case "97":
                    return "ЗАБР.ПРОМЯНА  Не може да се препрограмира това поле. Натиснете C и пуснете дневен финансов отчет с нулиране.";
                case "98":
                    return "НЕИЗПРАТЕН ФБ  Не може да изпрати данни от ФБ към сървъра на НАП. Натиснете C и изчакайте поне 15 мин. да пристигне информация на сървъра и опитайте отново. Ако проблемът продължава, обърнете се към сервизен специалист.";
                case "102":
                    return "НЯМА МОДЕМ  Няма комуникация между ФУ и модема. Не може да продължите работа. Незабавно се обърнете към сервизен специалист.";
                case "107":
                    return "ЗАКЛ. SIM КАРТА  SIM картата на модема е заключена. Не може да продължите работа. Незабавно се обърнете към сервизен специалист.";
                case "108":
                    return "ГРЕШНА ПАРОЛА  Опит за въвеждане на грешна парола. Натиснете C и въведете правилна парола.";
                case "110":
                    return "ЗАБР.МЕНЮ  Менюто е блокирано. Натиснете C и въведете парола на Оператор.";
                case "111":
                    return "**КОМУН. ГР. НАП  Грешка при комуникация между ДТ и сървъра на НАП ";
                case "113":
                    return "НЕАКТИВЕН РЕЖИМ  Не може да продължите работа. Режимът не е активен.";
                case "117":
                    return " МОБ.ОПЕРАТОР ГР.Неуспешен опит за регистрация на модема в мрежата на мобилния оператор Натиснете C изчакайте, ако не започне работа, обърнете се към сервизен специалис";
                case "118":
                    return "ЗАБР.ОПЕРАЦИЯ  Операцията е забранена";
                case "120":
                    return "НЕВЪВЕДЕНО ПОЛЕ  Невъведена стойност в задължително поле Натиснете C и програмирайте стойността";
                case "123":
                    return "Повреден клен. Не може да продължите работа. Незабавно се обърнете към сервизен специалист.";
                case "124":
                    return "ПОДМЕНЕН КЛЕН - ФУ не разпознава поставения КЛЕН (КЛЕН‐ът е активиран на друго ФУ). Не може да продължите работа. Незабавно се обърнете към сервизен специалист.";
                case "125":
                    return "НЯМА КЛЕН - Ако ФУ е регистрирано, то не може да работи без КЛЕН. Не може да продължите работа. Незабавно се обърнете към сервизен специалист.";
                case "126":
                    return "ПЪЛЕН КЛЕН - КЛЕН е близо до препълване или препълнен. Трябва да се замени. Не може да продължите работа. Незабавно се обърнете към сервизен специалист.";
                default:
                    return errorCode;
            }
        }

        public override FiscalResult PrintDuplicate()
        {
            this.Initialize();
            // The result is built before the duplicate is sent, with LastDocNum + 1 and host time
            // and no total; an error reply throws, so this result is discarded.
            var fiscalResult = new FiscalResult() { ReceiptNumber = Convert.ToUInt64(LastDocNum + 1), DocumentDateTime = DateTime.Now };
            var responce = CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.FDPrintDuplicateRcp, 1);
            return fiscalResult;
        }

        /// <summary>
        /// Sends FDDailyRpt with argument 0 when isZReport is true and 3 otherwise. It always
        /// returns null, so callers receive no FiscalResult from a daily report.
        /// </summary>
        public override FiscalResult PrintDailyReport(bool isZReport)
        {
            this.Initialize();

            if (isZReport)
                CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.FDDailyRpt, 0);
            else
                CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum.FDDailyRpt, 3);
            return null;
        }
        /// <summary>
        /// The write and read run strictly in sequence: only the first command from the generator
        /// is POSTed to "/Api" with a JSON content type, and the next read is taken as its reply.
        /// The reply is checked for errors before it is returned as raw bytes.
        /// </summary>
        private byte[] CommandCommunicator<Value>(CommandsEnum.DaisyJSONCommandsEnum commandsEnum, Value value)
        {
            byte[] data = commandGenerator.GenericPrinterCommand(commandsEnum, value)[0];
            communicator.Write(Headers(), RequestMethodEnum.POST, "/Api", data, null);
            var responce = communicator.Read();
            DecompResponceError(responce);
            return responce;
        }

        /// <summary>
        /// Builds a new header dictionary on every call, holding only Content-Type
        /// application/json.
        /// </summary>
        private Dictionary<System.Net.HttpRequestHeader, string> Headers()
        {
            Dictionary<System.Net.HttpRequestHeader, string> directory = new Dictionary<System.Net.HttpRequestHeader, string>()
            {
                { System.Net.HttpRequestHeader.ContentType, "application/json" }
            };
            return directory;
        }

        /// <summary>
        /// The same as the generic overload, but it passes an empty string as the command value,
        /// for commands that take no data.
        /// </summary>
        private byte[] CommandCommunicator(CommandsEnum.DaisyJSONCommandsEnum commandsEnum)
        {
            byte[] data = commandGenerator.GenericPrinterCommand(commandsEnum, "")[0];
            communicator.Write(Headers(), RequestMethodEnum.POST, "/Api", data, null);
            var responce = communicator.Read();
            DecompResponceError(responce);
            return responce;
        }

    }
}
