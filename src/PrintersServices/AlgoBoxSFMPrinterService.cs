/*
 * Prints receipts and Z reports through a COM component created from a ProgID in the constructor.
 * It calls the component's methods by late-bound reflection instead of sending bytes through the
 * communicator. A receipt runs in a fixed order: write the item lines to a text file named after
 * the print date, have the component check its files, then have it sign the file. The component's
 * reply supplies the verification URL and the signature. Byte-level querying and the format limits
 * throw NotImplementedException.
 */
using Common.Exceptions;
using Common.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators;
using System.Linq;
using Common.Helpers;
using Common.Enums;

namespace PrinterService.PrintersServices
{
    internal class AlgoBoxSFMPrinterService : BasePrinterService
    {
        /// <summary>
        /// Folder for the receipt text files; CreateFileFolder creates it when absent and builds
        /// each file path inside it.
        /// </summary>
        const string path = @"C:\ProgramData\Telbebex\AlgoBox";
        private object inst;
        private string ipConnect;
        /// <summary>
        /// Receipt being printed, set at the start of PrintFiscalReceipt and then read by
        /// CreateFileFolder and FileItemAdd.
        /// </summary>
        private PrintData<ItemPrintData> _printData;
        private string FilePath = string.Empty;

        public override string[] DateTimeFormats => throw new NotImplementedException();

        public override int MaxResponseLength => throw new NotImplementedException();

        public override int MaxCommandLength => throw new NotImplementedException();

        public override int MaxCommandDataLength => throw new NotImplementedException();

        public AlgoBoxSFMPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) : base(new AlgoBoxSFMPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
            InitializeDLL();
        }

        /// <summary>
        /// Only a Z report reaches the component; an X report does nothing, and both paths return
        /// null rather than a FiscalResult.
        /// </summary>
        public override FiscalResult PrintDailyReport(bool isZReport)
        {
            string textReceipt = string.Empty;
            if (isZReport)
            {
                textReceipt = MakeZReport();
                // The reply must be exactly 40 characters; any other reply is treated as error
                // text and becomes the exception message.
                if (textReceipt.Length != 40)
                    throw new NotImplementedException(textReceipt);
                PayMemoryHelper.SaveReportSign(textReceipt);
            }
            return null;
        }

        private string MakeZReport()
        {
            int num = 1;
            string empty = "";
            // With late binding on a COM object, a ParameterModifier marks the by-reference
            // arguments; flagging index 2 lets MakeZReport write its reply back into obj[2].
            var p = new System.Reflection.ParameterModifier(5);
            p[2] = true;
            var modifiers = new System.Reflection.ParameterModifier[1] { p };
            var obj = new object[5] { ipConnect, num, empty, true, "" };
            var t = inst.GetType();
            t.InvokeMember("MakeZReport", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, inst,
                obj, modifiers, null, null);
            return (string)obj[2];
        }

