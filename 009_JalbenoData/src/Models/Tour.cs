/*
 * Describes a tour with a title, a date range, optional start and end times, a status, a tour type
 * and a cost unit. It also has an owner group, an optional budget item, contact and payment
 * currency, and cancel and duty flags. Attachments come out through GetAttachments. The tour
 * gathers activity details, resource block periods, bonuses, contracts, costs and inventory items.
 */
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models {

	public class Tour : IHasGetAttachments<TourAttachment>
	{
		/// <summary>
		/// Returns the TourAttachments collection by reference, so changes to it show through.
		/// </summary>
		public IEnumerable<TourAttachment> GetAttachments() { return TourAttachments; }

		public int TourId { get; set; }

		public string Title { get; set; } = null!;

		public string? Description { get; set; }

		public int CostUnitId { get; set; }

		/// <summary>
		/// Start and End are dates only; any times are kept in the separate nullable StartTime and
		/// EndTime.
		/// </summary>
		public DateOnly Start { get; set; }

		public DateOnly End { get; set; }

		/// <summary>
		/// Status is a plain int, and this class applies no enum or range check to it.
		/// </summary>
		public int Status { get; set; }

		public DateOnly? LastExportDate { get; set; }

		public DateTime Lc { get; set; }

		public int Uc { get; set; }

		public DateTime Lm { get; set; }

		public int Um { get; set; }

		public string? Note { get; set; }

		public TimeOnly? StartTime { get; set; }

		public TimeOnly? EndTime { get; set; }

		public int TourTypeId { get; set; }

		public bool IsCanceled { get; set; }

		public int? ContactId { get; set; }

		public int? PaymentCurrencyId { get; set; }

		public int OwnerGroupId { get; set; }

		public bool IsDutyTour { get; set; }

		public int? BudgetItemId { get; set; }

		public virtual BudgetItem? BudgetItem { get; set; }

		public virtual CostUnit CostUnit { get; set; } = null!;

		public virtual OwnerGroup OwnerGroup { get; set; } = null!;

		public virtual Currency? PaymentCurrency { get; set; }

		public virtual ICollection<ActivityDetail> ActivityDetails { get; set; } = [];

		public virtual ICollection<ResourceBlockPeriod> ResourceBlockPeriods { get; set; } = [];

		public virtual ICollection<TourAttachment> TourAttachments { get; set; } = [];

		public virtual ICollection<ToursBonuse> ToursBonuses { get; set; } = [];

		public virtual ICollection<ToursContract> ToursContracts { get; set; } = [];

		public virtual ICollection<ToursCost> ToursCosts { get; set; } = [];

		public virtual ICollection<ToursInventoryItem> ToursInventoryItems { get; set; } = [];
	}
}
