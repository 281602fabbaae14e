/*
 * Holds the outcome of checking cash commands: the commands that passed, those that failed (each
 * with its own list of error texts) and a success flag.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.CashCommand;

namespace Jalbeno.Dispo.PerformancePoints
{
	public class CashCommandValidationResult
	{
		public IEnumerable<ts_DataCashCommand> ValidCashCommands { get; set; }

		public IEnumerable<InvalidCashCommandData> InvalidCashCommands { get; set; }

		public Boolean Success { get; set; }
	}

	public class InvalidCashCommandData
	{
		public InvalidCashCommandData(ts_DataCashCommand cashCommand)
		{
			CashCommand = cashCommand;
			// Errors starts empty, so messages can be added right after construction.
			Errors = new List<String>();
		}

		public ts_DataCashCommand CashCommand { get; private set; }
		public List<String> Errors { get; private set; }
	}
}
