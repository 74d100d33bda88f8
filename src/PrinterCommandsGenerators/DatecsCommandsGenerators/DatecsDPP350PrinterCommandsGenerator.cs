/*
 * Produces raw byte frames for a non-fiscal printer with 48-character lines. Each frame starts
 * with four header bytes, the last of which holds the payload length, followed by ESC or GS
 * sequences or text. Initialize chains the reset, encoding and clock frames. The other overrides
 * return frames for the caller to send in array order.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Helpers;
using PrinterService.Models;
using System;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsDPP350PrinterCommandsGenerator : DatecsNonFiscalPrinterCommandsGenerator
    {
        public DatecsDPP350PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        public override int LineLength => 48;

        protected override byte[] SetDefault()
        {
            return new byte[]
            {
                1, 2, 0, 2,
                ESC,      //Set Default
                0
            };
            
        }

        protected override byte[] SetEncoding()
        {
            return new byte[]
            {
                1, 2, 0, 3,
                ESC, (byte)'u', EncodingPresentation      //Set Encoding
            };
        }


        public override byte[][] GetStatusBytes()
        {
            return new byte[][]
            {
                //We are going to use GetStatus command because the DATECS command 
                //for reading the status has bigger timeout and the library we are using is pooling the read.
                new byte[] { 1, 4, 0x00, 0x00 } //GetStatus                
            };
        }

        /// <summary>
        /// Two frames both carry GS C and differ only in the second header byte.
        /// </summary>
        public override byte[][] GetDateTime()
        {
            return new byte[][]
            {
                new byte[]{ 1, 2, 0, 2, GS, (byte)'C'},
                new byte[]{ 1, 3, 0, 2, GS, (byte)'C'},

            };
        }


        public override byte[][] GetPrinterSerialNumber()
        {
            return new byte[][]
            {
                new byte[]{ 1, 2, 0, 2, ESC, (byte)'N'},
                new byte[]{ 1, 3, 0, 2, ESC, (byte)'N'},

            };
        }

        /// <summary>
        /// The length byte counts the encoded text plus the trailing line feed, so 10 text bytes
        /// give 11. Because the length is a single byte, the text must encode to at most 254 bytes.
        /// </summary>
        public override byte[][] WriteNonFiscalLine(string text)
        {
            byte[] textInBytes = Encoding.GetBytes(text);
            int msgLenght = textInBytes.Length + 1;
            byte[] headerBytes = new byte[] { 1, 2, 0, (byte)msgLenght };
            return new byte[][]
            {
                headerBytes.Merge(textInBytes).Merge(new byte[] { 10 })
            };
        }

        public override byte[][] MovePaper()
        {
            byte[] message = new byte[]
            {
                1, 2,
                0, 1, 10
            };
            return new byte[][]
            {
                message
            };
        }

        public override byte[][] PrintLogo()
        {
            byte[] goToNonFiscal = new byte[] { 1, 2,
                0, 3, GS, (byte)'/', 0 }; //Print Logo
            return new byte[][]
            {
                goToNonFiscal,

            };
        }

        /// <summary>
        /// The payload is GS c, then 17 characters of two-digit year, month, day, weekday, hour and
        /// minute separated by spaces, then a zero byte. That gives 2 + 17 + 1, the fixed length
        /// 20.
        /// </summary>
        public override byte[][] SetDateTime(DateTime dt, string format = null)
        {
            byte[] message = new byte[]
            {
                1, 2, 0, 20,
                GS, (byte)'c' //set date and time
            };

            return new byte[][]
            {
                message.Merge(Encoding.GetBytes($"{dt.CurrentCenturyYear().ToString("D2")} {dt.Month.ToString("D2")} {dt.Day.ToString("D2")} {dt.CurrentWeekDay().ToString("D2")} {dt.Hour.ToString("D2")} {dt.Minute.ToString("D2")}"))
                .Merge(new byte[1]) //add 0x00 on end
            };
        }

        /// <summary>
        /// The order is reset, then encoding, then the clock from local time at the moment of the
        /// call. Only the first, and only, frame of SetDateTime is taken.
        /// </summary>
        public override byte[][] Initialize()
        {
            return new byte[][]
            {
                SetDefault(),
                SetEncoding(),
                SetDateTime(DateTime.Now)[0]
            };
        }
    }
}
