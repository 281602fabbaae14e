/*
 * Entity for a person's standing assignment to a role, with understudy and group positions, a
 * secrecy flag and an optional date window.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models
{
    public class BasicCast: IDateOnlyPeriod
	{
		/// <summary>
		/// Rebuilt on every read from the two nullable dates and not stored by EF Core; either
		/// bound can be null.
		/// </summary>
		[NotMapped]
		public DateOnlyPeriod Period => new(StartDate, EndDate);

		public int BasicCastId { get; set; }
		public int RoleId { get; set; }
		public int PersonId { get; set; }
		public byte UnderstudyPosition { get; set; }
		public short GroupPosition { get; set; }
		public bool IsSecret { get; set; }
		public string? Note { get; set; }
		public DateTime Lm { get; set; }
		public int? Um { get; set; }
		public DateTime Lc { get; set; }
		public int? Uc { get; set; }
		public DateOnly? StartDate { get; set; }
		public DateOnly? EndDate { get; set; }

		public virtual Person? Person { get; set; }
		public virtual Role Role { get; set; } = null!;
	}
}
