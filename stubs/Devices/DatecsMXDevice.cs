// Stand-in for a Datecs FP-700 MX / FT-100 MX fiscal device on its HTTP link (the JSON REST API under
// /api/v3): answers each route from its own clock, PIN, invoice counter, invoices by request id and day
// totals, and records what the device would print.
using Common.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Stubs.Devices
{
    public class DatecsMXDevice : StandInDevice
    {
        public string Pin { get; set; } = "0000";
        public string SerialNumber { get; set; } = "DT000001";
        /// <summary>Nine digits in front of the invoice counter in every invoice number (mtn).</summary>
        public string NumberPrefix { get; set; } = "123456789";
        /// <summary>Taken out, the device answers 1300 to the PIN and an error body to the other routes.</summary>
        public bool SecureElementInserted { get; set; } = true;
        public decimal VatRate { get; set; } = 16m;

        int counter, creditCount, paidInCount, paidOutCount;
        decimal sales, credits, paidIn, paidOut;
        readonly Dictionary<string, JsonObject> byRequestId = new Dictionary<string, JsonObject>();

        public DatecsMXDevice() => ConnectionType = SupportedCommunicationEnum.HTTP;

        /// <summary>The device speaks no byte protocol: a frame gets no answer.</summary>
        protected override IEnumerable<byte[]> Answer(byte[] data) => new byte[0][];

        public override void Write(Dictionary<HttpRequestHeader, string> headers, RequestMethodEnum method, string route, byte[] data = null, List<string> extraHeaders = null)
        {
            Read(); // an unread reply (free-text) does not survive the next request
            string body = data == null ? "" : Encoding.Latin1.GetString(data);
            string requestId = extraHeaders?.FirstOrDefault(h => h.StartsWith("RequestId:"))?.Substring(10);
            Reply(Encoding.UTF8.GetBytes(Route(method, route, body, requestId)));
        }

        string Route(RequestMethodEnum method, string route, string body, string requestId)
        {
            if (route == "/api/v3/pin")
                return !SecureElementInserted ? "1300" : body == Pin ? "100" : "2100";
            if (!SecureElementInserted)
                return Error("secureElement", "Secure Element card is not inserted.");
            if (method == RequestMethodEnum.Get && route == "/api/v3/status")
                return new JsonObject { ["DateTime"] = Now, ["deviceSerialNumber"] = SerialNumber, ["msn"] = SerialNumber, ["make"] = "Datecs", ["isPinRequired"] = true }.ToJsonString();
            if (method == RequestMethodEnum.Get && route.StartsWith("/api/v3/invoices/"))
                return byRequestId.TryGetValue(route.Substring(17), out var known) ? known.ToJsonString() : Error("requestId", "No invoice with this request id.");
            var request = body.Length > 0 ? JsonNode.Parse(body).AsObject() : new JsonObject();
            switch (route)
            {
                case "/api/v3/invoices":
                    var invoice = request["items"] != null ? Invoice(request) : Copy((string)request["relevantNumber"]);
                    if (invoice != null && requestId != null) byRequestId[requestId] = invoice;
                    return invoice?.ToJsonString() ?? Error("relevantNumber", "No such invoice.");
                case "/api/v3/cash-in-out":
                    decimal amount = (decimal)request["amount"];
                    bool isIn = (int)request["operationType"] == 0;
                    if (isIn) { paidInCount++; paidIn += amount; } else { paidOutCount++; paidOut += amount; }
                    Recorded.Add($"{(isIn ? "PAID IN" : "PAID OUT")} {Money(amount)}");
                    return new JsonObject { ["DateTime"] = Now, ["msn"] = SerialNumber, ["messages"] = "" }.ToJsonString();
                case "/api/v3/reports":
                    Recorded.Add($"REPORT {request["reportType"]} {request["startDate"]}..{request["endDate"]}");
                    return Report(request);
                case "/api/v3/free-text":
                    foreach (var line in request["lines"].AsArray()) Recorded.Add((string)line["value"]);
                    return "{}";
                default:
                    return Error("route", $"Unknown route {method} {route}.");
            }
        }

        JsonObject Invoice(JsonObject request)
        {
            // invoice type 0 sale, 1 credit note, 2 debit note; transaction type 0 normal, 1 pro-forma
            bool credit = (int)request["invoiceType"] == 1, proForma = (int)request["transactionType"] == 1;
            string mtn = NumberPrefix + (++counter).ToString("0000000");
            Recorded.Add((proForma ? "PRO-FORMA " : "") + (credit ? $"CREDIT NOTE {mtn} for {request["relevantNumber"]}" : $"INVOICE {mtn}"));
            decimal total = 0;
            foreach (var item in request["items"].AsArray())
            {
                decimal qty = (decimal)item["quantity"], price = (decimal)item["unitPrice"];
                decimal.TryParse((string)item["discount"], NumberStyles.Number, CultureInfo.InvariantCulture, out var discount);
                total += qty * price - discount;
                // Every line is printed with tax group A and its amount goes only into the rate-A
                // sales of the report; this stub never reads an item's tax class from the request,
                // unlike a real device, which splits totals by each item's group.
                Recorded.Add($"{(credit ? "REFUND" : "SALE")} {item["name"]} {qty:0.###} x {Money(price)} A");
            }
            foreach (var payment in request["payment"]?.AsArray() ?? new JsonArray())
                Recorded.Add($"PAYMENT {(int)payment["paymentType"]} {Money((decimal)payment["amount"])}");
            Recorded.Add($"TOTAL {Money(total)}");
            if (credit && !proForma) { creditCount++; credits += total; } else if (!proForma) sales += total;
            // In this stub the verification link is built on a fixed example host rather than on
            // the tax authority's verification service.
            return new JsonObject
            {
                ["DateTime"] = Now, ["mtn"] = mtn, ["relevantNumber"] = (string)request["relevantNumber"] ?? mtn,
                ["totalAmount"] = total, ["verificationUrl"] = "https://verify.example/" + mtn, ["msn"] = SerialNumber,
                ["totalItems"] = request["items"].AsArray().Count, ["messages"] = "", ["invoiceExtension"] = "",
            };
        }

        JsonObject Copy(string mtn)
        {
            var original = byRequestId.Values.FirstOrDefault(i => (string)i["mtn"] == mtn);
            if (original == null) return null;
            Recorded.Add($"COPY {mtn} {Money((decimal)original["totalAmount"])}");
            var copy = (JsonObject)original.DeepClone();
            copy["DateTime"] = Now;
            return copy;
        }

        string Report(JsonObject request)
        {
            decimal Net(decimal gross) => Math.Round(gross * 100 / (100 + VatRate), 2);
            var rates = new JsonArray();
            foreach (var (label, percent) in new[] { ("A", VatRate), ("B", 0m), ("C", 8m), ("D", 0m) })
            {
                decimal gross = label == "A" ? sales : 0;
                rates.Add(new JsonObject { ["lable"] = label, ["type"] = "", ["percent"] = percent, ["neto"] = Net(gross) , ["vat"] = gross - Net(gross) });
            }
            return new JsonObject
            {
                ["messages"] = "", ["startDate"] = (string)request["startDate"], ["endDate"] = (string)request["endDate"], ["TaxRates"] = rates,
                ["totalVat"] = sales - Net(sales), ["TotalFromSales"] = sales, ["totalVatStorno"] = credits - Net(credits), ["TotalFromSalesStorno"] = credits,
                ["receiptCount"] = counter - creditCount, ["discountCount"] = 0, ["discountValue"] = 0, ["currency"] = "KES",
                ["cash"] = sales - credits + paidIn - paidOut, ["paidInCount"] = paidInCount, ["paidInValue"] = paidIn,
                ["paidOutCount"] = paidOutCount, ["paidOutValue"] = paidOut,
            }.ToJsonString();
        }

        static string Error(string property, string error)
            => new JsonObject { ["message"] = "The request is invalid.", ["modelState"] = new JsonArray(new JsonObject { ["property"] = property, ["errors"] = new JsonArray(error) }) }.ToJsonString();

        static string Now => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        static string Money(decimal amount) => amount.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
