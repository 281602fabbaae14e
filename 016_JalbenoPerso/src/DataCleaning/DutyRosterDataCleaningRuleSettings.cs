/*
 * Settings for the duty-roster cleaning rule that can be serialised to XML. The attributes limit
 * the end date to 1900 through 3000 and the expired months to zero or more.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Jalbeno.DataClasses.DataAnnotations;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.DataCleaning
{
	[XmlRoot]
	public class DutyRosterDataCleaningRuleSettings
	{
		[DateRange("1900-01-01", "3000-12-31", "yyyy-MM-dd")]
		public DateTime EndDate { get; set; }

		[Range(0, int.MaxValue,
			ErrorMessageResourceType = typeof(Resources),
			ErrorMessageResourceName = nameof(Resources.DutyRosterDataCleaningRuleSettings_ExpiredMonths_RangeValidation))]
		public int ExpiredMonths { get; set; }

		public bool YearClosed { get; set; }
	}
}
