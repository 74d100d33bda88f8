/*
 * Interprets a printer's 64-bit status word and decides, for each command, whether the printer
 * state blocks it, warrants a warning or needs the user. Subclasses supply one rule table per
 * question. ChackState evaluates a table against the decoded States and turns each failed rule
 * into a localized message. Names, states and the error text are computed on first access and then
 * cached, so they reflect State as it was when first read.
 */
using Common.Helpers;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinterService.Models
{
	public abstract class BaseStatusObject<T, T1> : IStatusObject
		where T : struct
		where T1 : struct
	{
		string errorMessage;
		T[] states;
		IEnumerable<string> messages;
		protected bool? hasOpennedDocument;
		protected bool? printerHasFatalError;
		protected bool? hasLogicError;

		public abstract bool HasOpennedDocument { get; }
		public abstract bool HasSyntaxError { get; }

		/// <summary>
		/// Reads the first eight bytes in the machine's byte order; a response shorter than eight
		/// bytes makes BitConverter throw.
		/// </summary>
		protected BaseStatusObject(byte[] response) => State = BitConverter.ToUInt64(response, 0);
		protected BaseStatusObject(ulong state) => State = state;

		public ulong State { get; protected set; }
		public long Error { get; protected set; }
		public IEnumerable<string> Messages => messages ?? (messages = EnumHelper<T>.GetNames(State));
		public string ErrorMessage => errorMessage ?? (errorMessage = EnumHelper<T1>.GetErrorMessage(Error));
		public T[] States => states ?? (states = EnumHelper<T>.Split(State).ToArray());
		public virtual bool DailyReportNeeded => false;

		public bool CanExecuteCommand(PrinterCommandsEnum command, out string[] messages)
					=> ChackState(command, GetStopStateByCommand, out messages);

		public bool HasWarnings(PrinterCommandsEnum command, out string[] messages)
					=> !ChackState(command, GetWarnningState, out messages);

		public bool NeedUserInteraction(PrinterCommandsEnum command, out string[] messages)
					=> !ChackState(command, GetUserInteractionState, out messages);

		/// <summary>
		/// A rule with value true fails when its state is present, and a rule with value false
		/// fails when its state is absent. For example, rules {A:true, B:false} checked against
		/// States {A} yield two messages and return false.
		/// </summary>
		protected bool ChackState(PrinterCommandsEnum command, Func<PrinterCommandsEnum, Dictionary<T, bool>> stateByCommand, out string[] messages)
		{
			List<String> allStops = new List<String>();
			foreach (var item in stateByCommand(command))
			{
				if (item.Value)
				{
					if (States.Contains(item.Key)) allStops.Add(LocalizationService.GetValue(EnumHelper<T>.GetName(item.Key)));
				}
				else
				{
					if (!States.Contains(item.Key)) allStops.Add(LocalizationService.GetValue(EnumHelper<T>.GetName(item.Key)));
				}
			}
			messages = allStops.ToArray();
			return allStops.Count == 0;
		}

		protected abstract Dictionary<T, Boolean> GetStopStateByCommand(PrinterCommandsEnum command);
		protected abstract Dictionary<T, Boolean> GetWarnningState(PrinterCommandsEnum command);
		protected abstract Dictionary<T, bool> GetUserInteractionState(PrinterCommandsEnum command);
	}
}
