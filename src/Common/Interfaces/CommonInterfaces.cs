/*
 * Read-only contracts that the services share. IConfiguration is an empty marker for link
 * settings. ISupportedOS holds four OS flags, and IMerchant holds a merchant's text fields.
 * ITransactionPrintData describes a card transaction together with its merchant.
 * ICountryManufacturer sits in the Comon.Interfaces namespace, which is the namespace the
 * manufacturer markers import.
 */
using System;

namespace Common.Interfaces
{
    /// <summary>
    /// Settings of one link type.
    /// </summary>
    public interface IConfiguration { }

    public interface ISupportedOS
    {
        bool Windows { get; }
        bool Linux { get; }
        bool Android { get; }
        bool OSX { get; }
    }

    public interface IMerchant
    {
        string MerchantIdentification { get; }
        string MerchantPhone { get; }
        string MerchantPostCode { get; }
        string MerchantTitle { get; }
        string MerchantAddress { get; }
        string MerchantCity { get; }
        string MerchantName { get; }
    }

    /// <summary>
    /// The amounts are decimals, and the merchant is reached through IMerchant instead of through
    /// flat fields.
    /// </summary>
    public interface ITransactionPrintData
    {
        IMerchant Merchant { get; }
        decimal Amount { get; }
        decimal CashBack { get; }
        string TerminalIdentification { get; }
        string CardNumber { get; }
        string CardInterfaceText { get; }
        string TransactionTypeName { get; }
        string SignatureNeedText { get; }
        string PaymentSystem { get; }
        int TransactionNumber { get; }
        DateTime TransactionDateTime { get; }
        string ReferenceNumber { get; }
        string AutorizationCode { get; }
    }
}

namespace Comon.Interfaces
{
    public interface ICountryManufacturer { }
}
