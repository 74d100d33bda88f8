/*
 * Carries the operator number and password for a journal print request and validates both on
 * assignment.
 */
using System;
using System.Text.RegularExpressions;
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.Models
{
    public class JournalPrintData : IUserIdentification
    {
        private string userCode;
        private string userPassword;
        private PaperTypeEnum userPiperType;

        public string UserNumber
        {
            get
            {
                // A blank code reads as "1" and is written back to the field, then padded like any
                // other value, so the default reads as "0001".
                if (string.IsNullOrWhiteSpace(userCode))
                {
                    userCode = "1";
                }
                return userCode.ToString().PadLeft(4, '0');

            }
            set
            {
                if (userCode == value)
                    return;

                // Accepts one to four digits that are not all zeros: "0" and "0000" throw, while
                // "12" is stored and reads back as "0012".
                if (string.IsNullOrWhiteSpace(value.Trim('0')) || !Regex.IsMatch(value, "^[\\d]{1,4}$"))
                    throw new ArgumentOutOfRangeException(nameof(UserNumber));
                userCode = value;
            }
        }

        public string UserPassword
        {
            get
            {
                if (userPassword == null)
                {
                    userPassword = string.Empty;
                }
                return userPassword;
            }
            set
            {
                if (userPassword == value)
                    return;

                // Only one to six digits are accepted, so assigning an empty string throws unless
                // the field already holds one.
                if (!Regex.IsMatch(value, "^[0-9]{1,6}$"))
                    throw new ArgumentOutOfRangeException(nameof(UserPassword));
                userPassword = value;
            }
        }

    }
}
