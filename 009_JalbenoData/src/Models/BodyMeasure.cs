/*
 * Entity for one body measurement definition within a category, with general and per-gender sort
 * orders, an optional gender filter and the recorded BodyMeasurementData hanging off it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Data.Models
{
	public class BodyMeasure
	{
		/// <summary>
		/// Derived on every read and not stored: GenderFilter true maps to Male, false to Female,
		/// and null to Undefined, so the nested ternary covers all three states of the nullable
		/// flag.
		/// </summary>
		[NotMapped]
		public ts_DataBodyMeasure.tsGender Gender => GenderFilter.HasValue ? GenderFilter.Value ? ts_DataBodyMeasure.tsGender.Male : ts_DataBodyMeasure.tsGender.Female : ts_DataBodyMeasure.tsGender.Undefined; 

		public int BodyMeasureId { get; set; }
		public int BodyMeasureCategoryId { get; set; }
		public int? Sort { get; set; }
		public string? Name { get; set; }
		public string? Description { get; set; }
		public bool? GenderFilter { get; set; }
		public int? JalbenoBodyMeasureId { get; set; }
		public int Module { get; set; }
		public DateTime Lm { get; set; }
		public int Um { get; set; }
		public DateTime Lc { get; set; }
		public int Uc { get; set; }
		public int? SortMale { get; set; }
		public int? SortFemale { get; set; }

		public virtual BodyMeasureCategory BodyMeasureCategory { get; set; } = null!;
		public virtual ICollection<BodyMeasurementData> BodyMeasurementData { get; set; } = new List<BodyMeasurementData>();
	}
}
