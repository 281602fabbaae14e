/*
 * Links one cost center to one owner group by their integer ids, and carries the matching
 * CostCenter and OwnerGroup objects plus the Lm, Um, Lc and Uc fields.
 */
using System;


namespace Jalbeno.Data.Models
{
    public class CostCenterOwnerGroup
    {
        public int CostCenterOwnerGroupId { get; set; }
        public int CostCenterId { get; set; }
        public int OwnerGroupId { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }

        public virtual CostCenter CostCenter { get; set; }
        public virtual OwnerGroup OwnerGroup { get; set; }
    }
}
