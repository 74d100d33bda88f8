/*
 * Declares a parameterless exception type that carries no message or extra data.
 */
using System;

namespace PrinterService.Models.Exceptions
{
	class NotSetException : Exception
	{
		public NotSetException() { }
	}


}
