using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A rapport (time sheet layout) of contract types: its columns of time accounts (table Rapports).</summary>
    [ts_Table("RapportId", "Rapports", "Rapport")]
    public class ts_DataRapport : ts_DataBase
    {
        private List<ts_DataRapportColumn> m_columns;
        private Dictionary<Tuple<ts_DataTimeAccount, ts_DataActivityType>, ts_DataWageType> m_mapping;

        public int RapportId => Get<int>("RapportId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }

        public IList<ts_DataRapportColumn> Columns => m_columns ??= IsNew ? new List<ts_DataRapportColumn>()
            : new ts_DataRapportColumn_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.Sort).ToList();

        /// <summary>The wage type values of a time account are paid under, by account (for any activity type: null); the first column of an account counts.</summary>
        public Dictionary<Tuple<ts_DataTimeAccount, ts_DataActivityType>, ts_DataWageType> TimeAccountWageTypeMapping
        {
            get
            {
                if (m_mapping != null) return m_mapping;
                m_mapping = new Dictionary<Tuple<ts_DataTimeAccount, ts_DataActivityType>, ts_DataWageType>();
                foreach (var column in Columns.Where(n => n.WageType != null && n.TimeAccount != null))
                    m_mapping.TryAdd(Tuple.Create<ts_DataTimeAccount, ts_DataActivityType>(column.TimeAccount, null), column.WageType);
                return m_mapping;
            }
        }

        public bool IsLandscape { get => Get<bool>("IsLandscape"); set => Set("IsLandscape", value); }
        public bool ShowFreeDays { get => Get<bool>("ShowFreeDays"); set => Set("ShowFreeDays", value); }
        public bool ShowHoildayBalanceInfo { get => Get<bool>("ShowHoildayBalanceInfo"); set => Set("ShowHoildayBalanceInfo", value); }
        /// <summary>The variant (folder) of report templates the report's sums are meant for.</summary>
        public string Mappe { get => Get<string>("Mappe"); set => Set("Mappe", value); }
        public IList<ts_DataRapportColumn> RapportColumns => Columns;

        private RapportFormatSettings m_formatSettings;
        /// <summary>The print settings (defaults when none are stored).</summary>
        public RapportFormatSettings FormatSettings
        {
            get => m_formatSettings ??= (string.IsNullOrEmpty(Get<string>("FormatSettings")) ? null
                : Jalbeno.Framework.Tools.ts_Serialization.DeserializeFromXmlString<RapportFormatSettings>(Get<string>("FormatSettings"))) ?? new RapportFormatSettings();
            set { m_formatSettings = value; Set("FormatSettings", value == null ? null : Jalbeno.Framework.Tools.ts_Serialization.SerializeToXmlString(typeof(RapportFormatSettings), value)); }
        }

        public override string ToString() => Name;
    }
}
