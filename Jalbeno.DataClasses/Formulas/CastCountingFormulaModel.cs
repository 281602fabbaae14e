using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>What a cast-counting formula is calculated over: the casts of each contract of a department in a period.</summary>
    public class CastCountingFormulaModel
    {
        public Zeitraum Period { get; set; }
        public ts_DataDepartment Department { get; set; }
        public IDictionary<ts_DataContract, List<ts_DataCast>> ContractsWithCasts { get; set; }
    }
}
