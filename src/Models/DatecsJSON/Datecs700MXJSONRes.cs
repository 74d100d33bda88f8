/*
 * Turns raw reply bytes from a Datecs 700MX device into typed objects. Each reader in
 * QueryJSON700MXResult passes the bytes through ByteArrayToStringHEX and then
 * CharacterSet.MessageASCIWithSpace to get JSON text, and parses that text with System.Text.Json
 * into one of the nested classes of Datecs700MXJSONRes. The report reader first probes the same
 * bytes as an error reply and throws when that probe returns a name. The error and refund readers
 * swallow parse failures, while the other readers let them reach the caller. No state is kept
 * between calls.
 */
using PrinterService.Enums.CommandsEnum;
using System;
using System.Collections.Generic;
using System.Text.Json;
using Common.Helpers;
using Common.Models;

namespace PrinterService.Models.DatecsJSON
{
    /// <summary>
    /// These classes only receive parsed replies. Under default System.Text.Json options, a
    /// property is filled only when a JSON key matches its name exactly, including case; otherwise
    /// it keeps its default value.
    /// </summary>
    public class Datecs700MXJSONRes
    {
#pragma warning disable CS1591 // Недостаточно комментариев в формате XML для открытого видимого типа или члена
        public class Invoice
        {
            /// <summary>
            /// DateTime properties are read from a JSON string and need an ISO 8601 form under
            /// default options. Any other text makes Deserialize throw.
            /// </summary>
            public DateTime DateTime { get; set; }

            public string invoiceExtension { get; set; }

            public string mtn { get; set; }

            public string verificationUrl { get; set; }

            public string messages { get; set; }

            public double totalAmount { get; set; }

            public int totalItems { get; set; }

            public string msn { get; set; }
        }

        /// <summary>
        /// Shape of a rejected request: a message plus a list of per-property validation entries.
        /// Only DeserializErrorResponce reads it.
        /// </summary>
        public class Error
        {
            public class ModelState
            {
                public string property { get; set; }
                public List<string> errors { get; set; }
            }

            public class Root
            {
                public string message { get; set; }
                public List<ModelState> modelState { get; set; }
            }
        }

        public class Status
        {
           
            public DateTime DateTime { get; set; }

            public string deviceSerialNumber { get; set; }

            public string hardwareVersion { get; set; }

            public bool isPinRequired { get; set; }

            public string make { get; set; }

            public string model { get; set; }

            public string msn { get; set; }

            //massStorageSerialNumber - Unique signed number of the mass storage ( present in the fiscal memory )
            //“massStorageSerialNumber”: [“002578”]
            public List<string> mssc { get; set; }

            public string protocolVersion { get; set; }

            public string secureElementVersion { get; set; }

            public string softwareVersion { get; set; }

            public List<string> supportedLanguages { get; set; }

            public string TIMS { get; set; }
        }

        public class InvoicesRequest
        {
            public DateTime DateTime { get; set; }
            public string relevantNumber { get; set; }

          
            public string invoiceExtension { get; set; }

            public string mtn { get; set; }

            public string verificationUrl { get; set; }

            public string messages { get; set; }

            public double totalAmount { get; set; }

            public int totalItems { get; set; }

            public string msn { get; set; }
        }
        public class CashInOutRequest
        {
            /// <summary>
            /// Unlike the other replies, this time is kept as raw text, so no date format is
            /// required for it.
            /// </summary>
            public string DateTime { get; set; }



            public string invoiceExtension { get; set; }

            public string messages { get; set; }

            public string msn { get; set; }
        }

        public class Reports
        {
            public class TaxRate
            {
                public string lable { get; set; }
                public string type { get; set; }
                public double percent { get; set; }
                public double neto { get; set; }
                public double vat { get; set; }
            }

            public class Root
            {
                public string messages { get; set; }
                public string startDate { get; set; }
                public string endDate { get; set; }
                public List<TaxRate> TaxRates { get; set; }
                /// <summary>
                /// Declared as List&lt;object&gt;, so System.Text.Json fills each element with a
                /// JsonElement; otherPayments works the same way, and callers must inspect those
                /// elements themselves.
                /// </summary>
                public List<object> TaxRatesStorno { get; set; }
                public double totalVat { get; set; }
                public double TotalFromSales { get; set; }
                public double totalVatStorno { get; set; }
                public double TotalFromSalesStorno { get; set; }
                public int receiptCount { get; set; }
                public int voidCount { get; set; }
                public double voidValue { get; set; }
                public int cancelReceiptCount { get; set; }
                public double cancelReceiptValue { get; set; }
                public int discountCount { get; set; }
                public double discountValue { get; set; }
                public string currency { get; set; }
                public double cash { get; set; }
                public int paidInCount { get; set; }
                public double paidInValue { get; set; }
                public int paidOutCount { get; set; }
                public double paidOutValue { get; set; }
                public List<object> otherPayments { get; set; }
            }
        }

