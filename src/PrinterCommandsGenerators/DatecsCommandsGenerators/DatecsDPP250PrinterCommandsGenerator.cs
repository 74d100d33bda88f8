/*
 * Builds raw byte frames for a non-fiscal printer with 32-character lines. Each frame starts with
 * 0x01, a second byte and 0x00, then a count of the bytes that follow, so changing a payload means
 * changing that count too. Text-carrying commands turn strings into bytes with the inherited
 * Encoding.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Helpers;
using PrinterService.Models;
using System;
using System.Text;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsDPP250PrinterCommandsGenerator : DatecsNonFiscalPrinterCommandsGenerator
    {
        public DatecsDPP250PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }

        public override int LineLength => 32;

        protected override byte[] SetDefault()
        {
            return new byte[] { 0x01, 0x02, 0x00, 0x02, 0x1B, 0x00 };
        }

        protected override byte[] SetEncoding()
        {
            return new byte[] { 0x01, 0x02, 0x00, 0x03, 0x1B, 0x75, EncodingPresentation };
        }

        public override byte[][] GetStatusBytes()
        {
            return new byte[][] { new byte[] { 0x01, 0x04, 0x00, 0x00 } };
        }
        public override byte[][] GetDateTime()
        {
            return new byte[][]
            {
                new byte[] { 0x01, 0x02, 0x00, 0x02, 0x1D, 0x43 },
                new byte[] { 0x01, 0x03, 0x00, 0x02, 0x1D, 0x43 },
            };
        }
        public override byte[][] GetPrinterSerialNumber()
        {
            return new byte[][]
            {
                new byte[] { 0x01, 0x02, 0x00, 0x02, 0x1B, 0x4E },
                new byte[] { 0x01, 0x03, 0x00, 0x02, 0x1B, 0x4E },
            };
        }

        public override byte[][] WriteNonFiscalLine(string text)
        {
            // Worked count: "ABC" encodes to three bytes, so len is 4 to cover the trailing 0x0A
            // line feed, giving 01 02 00 04 'A' 'B' 'C' 0A.
            byte[] line = Encoding.GetBytes(text);
            int len = line.Length + 1;

            return new byte[][] { new byte[] { 0x01, 0x02, 0x00, (byte)len }.Merge(line).Merge(new byte[] { 0x0A }) };
        }

        public override byte[][] MovePaper()
        {
            return new byte[][] { new byte[] { 0x01, 0x02, 0x00, 0x01, 0x0A } };
        }

        public override byte[][] PrintLogo()
        {
            return new byte[][]
            {
                new byte[] { 0x01, 0x02, 0x00, 0x03, 0x1D, 0x2F, 0x00 },
            };
        }

        /// <summary>
        /// The payload is 0x1D, 'c', six two-digit fields (year, month, day, weekday, hour, minute)
        /// with five spaces between them, and a closing 0x00: 2 + 17 + 1 = 20 bytes, matching the
        /// fixed 0x14 count only while every field formats to two digits.
        /// </summary>
        public override byte[][] SetDateTime(DateTime dt, string format = null)
        {
            return new byte[][]
            {
                new byte[] { 0x01, 0x02, 0x00, 0x14, 0x1D, (byte)'c' }.Merge(Encoding.GetBytes($"{dt.CurrentCenturyYear().ToString("D2")} {dt.Month.ToString("D2")} {dt.Day.ToString("D2")} {dt.CurrentWeekDay().ToString("D2")} {dt.Hour.ToString("D2")} {dt.Minute.ToString("D2")}")) .Merge(new byte[] { 0x00 }),
            };
        }

        /// <summary>
        /// Frames go out in this order: SetDefault's frame first, then SetEncoding's frame carrying
        /// EncodingPresentation.
        /// </summary>
        public override byte[][] Initialize()
        {
            return new byte[][]
            {
                SetDefault(),
                SetEncoding()
            };
        }
    }
}
