using System;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// Information zu einer Zulage-Position.
	/// </summary>
	public class DutyCashCommandPosInfo
	{
		/// <summary>
		/// Einsatzzeichen
		/// </summary>
		public string DutyMark { get; set; }

		/// <summary>
		/// Person
		/// </summary>
		public ts_DataPerson Person { get; set; }

		/// <summary>
		/// Datum
		/// </summary>
		public DateTime Date { get; set; }

		/// <summary>
		/// Zulagewert
		/// </summary>
		public double DutyValue { get; set; }
	}
}
