using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A salary level (table SalaryLevels) with its rates over time (SalaryLevelData).</summary>
    [ts_Table("SalaryLevelId", "SalaryLevels", "SalaryLevel")]
    public class ts_DataSalaryLevel : ts_DataBase
    {
        private IList<ts_DataSalaryLevelData> m_data;

        public int SalaryLevelId => Get<int>("SalaryLevelId");
        public string Name { get => Get<string>("SalaryLevelName"); set => Set("SalaryLevelName", value); }
        public string ShortName { get => Get<string>("SalaryLevelShortName"); set => Set("SalaryLevelShortName", value); }
        public string ManagementDomainNo { get => Get<string>("ManagementDomainNo"); set => Set("ManagementDomainNo", value); }
        public int? Level { get => Get<int?>("Level"); set => Set("Level", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        /// <summary>The rates of the level, in the order of their start.</summary>
        public IList<ts_DataSalaryLevelData> SalaryLevelData => m_data ??= IsNew ? new List<ts_DataSalaryLevelData>()
            : new ts_DataSalaryLevelData_C(Connection ?? ts_evt.aktConnection, this).ToList();

        public override string ToString() => Name;

        /// <summary>The rates valid on the day; null when there are none.</summary>
        public ts_DataSalaryLevelData GetSalaryLevelDataByDate(System.DateTime date) => SalaryLevelData.FirstOrDefault(n => n.ValidPeriod.ContainsDate(date));
        public ts_DataSalaryLevelData GetSalaryLevelDataByDate(Jalbeno.Framework.Tools.Date date) => GetSalaryLevelDataByDate(date.ToDateTime());
    }
}