        public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocumentsEnum)
        {
            // The cast only succeeds when T is ItemPrintData; any other item type throws
            // InvalidCastException here.
            _printData = (PrintData<ItemPrintData>)Convert.ChangeType(printData, typeof(PrintData<T>));
            // Checked before any file is written, so a due Z report blocks the sale without
            // touching the receipt folder; the message asks for Z reports because 24 hours have
            // passed since the last sale.
            if (PayMemoryHelper.IsNeedZReport())
            {
                throw new NotImplementedException("Έχουν περάσει 24 ώρες από την τελευταία πώληση, πρέπει να συμπληρωθούν Z αναφορές");
            }
            CreateFileFolder();
            FileItemAdd();
            CheckBoxSystemA();
            string textReceipt = Sign_();
            // The signed reply is space-separated: token 0 must be 40 characters, and tokens 1 to
            // 3 are joined into Signature, so a reply with fewer than four tokens fails when the
            // result is built.
            string[] resultData = textReceipt.Split(' ');

            if (resultData[0].Length != 40)
                throw new NotImplementedException(textReceipt);

            _printData.VerificationUrl = resultData[0];

            // The sale is stored only after the sign check passes and after VerificationUrl is
            // set, so the saved record carries the URL.
            PayMemoryHelper.AddItemsSale(_printData);
            return new FiscalResult()
            {
                TotalReceipt = printData.Total,
                DocumentDateTime = DateTime.Now,
                VerificationUrl = resultData[0],
                Signature = $"{resultData[1]} {resultData[2]} {resultData[3]}"
            };
        }

        private void InitializeDLL()
        {
            string progId = "AlgoDll.Box";
            // If the ProgID is not registered, GetTypeFromProgID returns null and CreateInstance
            // throws, so construction fails.
            Type objClassType = Type.GetTypeFromProgID(progId);
            inst = Activator.CreateInstance(objClassType);
            ipConnect = communicator.remote.ToString();
        }
        void CheckBoxSystemA()
        {
            int num = 1;
            string empty = "";
            var p = new System.Reflection.ParameterModifier(5);
            p[2] = true;
            var modifiers = new System.Reflection.ParameterModifier[1] { p };
            var obj = new object[5] { ipConnect, num, empty, true, "" };
            string progId = "AlgoDll.Box";
            Type objClassType = Type.GetTypeFromProgID(progId);
            var ret = objClassType.InvokeMember("CheckBoxSystemA",
                            ((System.Reflection.BindingFlags.InvokeMethod)), null /*binder*/,
                            inst, obj);
            var t = inst.GetType();
            t.InvokeMember("CheckBoxSystemA", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, inst,
                obj, modifiers, null, null);

            // The second call passes the by-reference modifier, so the component's status text
            // lands in obj[2]; anything but its OK text aborts the receipt before signing, with
            // that text as the message.
            if ((string)obj[2] != "Αρχεία ΟΚ")
                throw new NotImplementedException((string)obj[2]);
        }

        private void CreateFileFolder()
        {
            if (!Directory.Exists(path))
            {
                // Try to create the directory.
                DirectoryInfo di = Directory.CreateDirectory(path);
            }
            // The print date becomes the file name with colons replaced by underscores, giving
            // yyyy_MM_dd HH_mm_ss.txt; a null PrintDate yields a file named just .txt, and
            // receipts printed in the same second reuse one file.
            FilePath = @"C:\ProgramData\Telbebex\AlgoBox\" + _printData.PrintDate?.ToString("yyyy:MM:dd HH:mm:ss").Replace(":", "_") + ".txt";
            // Writing empty text creates the file if missing and empties an existing one.
            File.WriteAllText(FilePath, "");
        }

        private void FileItemAdd()
        {
            List<string> stringData = new List<string>();
            foreach (var item in _printData.Items)
            {
                var lef1 = $"{item.Quantity}x{StringHelper.numStrFormat(item.SinglePrice)}";
                var lef2 = $"{StringHelper.numStrFormat(item.Price)} {commandGenerator.VATGroups[item.VAT.Index]}";
                // Names shorter than 18 characters fill an 18-column field, and longer names leave
                // it blank. Each line aims at 40 columns: if lef2 is 6 characters, lef1 is padded
                // to 16, so 18 + 16 + 6 = 40. A lef2 longer than 22 characters makes PadRight
                // throw.
                if (item.ItemName.Length < 18)
                {

                    var add = item.ItemName.PadRight(18, ' ') + lef1.PadRight(22 - lef2.Length, ' ') + lef2 + "\n";
                    stringData.Add(add);
                }
                else
                {
                    var add = "".PadRight(18, ' ') + lef1.PadRight(22 - lef2.Length, ' ') + lef2 + "\n";
                    stringData.Add(add);
                }
            }
            stringData.Add("\n");
            // The total is right-aligned so that the label and the amount together fill 40
            // columns, matching the item lines.
            stringData.Add("Total".PadRight(40 - StringHelper.numStrFormat(_printData.Coast).Length, ' ') + StringHelper.numStrFormat(_printData.Coast));
            File.AppendAllText(FilePath, string.Join("", stringData.ToArray()));
        }

        private string Sign_()
        {
            int num = 1;
            string empty = "";
            
            // Index 3 is flagged by reference below, so the signed reply comes back in
            // objOpenArgs[3]; FilePath must already hold the written receipt.
            var objOpenArgs = new object[7] { ipConnect, FilePath, num, empty, true, "", false };
            var p = new System.Reflection.ParameterModifier(7);
            p[3] = true;
            var modifiers = new System.Reflection.ParameterModifier[1] { p };
            var t = inst.GetType();
            t.InvokeMember("Sign_",
                                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, inst,
                                objOpenArgs, modifiers, null, null);

            return (string)objOpenArgs[3];
        }

        protected override QueryPrinterResult QueryPrinter(byte[] command, int extendedTimeOut = 0)
        {
            throw new NotImplementedException();
        }
    }
}
