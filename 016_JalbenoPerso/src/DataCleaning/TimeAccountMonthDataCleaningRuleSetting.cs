/*
 * Cutoff date and year-closed flag for the time-account month rule; no validation attributes
 * apply.
 */
using System;
using System.Xml.Serialization;
using Jalbeno.DataClasses.DataAnnotations;

namespace Jalbeno.Perso.DataCleaning
{
	[XmlRoot]
	public class TimeAccountMonthDataCleaningRuleSetting
	{
		public DateTime DateBefore { get; set; }

		public bool YearClosed { get; set; }
	}
}
