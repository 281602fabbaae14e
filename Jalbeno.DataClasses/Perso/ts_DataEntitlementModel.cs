using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// An entitlement model (table EntitlementRuleModels): the steps of days by years (holiday or jubilee days) and the
    /// calculation settings (XmlSettings: <see cref="HolidayCalculationModelSettings"/> or <see cref="JubileeCalculationModelSettings"/>).
    /// </summary>
    [ts_Table("EntitlementRuleModelId", "EntitlementRuleModels", "EntitlementRuleModel")]
    public class ts_DataEntitlementModel : ts_DataBase
    {
        public int EntitlementRuleModelId => Get<int>("EntitlementRuleModelId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int TimeAccountId { get => Get<int>("TimeAccountId"); set => Set("TimeAccountId", value); }
        public int? MaxDays { get => Get<int?>("MaxDays"); set => Set("MaxDays", value); }

        private IList<ts_DataEntitlementRule> m_modell;
        /// <summary>The steps, the highest FromYear first (so the first step a value reaches is the one that applies).</summary>
        public IList<ts_DataEntitlementRule> Modell => m_modell ??= IsNew ? new List<ts_DataEntitlementRule>()
            : new ts_DataEntitlementRule_C(Connection ?? ts_evt.aktConnection, this).OrderByDescending(n => n.FromYear).ToList();

        /// <summary>Whether the steps depend on age or years of service (a step beyond year 0), so the birthday or contract start is needed.</summary>
        public bool NeedsBirthDayOrContractstart => Modell.Any(n => n.FromYear > 0);

        /// <summary>The calculation settings (XmlSettings); null when none are stored.</summary>
        public object CalculationModelSettings
        {
            get
            {
                var xml = Get<string>("XmlSettings");
                if (string.IsNullOrEmpty(xml)) return null;
                foreach (var type in new[] { typeof(HolidayCalculationModelSettings), typeof(JubileeCalculationModelSettings) })
                    if (Jalbeno.Framework.Tools.ts_Serialization.TryDeserializeFromXmlString(type, xml, out var settings)) return settings;
                return null;
            }
        }

        public override string ToString() => Name;
    }
}
