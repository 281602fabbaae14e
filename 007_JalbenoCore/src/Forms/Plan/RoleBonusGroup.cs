/*
 * Holds one group of bonus fee rows for the report, together with the key it was grouped by, a
 * title, the group's net bonus, sales tax and day fee sums, and its period.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Plan
{
    public class RoleBonusGroup
    {
        public object                GroupingKey     { get; set; }
        public string                Title           { get; set; }
        public IList<IRoleBonusFee>  Items           { get; set; }
        public Double                BonusSumGroup   { get; set; }
        public Double                SalesTaxSumGroup{ get; set; }
        public Double                DayFeeSumGroup  { get; set; }
        public Zeitraum              Period          { get; set; }
    }
}
