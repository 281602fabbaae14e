using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.TimeAccountSettings
{
    /// <summary>
    /// Settings of a fee-and-salary account (formula Payroll_FeeAndSalaryCalculation): the kind of cost it books and
    /// the activity types whose casts it pays (null: all).
    /// </summary>
    [Serializable]
    public class FeeAndSalarySettings
    {
        public MaturityCostType MaturityCostType { get; set; }

        public List<int> ActivityTypeIds { get; set; }

        [XmlIgnore]
        public IList<ts_DataActivityType> ActivityTypes => ActivityTypeIds == null ? null
            : ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeIds).Where(n => n != null).ToList();

        /// <summary>The first fee-and-salary account of the module that books the cost type; null when there is none.</summary>
        public static ts_DataTimeAccount GetTimeAccountByMaturityCostType(MaturityCostType costType, ts_Module module)
        {
            return ts_evt.DataCache.GetMasterDataList<ts_DataTimeAccount_C, ts_DataTimeAccount>()
                .Where(n => n.Formula == ts_DataTimeAccount.eFormula.Payroll_FeeAndSalaryCalculation && n.Modul == module
                            && n.Settings is FeeAndSalarySettings s && s.MaturityCostType == costType)
                .OrderBy(n => n.Priority ?? int.MaxValue).ThenBy(n => n.TimeAccountId).FirstOrDefault();
        }
    }
}
