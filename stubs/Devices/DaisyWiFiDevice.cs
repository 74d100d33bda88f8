// Stand-in for a Daisy FX 1300 Wi-Fi fiscal device behind its ECR web service (JSON posted to /Api on a
// DZ TCP/IP link): runs each ECR step of a request on its own clock, serial and FM numbers, document
// counter, open-receipt and open-service-document flags and last receipt, answers the envelope the
// service reads, and records what the device would print. The classic Daisy frames the service still
// sends (clock, diagnostics, firmware, money in/out, period report) run on the same state, through the
// Daisy table of DaisyDevice.
using Common.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace Stubs.Devices
{
    public class DaisyWiFiDevice : StandInDevice
    {
        public string SerialNumber { get; set; } = "DY000001";
        public string FiscalMemoryNumber { get; set; } = "36000001";
        public int OperatorPassword { get; set; } = 1;
        public bool FiscalReceiptOpen { get; set; }
        public bool ServiceDocumentOpen { get; set; }
        public int LastDocumentNumber { get; private set; }
        /// <summary>How far the device clock is off the host's.</summary>
        public TimeSpan ClockDrift { get; set; }

        decimal receiptTotal, receiptPaid, dayTotal;
        List<string> receipt = new List<string>(), lastReceipt;

        /// <summary>The link type that makes the service pick its JSON generator.</summary>
        public DaisyWiFiDevice() => ConnectionType = SupportedCommunicationEnum.DZTcpIpClientOrServer;

        /// <summary>
        /// Classic Daisy frames (01 len seq cmd data 05 bcc 03) the service still sends: read date 3E and
        /// set date 3D run on this device's clock; every other command goes to the classic Daisy table
        /// (diagnostics, firmware, money in/out, period report, non-fiscal text) on this device's state.
        /// </summary>
        protected override IEnumerable<byte[]> Answer(byte[] frame)
        {
            if (frame[3] != 0x3E && frame[3] != 0x3D)
            {
                yield return Classic(frame);
                yield break;
            }
            string data = Encoding.Latin1.GetString(frame, 4, Array.IndexOf(frame, (byte)0x05) - 4), reply = "";
            var status = Status();
            if (frame[3] == 0x3E)
                reply = (DateTime.Now + ClockDrift).ToString("dd-MM-yy HH:mm:ss", CultureInfo.InvariantCulture);
            else if (frame[3] == 0x3D)
            {
                if (DateTime.TryParseExact(data, new[] { "dd.MM.yy HH:mm:ss", "dd-MM-yy HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)) SetClock(date);
                else status[0] |= 0x21; // syntax error, general error
            }
            var answer = new List<byte> { 0x01, (byte)(0x20 + 11 + reply.Length), frame[2], frame[3] };
            answer.AddRange(Encoding.Latin1.GetBytes(reply));
            answer.Add(0x04);
            answer.AddRange(status);
            answer.Add(0x05);
            int sum = answer.Skip(1).Sum(b => b);
            answer.AddRange(sum.ToString("X4").Select(c => (byte)(0x30 + Convert.ToInt32(c.ToString(), 16))));
            answer.Add(0x03);
            yield return answer.ToArray();
        }

        readonly DaisyDevice classic = new DaisyDevice("FX1300") { Firmware = "ONL-4.01BG 15-03-2021 12:00" };

        byte[] Classic(byte[] frame)
        {
            (classic.SerialNumber, classic.FiscalMemoryNumber, classic.LastDocument) = (SerialNumber, FiscalMemoryNumber, LastDocumentNumber);
            (classic.FiscalReceiptOpen, classic.NonFiscalOpen, classic.Clock) = (FiscalReceiptOpen, ServiceDocumentOpen, DateTime.Now + ClockDrift);
            classic.Write(frame);
            (FiscalReceiptOpen, ServiceDocumentOpen, LastDocumentNumber) = (classic.FiscalReceiptOpen, classic.NonFiscalOpen, classic.LastDocument);
            Recorded.AddRange(classic.Recorded);
            classic.Recorded.Clear();
            return classic.Read();
        }

        byte[] Status() => new byte[] { 0, 0, (byte)((FiscalReceiptOpen ? 0x08 : 0) | (ServiceDocumentOpen ? 0x20 : 0)), 0, 0, 0 };

        public override void Write(Dictionary<HttpRequestHeader, string> headers, RequestMethodEnum method, string route, byte[] data = null, List<string> extraHeaders = null)
        {
            Read();
            var request = JsonNode.Parse(Encoding.Latin1.GetString(data))["WebSrvCmd"];
            var answers = new JsonArray();
            string res = "0";
            foreach (var step in request["Cmd"]["COMPortMsgList"].AsArray())
            {
                var cmd = step["ReqCommand"];
                string name = (string)cmd["Cmd"];
                var reply = new JsonObject();
                res = Step(name, cmd["CmdData"] as JsonObject ?? new JsonObject(), reply);
                var echo = (JsonObject)cmd.DeepClone();
                echo["SeqNo"] = answers.Count;
                answers.Add(new JsonObject
                {
                    ["Res"] = res, ["HasErr"] = res != "0", ["ReqCommand"] = echo,
                    ["ResCommand"] = new JsonObject
                    {
                        ["Cmd"] = name, ["CmdData"] = reply, ["IsValid"] = res == "0", ["IsPackedMsg"] = false, ["ErrorCode"] = int.Parse(res),
                        ["FDState"] = new JsonObject { ["NoExtDisplay"] = 1, ["FiscalRcpOpen"] = FiscalReceiptOpen ? 1 : 0, ["TaxRatesActive"] = 1, ["SerialActive"] = 1 },
                        ["SeqNo"] = answers.Count,
                    },
                });
                if (res != "0") break; // the device stops at the first step it refuses
            }
            var envelope = new JsonObject
            {
                ["WebSrvCmd"] = new JsonObject
                {
                    ["Res"] = res, ["HasErr"] = res != "0", ["CmdType"] = (string)request["CmdType"], ["CmdPWD"] = "",
                    ["Cmd"] = new JsonObject { ["Res"] = res, ["HasErr"] = res != "0", ["ComPortName"] = (string)request["Cmd"]["ComPortName"], ["COMPortMsgList"] = answers },
                },
            };
            Reply(Encoding.UTF8.GetBytes(envelope.ToJsonString()));
        }

        /// <summary>Runs one ECR step; returns the device's error code ("0" when done).</summary>
        string Step(string name, JsonObject data, JsonObject reply)
        {
            switch (name)
            {
                case "FDStatus":
                    var status = Status();
                    for (int i = 0; i < status.Length; i++) reply["StatusByte" + i] = status[i];
                    return "0";
                case "FDDiagnosticInfo":
                    // Firmware revision, date, time and checksum are fixed strings in this stub,
                    // whatever the device's state, where a real device reports its own.
                    reply["FirmwareRev"] = "ONL-4.01BG"; reply["FirmwareDate"] = "15-03-2021"; reply["FirmwareTime"] = "12:00"; reply["ChekSum"] = "A3F1";
                    reply["Sw"] = 0; reply["Country"] = 0; reply["SerNum"] = SerialNumber; reply["FM"] = FiscalMemoryNumber;
                    return "0";
                case "FDGetDateTime":
                    reply["Date"] = (DateTime.Now + ClockDrift).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    return "0";
                case "FDLastDocNo":
                    reply["DocNo"] = LastDocumentNumber;
                    return "0";
                case "FDSetDateTime":
                    SetClock(DateTime.ParseExact((string)data["Date"], "dd-MM-yy HH:mm:ss", CultureInfo.InvariantCulture));
                    return "0";
                case "FDStartFiscRcp":
                    if (FiscalReceiptOpen || ServiceDocumentOpen) return "19";
                    if ((int)data["Password"] != OperatorPassword) return "66";
                    FiscalReceiptOpen = true; receiptTotal = receiptPaid = 0;
                    receipt = new List<string> { (string)data["Refund"] == "R"
                        ? $"REFUND RECEIPT {data["UnicSaleNum"]} for {data["DocLink"]} of {data["DocLinkDT"]} reason {data["Reason"]}"
                        : $"FISCAL RECEIPT {data["UnicSaleNum"]} operator {data["Operator"]}" };
                    return "0";
                case "FDSaleItem":
                    if (!FiscalReceiptOpen) return "7";
                    if (receiptPaid > 0) return "6";
                    decimal price = (decimal)data["Price"], qty = (decimal)data["Qty"];
                    decimal line = qty * price * (100 + (decimal)data["Percent"]) / 100 + (decimal)data["Netto"];
                    receiptTotal += Math.Round(line, 2);
                    receipt.Add($"{(receipt[0].StartsWith("REFUND") ? "REFUND" : "SALE")} {data["Text1"]} {qty:0.###} x {Money(price)} {data["TaxGrp"]}");
                    return "0";
                case "FDSubTotal":
                    if (!FiscalReceiptOpen) return "7";
                    receiptTotal = Math.Round(receiptTotal * (100 + (decimal)data["Percent"]) / 100, 2);
                    receipt.Add($"SUBTOTAL {Money(receiptTotal)}");
                    return "0";
                case "FDTotalSum":
                    if (!FiscalReceiptOpen) return "7";
                    if (receiptTotal == 0) return "25";
                    receiptPaid += (decimal)data["AmountIn"];
                    receipt.Add($"PAYMENT {data["Payment"]} {Money((decimal)data["AmountIn"])}");
                    return "0";
                case "FDEndFiscRcp":
                    if (!FiscalReceiptOpen) return "7";
                    if (receiptPaid < receiptTotal) return "4";
                    FiscalReceiptOpen = false;
                    dayTotal += receipt[0].StartsWith("REFUND") ? -receiptTotal : receiptTotal;
                    receipt.Add($"TOTAL {Money(receiptTotal)} #{++LastDocumentNumber}");
                    Recorded.AddRange(receipt);
                    lastReceipt = receipt;
                    return "0";
                case "FDCancelRcp":
                    if (FiscalReceiptOpen) Recorded.Add("RECEIPT CANCELLED");
                    FiscalReceiptOpen = false;
                    return "0";
                case "FDStartServiceDoc":
                    if (FiscalReceiptOpen || ServiceDocumentOpen) return "19";
                    ServiceDocumentOpen = true;
                    Recorded.Add("SERVICE DOCUMENT");
                    return "0";
                case "FDPrintNonFiscalText":
                    if (!ServiceDocumentOpen) return "7";
                    Recorded.Add((string)data["Text"]);
                    return "0";
                case "FDEndServiceDoc":
                    if (ServiceDocumentOpen) Recorded.Add($"END SERVICE DOCUMENT #{++LastDocumentNumber}");
                    ServiceDocumentOpen = false;
                    return "0";
                case "FDDailyRpt":
                    if (FiscalReceiptOpen || ServiceDocumentOpen) return "19";
                    bool z = (int)data["Item"] == 0;
                    Recorded.Add($"{(z ? "Z" : "X")} REPORT total {Money(dayTotal)}{(z ? $" #{++LastDocumentNumber}" : "")}");
                    if (z) dayTotal = 0;
                    return "0";
                case "FDPrintDuplicateRcp":
                    if (lastReceipt == null) return "7";
                    Recorded.Add("DUPLICATE");
                    Recorded.AddRange(lastReceipt);
                    return "0";
                default:
                    return "7";
            }
        }

        void SetClock(DateTime date)
        {
            ClockDrift = date - DateTime.Now;
            Recorded.Add($"CLOCK SET {date:dd-MM-yy HH:mm:ss}");
        }

        static string Money(decimal amount) => amount.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
