/*
 * Wraps one printer exchange: the command frames sent, the raw reply, its data part and a status
 * object. The constructor requires all five inputs. The data part is decoded on first use with the
 * command generator's encoding and separator into text fields, which the indexer and Error read.
 */
using PrinterService.Interfaces;
using System;
using System.Text;

namespace PrinterService.Models
{
    public class QueryPrinterResult
    {
        private string[] encodedResponseData;

        internal QueryPrinterResult(byte[][] command, byte[] response, byte[] responseData, Interfaces.IStatusObject status, IPrinterCommandsGenerator commandsGenerator)
        {
            // Each argument is checked in order, and a null throws NullReferenceException, so
            // every property is non-null after construction.
            Command = command ?? throw new NullReferenceException(nameof(command));
            Response = response ?? throw new NullReferenceException(nameof(response));
            ResponseData = responseData ?? throw new NullReferenceException(nameof(responseData));
            Status = status ?? throw new NullReferenceException(nameof(status));
            CommandsGenerator = commandsGenerator ?? throw new NullReferenceException("encoding");
        }

        /// <summary>
        /// Состояние 
        /// </summary>
        public IStatusObject Status { get; private set; }

        /// <summary>
        /// Обьект извлекающий команду 
        /// </summary>
        internal IPrinterCommandsGenerator CommandsGenerator { get; private set; }

        /// <summary>
        /// Команда
        /// </summary>
        public byte[][] Command { get; private set; }

        /// <summary>
        /// Ответ на комнаду - байты
        /// </summary>
        public byte[] Response { get; private set; }

        /// <summary>
        /// Закодированый ответ - байты
        /// </summary>
        public byte[] ResponseData { get; private set; }

        private string[] EncodedResponseData
        {
            get
            {
                if (encodedResponseData == null)
                {
                    // Falls back to an empty array when there is no encoding, so the indexer then
                    // returns an empty string for every index.
                    if (ResponseData == null || CommandsGenerator == null || CommandsGenerator.Encoding == null)
                    {
                        encodedResponseData = new string[0];
                    }
                    else
                    {
                        var wholeData = CommandsGenerator.Encoding.GetString(ResponseData, 0, ResponseData.Length);
                        if (CommandsGenerator.Separator != null)
                        {
                            // Decoded once and cached in encodedResponseData. With a separator the
                            // text is split into fields, so "12;ABC" split on ';' gives "12" and
                            // "ABC"; without one, the whole text is the single field.
                            encodedResponseData = CommandsGenerator.Encoding.GetString(ResponseData, 0, ResponseData.Length).Split(CommandsGenerator.Separator.Value);
                        }
                        else
                        {
                            encodedResponseData = new string[] { wholeData };
                        }
                    }
                }
                return encodedResponseData;
            }
        }

        public string this[int index]
        {
            get
            {
                // Indexes past the last field give an empty string instead of throwing.
                if (index >= EncodedResponseData.Length)
                    return string.Empty;

                return EncodedResponseData[index];
            }
        }

        public virtual int Error
        {
            get
            {
                // A negative number in the first field is treated as an error code and returned as
                // its magnitude: "-12" gives 12, while "5", "abc" or an empty field give 0.
                if (!string.IsNullOrEmpty(this[0]) && int.TryParse(this[0], out int result) && result < 0)
                {
                    return -1 * result;
                }

                return 0;
            }
        }
    }
}
