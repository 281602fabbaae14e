/*
 * Entity for a named budget period with a date range, optional prefix and closed flag, owning its
 * budgets and blocked budget items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models
{
	public class BudgetPeriod
	{
		/// <summary>
		/// Both dates are non-nullable here, so unlike the contract and cast periods this one
		/// always has two bounds; not stored by EF Core.
		/// </summary>
		[NotMapped]
		public DateOnlyPeriod Period => new(StartDate, EndDate);

		public int BudgetPeriodId { get; set; }
		public string Name { get; set; } = null!;
		public DateOnly StartDate { get; set; }
		public DateOnly EndDate { get; set; }
		public DateTime Lc { get; set; }
		public int Uc { get; set; }
		public DateTime Lm { get; set; }
		public int Um { get; set; }
		public string? Prefix { get; set; }
		public bool IsClosed { get; set; }

		public virtual ICollection<BlockedBudgetItem> BlockedBudgetItems { get; set; } = new List<BlockedBudgetItem>();
		public virtual ICollection<Budget> Budgets { get; set; } = new List<Budget>();
	}
}
