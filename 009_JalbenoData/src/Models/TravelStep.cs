/*
 * Describes one step of a travel with a step type, status, date range, optional times, origin and
 * destination text, booking and ticket data, and costs and daily costs. It also holds check-in and
 * check-out flags and optional apartment, invoice and invoice recipient links. ParentStepId lets a
 * step refer to another step by id. Attachments come out through GetAttachments, and Period wraps
 * the two dates.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Interfaces;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Data.Models  {

	public class TravelStep : IHasGetAttachments<TravelStepAttachment>
	{
		/// <summary>
		/// Returns the TravelStepAttachments collection by reference, so changes to it show
		/// through.
		/// </summary>
		public IEnumerable<TravelStepAttachment> GetAttachments() { return TravelStepAttachments; }
		/// <summary>
		/// Builds a new DateOnlyPeriod from Start and End on every read, and End may be null here;
		/// how a missing end is treated is up to DateOnlyPeriod. NotMapped keeps the property out
		/// of storage.
		/// </summary>
		[NotMapped] public DateOnlyPeriod Period { get { return new DateOnlyPeriod(Start, End); } }

		public int TravelStepId { get; set; }

		public int TravelId { get; set; }

		public int StepTypeId { get; set; }

		public DateOnly Start { get; set; }

		/// <summary>
		/// This is nullable, unlike Start, so a step may have a start date without an end date.
		/// </summary>
		public DateOnly? End { get; set; }

		public string? From { get; set; }

		public string? Destination { get; set; }

		public int? OrganisationId { get; set; }

		public int TravelStepStatusId { get; set; }

		public string? BookingNumber { get; set; }

		public string? TicketNumber { get; set; }

		public string? BookingName { get; set; }

		public decimal Costs { get; set; }

		public bool? PayedByTravler { get; set; }

		public string? Notes { get; set; }

		public string? Settings { get; set; }

		public int Sort { get; set; }

		public DateTime Lm { get; set; }

		public int Um { get; set; }

		public DateTime Lc { get; set; }

		public int Uc { get; set; }

		/// <summary>
		/// This is held only as an id, with no navigation to the parent step in this class.
		/// </summary>
		public int? ParentStepId { get; set; }

		public int? ApartmentId { get; set; }

		public DateTime? StartTime { get; set; }

		public DateTime? EndTime { get; set; }

		public string? FlightTrainNumber { get; set; }

		public decimal DailyCosts { get; set; }

		public bool IsCheckedin { get; set; }

		public bool IsCheckedout { get; set; }

		public int? InvoiceId { get; set; }

		public int? DifferentInvoiceRecipientId { get; set; }

		public virtual Location? Apartment { get; set; }

		public virtual Person? DifferentInvoiceRecipient { get; set; }

		public virtual Invoice? Invoice { get; set; }

		public virtual TravelStepType StepType { get; set; } = null!;

		public virtual Travel Travel { get; set; } = null!;

		public virtual TravelStepStatus TravelStepStatus { get; set; } = null!;

		public virtual ICollection<TravelStepAttachment> TravelStepAttachments { get; set; } = [];

		public virtual ICollection<TravelStepFieldData> TravelStepFieldData { get; set; } = [];
	}
}
