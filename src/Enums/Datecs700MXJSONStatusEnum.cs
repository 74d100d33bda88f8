/*
 * Numeric status codes, each paired with a System.ComponentModel Description giving readable text
 * for that code. Members are not in value order, so code that walks them must not assume sorting.
 * An incoming number is matched by casting it to this int-backed enum, and a number without a
 * member stays unnamed.
 */
using System.ComponentModel;

namespace PrinterService.Enums
{
    public enum Datecs700MXJSONStatusEnum
    {
        /// <summary>
        /// 100 is the one code whose description reports success; every other member describes a
        /// failure or a missing requirement.
        /// </summary>
        [Description("This code indicates that the provided PIN code is correct.")]
        PINOK = 100,

        [Description("\tPIN code required. Credentials are invalid.")]
        PINCodeRequired = 1500,

        [Description("PIN code sent by the POS is invalid.")]
        PINnotOK = 2100,

        [Description("Secure Element card is not inserted in the FD smart card reader.")]
        SmartCardIsNotPresent = 1300,

        [Description("FD cannot connect to the Secure Element applet.")]
        SECommunicationFailed = 2220,

        [Description("Code sent by the POS are not defined.")]
        InvalidHScodeHs = 2310,

        /// <summary>
        /// 2800 to 2808 form a consecutive block of validation codes for request fields and item
        /// lists.
        /// </summary>
        [Description("A field is required (a mandatory invoice request field is missing).")]
        FieldRequired = 2800,

        [Description("The length of the field value is longer than expected.")]
        FieldValueTooLong = 2801,

        [Description("The length of the field value is shorter than expected.")]
        FieldValueTooShort = 2802,

        [Description("The length of the field value is shorter or longer than expected.")]
        InvalidVieldLength = 2803,

        [Description("A field value is out of expected range.")]
        FieldOutOfRange = 2804,

        [Description("A field contains an invalid value.")]
        InvalidFieldValue = 2805,

        [Description("The data format is invalid.")]
        InvalidDataFormat = 2806,

        [Description("The list of items or the list of hscode in the invoice request does not contain at least one element (item/hscode).")]
        ListTooShort = 2807,

        [Description("The list of items or the list of hscode in the invoice request exceeds the maximum allowed number of elements (items/hscode) or byte size.")]
        ListTooLong = 2808,

        [Description("Тhe device must be registered on the TIMS server.")]
        DeviceIsNotConfigured = 2900,
    }
}
