/*
 * Adapts one cash command position to the matrix entry interface. The person comes from the
 * position's cash command, the activity from its first cast, the points from its quantity, and the
 * notes from the text after '|' in its description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.PerformancePoints
{
	public class CashCommandsPerformancePointMatrixData : IPerformancePointMatrixData
	{
		public CashCommandsPerformancePointMatrixData(ts_DataCashCommandPos position)
		{
			Person = position.CashCommand.Person;
			// Null when the position has no casts.
			Activity = position.Casts.Select(c => c.Cast.Activity).FirstOrDefault();
			Cast = position.Casts.Select(c => c.Cast).ToList();
			PerformancePoints = position.Quantity;
			m_noteLines = ExtractNoteLines(position.Description);
		}

		private readonly String[] m_noteLines;

		/// <summary>
		/// Yields null for a null or empty description, and the whole description as one line when
		/// it has no '|'.
		/// </summary>
		private String[] ExtractNoteLines(String description)
		{
			if (String.IsNullOrEmpty(description))
			{
				return null;
			}
			Int32 delimiterIndex = description.IndexOf('|');
			if (delimiterIndex < 0)
			{
				return new[] { description };
			}
			// Example: 'X | a;;b' gives ' a' and 'b'; empty pieces are dropped, but surrounding
			// spaces are kept.
			return description.Substring(delimiterIndex + 1).Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
		}

		#region IPerformancePointMatrixData Members

		public ts_DataPerson Person { get; set; }

		public ts_DataActivity Activity { get; set; }

		public List<ts_DataCast> Cast { get; set; }

		public double PerformancePoints { get; set; }

		public string GetNotes(string separator = "\r\n")
		{
			return m_noteLines.JoinToString(separator);
		}

		#endregion
	}
}
