/*
 * Names a kind of year close with a DefaultNumberOfMonth and lists the YearClosePeriods and
 * TimeAccounts that use it. Both lists start empty.
 */
namespace Jalbeno.Data.Models
{
    public partial class YearCloseType
    {
        public int YearCloseTypeId { get; set; }
        public string Name { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }
        public int DefaultNumberOfMonth { get; set; }

        public virtual ICollection<TimeAccount> TimeAccounts { get; set; } = new List<TimeAccount>();
        public virtual ICollection<YearClosePeriod> YearClosePeriods { get; set; } = new List<YearClosePeriod>();
    }
}
