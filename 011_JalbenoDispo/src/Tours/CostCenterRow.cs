/*
 * Plain mutable data holder implementing ICostCenterRow, with one tour's id, title, description,
 * start and end, a Sum, cost center, cost unit and currency symbol.
 */
namespace Jalbeno.Dispo.Tours
{
	using System;

	public class CostCenterRow : ICostCenterRow
	{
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
