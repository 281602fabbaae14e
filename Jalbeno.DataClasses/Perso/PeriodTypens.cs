using System.Collections.Generic;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>Months and the kinds of month values (ZmType) a <see cref="TimeAccountFilter"/> reads in them.</summary>
    public class PeriodTypens
    {
        public PeriodMonth PeriodMonth { get; set; }
        public List<ts_DataTimeAccountMonthValue.eZmType> Type { get; set; } = new List<ts_DataTimeAccountMonthValue.eZmType>();
    }
}
