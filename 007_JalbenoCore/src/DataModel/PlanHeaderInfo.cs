/*
 * Groups a plan header's season, production and department context with a period and with owner,
 * contract-type and sex filter values. None of these values is derived or checked.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.DataModel
{
    public class PlanHeaderInfo
    {
        public ts_DataSeason Season { get; set; }

        public ts_DataProduction Production { get; set; }

        public ts_DataDepartment Department { get; set; }

        public Zeitraum Period { get; set; }

        public IEnumerable<ts_DataOwnerGroup> Owner { get; set; }

        public IEnumerable<ts_DataContractType> ContractTypes { get; set; }

        public PersonFilter.Sex Sex { get; set; }
    }
}