        public class IvoceRefund
        {
            public DateTime DateTime { get; set; }
            public string invoiceExtension { get; set; }
            public string relevantNumber { get; set; }
            public string mtn { get; set; }
            public string verificationUrl { get; set; }
            public string messages { get; set; }
            public double totalAmount { get; set; }
            public string msn { get; set; }
        }
#pragma warning restore CS1591 // Недостаточно комментариев в формате XML для открытого видимого типа или члена
    }

    /// <summary>
    /// Stateless helpers. Each call decodes its byte array afresh, so the report reader decodes the
    /// same bytes twice.
    /// </summary>
    internal static class QueryJSON700MXResult
    {
        /// <summary>
        /// Parses the whole reply as an Invoice. Malformed JSON raises JsonException to the caller,
        /// and a literal null reply yields null.
        /// </summary>
        internal static Datecs700MXJSONRes.Invoice DeserializeInvoiceResponce(byte[] response)
        {
            string str = CharacterSet.MessageASCIWithSpace(response.ByteArrayToStringHEX());
            Datecs700MXJSONRes.Invoice responceObject = System.Text.Json.JsonSerializer.Deserialize<Datecs700MXJSONRes.Invoice>(str);            
            return responceObject;
        }
        /// <summary>
        /// Parses the full Status reply but returns only deviceSerialNumber; the other fields are
        /// dropped.
        /// </summary>
        internal static string DeserializeStatusDeviceSNResponce(byte[] responce)
        {
            string str = CharacterSet.MessageASCIWithSpace(responce.ByteArrayToStringHEX());
            Datecs700MXJSONRes.Status responceObject = System.Text.Json.JsonSerializer.Deserialize<Datecs700MXJSONRes.Status>(str);
            return responceObject.deviceSerialNumber;
        }
        /// <summary>
        /// Follows the same path as the invoice reader but targets InvoicesRequest, which also
        /// carries relevantNumber.
        /// </summary>
        internal static Datecs700MXJSONRes.InvoicesRequest DeserializeInvoicesRequestDeviceSNResponce(byte[] response)
        {
            string str = CharacterSet.MessageASCIWithSpace(response.ByteArrayToStringHEX());
            Datecs700MXJSONRes.InvoicesRequest responceObject = System.Text.Json.JsonSerializer.Deserialize<Datecs700MXJSONRes.InvoicesRequest>(str);
            return responceObject;
        }
        internal static Datecs700MXJSONRes.CashInOutRequest DeserializeRequestCashInOutResponce(byte[] response)
        {
            string str = CharacterSet.MessageASCIWithSpace(response.ByteArrayToStringHEX());
            Datecs700MXJSONRes.CashInOutRequest responceObject = System.Text.Json.JsonSerializer.Deserialize<Datecs700MXJSONRes.CashInOutRequest>(str);
            return responceObject;
        }
        /// <summary>
        /// The error probe runs first because an error reply is also valid JSON. Without the probe,
        /// it would parse into a mostly default Root with no exception.
        /// </summary>
        internal static Datecs700MXJSONRes.Reports.Root DeserializeRequestReportsResponce(byte[] response)
        {
            // This placeholder is replaced on success and is never returned on the error branch.
            Datecs700MXJSONRes.Reports.Root responceObject = new Datecs700MXJSONRes.Reports.Root();
            string error = DeserializErrorResponce(response);
            if (string.IsNullOrEmpty(error))
            {        
                string str = CharacterSet.MessageASCIWithSpace(response.ByteArrayToStringHEX());
                responceObject = System.Text.Json.JsonSerializer.Deserialize<Datecs700MXJSONRes.Reports.Root>(str);
            }
            else
                throw new Exception(error);
            return responceObject;
        }
        /// <summary>
        /// Returns the property name of the first modelState entry, not the message text. Example:
        /// {"message":"Invalid","modelState":[{"property":"startDate","errors":["bad"]}]} gives
        /// "startDate". An empty list gives an empty string. Any exception also gives an empty
        /// string, including invalid JSON and a reply with no modelState key, where the list is
        /// null and Count throws. Callers treat that empty string as no error.
        /// </summary>
        internal static string DeserializErrorResponce(byte[] response)
        {
            string str = CharacterSet.MessageASCIWithSpace(response.ByteArrayToStringHEX());
            try
            {
                // Before parsing, each slash followed by a double quote is replaced with a pipe;
                // the rest of the text is left unchanged.
                Datecs700MXJSONRes.Error.Root responceObject = System.Text.Json.JsonSerializer.Deserialize<Datecs700MXJSONRes.Error.Root>(str.Replace(@"/""","|"));
                if (responceObject.modelState.Count > 0)
                    return responceObject.modelState[0].property;
                else
                    return string.Empty;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Any parse failure is caught and reported as null, so callers must check for null rather
        /// than catch JsonException.
        /// </summary>
        internal static Datecs700MXJSONRes.IvoceRefund DeserializPrintRefundResponce(byte[] response)
        {
            string str = CharacterSet.MessageASCIWithSpace(response.ByteArrayToStringHEX());
            try
            {
                Datecs700MXJSONRes.IvoceRefund responceObject = System.Text.Json.JsonSerializer.Deserialize<Datecs700MXJSONRes.IvoceRefund>(str);
                return responceObject;
            }
            catch
            {
                return null;
            }
        }
    }
}
