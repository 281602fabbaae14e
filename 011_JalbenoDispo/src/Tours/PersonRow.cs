/*
 * Plain mutable data holder implementing IPersonRow: a personnel number plus the same tour, Sum,
 * cost center, cost unit and currency fields that CostCenterRow carries.
 */
namespace Jalbeno.Dispo.Tours
{
	using System;

	public class PersonRow : IPersonRow
	{
		public string PersonnelNumber { get; set; }

		public int TourId { get; set; }

		public string TourTitle { get; set; }

		public string TourDescription { get; set; }

		public DateTime TourStart { get; set; }

		public DateTime TourEnd { get; set; }

		public double Sum { get; set; }

		public string CostCenter { get; set; }

		public string CostUnit { get; set; }

		public string CurrencySymbol { get; set; }
	}
}
