using Jalbeno.DataClasses.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>A rule of a time-account filter: shifts of the account are taken in or left out.</summary>
    [Serializable]
    public class TimeAccountFilterRule
    {
        public int TimeAccountId { get; set; }
        public Inclusion Inclusion { get; set; }
        [XmlIgnore]
        public ts_DataTimeAccount TimeAccount => TimeAccountId is int id && id != 0 ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(id) : null;
    }
}
