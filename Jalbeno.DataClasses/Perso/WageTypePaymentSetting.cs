using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A band of a report column's payout (hours from, to) paid under a wage type of its own.</summary>
    public class WageTypePaymentSetting
    {
        public double? PayoutValuesFrom { get; set; }
        public double? PayoutValuesTo { get; set; }
        public int? WageTypeId { get; set; }

        [XmlIgnore]
        public ts_DataWageType WageType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWageType_C, ts_DataWageType>(WageTypeId);
    }
}
