/*
 * Describes a wage type with a number, a description, an optional category and an optional unit.
 * It lists the cash command rows and RapportColumn rows that refer to it.
 */
namespace Jalbeno.Data.Models
{
    public partial class WageType
    {
        public int WageTypeId { get; set; }
        public string WageTypeNo { get; set; }
        public string WageTypeDescription { get; set; }
        public int? WageTypeCategory { get; set; }
        public int Module { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }
        public int UsedInProgramFunctions { get; set; }
        public string InfoType { get; set; }
        public string Settings { get; set; }
        public int? UnitId { get; set; }

        /// <summary>
        /// UnitId resolves to a Currency row through this property.
        /// </summary>
        public virtual Currency Unit { get; set; }
        public virtual ICollection<CashCommandPos> CashCommandPos { get; set; } = new List<CashCommandPos>();
        public virtual ICollection<DutyCashCommandPo> DutyCashCommandPos { get; set; } = new List<DutyCashCommandPo>();
        /// <summary>
        /// RapportColumn refers to wage types through two separate relations. This collection and
        /// the next are their two ends, so a column may appear in either one.
        /// </summary>
        public virtual ICollection<RapportColumn> RapportColumnWageTypes { get; set; } = new List<RapportColumn>();
        public virtual ICollection<RapportColumn> RapportColumnXxPaymentWageTypes { get; set; } = new List<RapportColumn>();
    }
}
