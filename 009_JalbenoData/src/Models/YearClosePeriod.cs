/*
 * Ties a department and a YearCloseType to a span given by StartYearMonth and EndYearMonth, with a
 * CloseState byte and the TimeAccountBudgets attached to that span.
 */
namespace Jalbeno.Data.Models
{
    public partial class YearClosePeriod
    {
        public int YearClosePeriodId { get; set; }
        public int DepartmentId { get; set; }
        public int StartYearMonth { get; set; }
        public int EndYearMonth { get; set; }
        public DateTime Lm { get; set; }
        public int? Um { get; set; }
        public DateTime Lc { get; set; }
        public int? Uc { get; set; }
        public int YearCloseTypeId { get; set; }
        public byte CloseState { get; set; }

        public virtual Department Department { get; set; }
        public virtual YearCloseType YearCloseType { get; set; }
        /// <summary>
        /// Starts empty on a new instance.
        /// </summary>
        public virtual ICollection<TimeAccountBudget> TimeAccountBudgets { get; set; } = new List<TimeAccountBudget>();
    }
}
