/*
 * Describes a variant with a code, a name, a Sort value, an optional date range, a master flag and
 * font formatting, and exposes the date range as a DateOnlyPeriod.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalbeno.Data.Models
{
    public partial class Variant
    {
        /// <summary>
        /// Rebuilt on each read from the nullable StartDate and EndDate, which are passed
        /// unchanged, so the period may lack a bound. The database mapping ignores it.
        /// </summary>
        [NotMapped]
        public DateOnlyPeriod Period => new DateOnlyPeriod(this.StartDate, this.EndDate);

        public int VariantId { get; set; }
        public string Code { get; set; }
        public string VariantName { get; set; }
        public string VariantDescription { get; set; }
        public int Sort { get; set; }
        public DateOnly? StartDate { get; set; }
        public DateOnly? EndDate { get; set; }
        public bool IsMaster { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }
        public string FontFormatXml { get; set; }
        public string FontFormatString { get; set; }
        public bool CheckOverlap { get; set; }

        public virtual ICollection<Activity> Activities { get; set; } = new List<Activity>();
        public virtual ICollection<ProjectTask> ProjectTasks { get; set; } = new List<ProjectTask>();
    }
}
