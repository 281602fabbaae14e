using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// The fee rules of a salary level (or a bonus) and the rules which activities and contracts they apply to: activity
    /// types and contract types by their tree node names ("at:&lt;id&gt;", "ct:&lt;id&gt;"); no names means all. Stored as XML.
    /// </summary>
    [Serializable]
    public class FeeRuleSettings
    {
        public List<FeeRule> FeeRules { get; set; } = new List<FeeRule>();
        /// <summary>Fees by duration count the casts' mask times too.</summary>
        public bool UseMaskTimes { get; set; }
        public List<string> ActivityTypeNames { get; set; } = new List<string>();
        public List<string> ContractFieldTypeNames { get; set; } = new List<string>();

        private static HashSet<int> Keys(IEnumerable<string> names, string kind)
        {
            if (names == null || !names.Any()) return null;
            var keys = new HashSet<int>();
            foreach (var name in names)
            {
                var i = name.IndexOf(':');
                if (i < 0) return null; // the root node: all
                if (name.Substring(0, i) == kind && int.TryParse(name.Substring(i + 1), out var id)) keys.Add(id);
            }
            return keys;
        }

        /// <summary>The activity types the rules are limited to (empty: all).</summary>
        [XmlIgnore]
        public IList<ts_DataActivityType> ActivityTypes => Keys(ActivityTypeNames, "at") is { } keys
            ? ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataActivityType_C, ts_DataActivityType>(keys).Where(n => n != null).ToList()
            : new List<ts_DataActivityType>();

        public bool CheckActivityRule(ts_DataActivity activity)
            => Keys(ActivityTypeNames, "at") is not { } keys || (activity != null && keys.Contains(activity.ActivityTypeId));

        public bool CheckContractTypesRule(ts_DataContractType contractType)
            => Keys(ContractFieldTypeNames, "ct") is not { } keys || (contractType != null && keys.Contains(contractType.ContractTypeId));

        public bool CheckRules(ts_DataActivity activity, ts_DataContractType contractType) => CheckActivityRule(activity) && CheckContractTypesRule(contractType);

        public static FeeRuleSettings Parse(string xml)
        {
            try { return Serialization.Deserialize<FeeRuleSettings>(xml) ?? new FeeRuleSettings(); }
            catch (InvalidOperationException) { return new FeeRuleSettings(); }
        }

        public string Serialize() => Serialization.Serialize(this);

        /// <summary>The names of the activity types the rules are limited to.</summary>
        public override string ToString() => string.Join(", ", ActivityTypes.Select(n => n.Name));
    }
}
