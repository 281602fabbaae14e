/*
 * XML form of a report profile. Name is an attribute of the root element, each filter list is a
 * wrapper element with one child per integer, and the single values are child elements. Single
 * values are nullable, matching the optional settings of the profile.
 */
using System;
using System.Xml.Serialization;

namespace Jalbeno.Dispo.PerformancePoints
{
	[XmlRoot("PerformancePointReportProfile")]
	public class PerformancePointReportProfileSerializableData
	{
		#region General Data

		[XmlAttribute("Name")]
		public string Name { get; set; }

		#endregion General Data

		#region FilterData

		/// <summary>
		/// Example: stages 3 and 5 serialize as
		/// &lt;Stages&gt;&lt;Stage&gt;3&lt;/Stage&gt;&lt;Stage&gt;5&lt;/Stage&gt;&lt;/Stages&gt;.
		/// </summary>
		[XmlArray("Stages"), XmlArrayItem("Stage")]
		public int[] Stages { get; set; }
		[XmlArray("ActivityTypes"), XmlArrayItem("ActivityType")]
		public int[] ActivityTypes { get; set; }
		[XmlArray("MainGenres"), XmlArrayItem("MainGenre")]
		public int[] MainGenres { get; set; }
		[XmlArray("Genres"), XmlArrayItem("Genre")]
		public int[] Genres { get; set; }

		// Persons
		[XmlArray("ContractTypes"), XmlArrayItem("ContractType")]
		public Int32[] ContractTypes { get; set; }
		[XmlElement("SalaryType")]
		public int? SalaryType { get; set; }

		// Project
		[XmlElement("AllocationGroup")]
		public int? AllocationGroup { get; set; }
		[XmlElement("BudgetItem")]
		public int? BudgetItem { get; set; }

		#endregion FilterData

		#region Tab2Data

		/// <summary>
		/// Nullable here, although the profile's CashValue is a plain Double.
		/// </summary>
		[XmlElement("CashValue")]
		public double? CashValue { get; set; }

		[XmlElement("Remarks")]
		public string Remarks { get; set; }

		#endregion Tab2Data
	}
}
