/*
 * Reads error codes from the response data bytes of a printer query. The first byte is exposed as
 * Error and the second as CommandError, and each is 0 when the data is too short to contain it.
 */
using System;
using System.Text;
using PrinterService.Interfaces;

namespace PrinterService.Models
{
	public class TremolQueryPrinterResult : QueryPrinterResult
	{
		internal TremolQueryPrinterResult(byte[][] command, byte[] response, byte[] responseData, IStatusObject status, IPrinterCommandsGenerator commandsGenerator) : base(command, response, responseData, status, commandsGenerator)
		{  }

		/// <summary>
		/// Код на синтактична грешка
		/// </summary>
		public override int Error
		{
			get
			{
				Int32 error = 0;
				if ((this.ResponseData != null) && (this.ResponseData.Length > 0))
				{
					var result = BitConverter.GetBytes((Int16) this.ResponseData[0]);
					// The text form of a byte always parses, so the code is simply the byte value
					// from 0 to 255; for example, byte 0x21 gives 33.
					Int32.TryParse(this.ResponseData[0].ToString(), out error);
				}
				return error;
			}
		}

		/// <summary>
		/// Код на команда, в която има грешка
		/// </summary>
		public int CommandError
		{
			get
			{
				Int32 error = 0;
				if (this.ResponseData != null && this.ResponseData.Length>1)
				{
					Int32.TryParse(this.ResponseData[1].ToString(), out error);
				}
				return error;
			}
		}
	}
}
