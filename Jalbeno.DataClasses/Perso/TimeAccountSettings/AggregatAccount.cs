using System;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>A member account of an aggregate account and the factor its value counts with.</summary>
    [Serializable]
    public class AggregatAccount
    {
        public int TimeAccountId { get; set; }
        public double Factor { get; set; } = 1;

        [XmlIgnore]
        public ts_DataTimeAccount Account => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);
    }
}
