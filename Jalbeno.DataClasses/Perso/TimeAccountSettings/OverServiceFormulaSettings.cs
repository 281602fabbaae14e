using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The settings of the over-service formula: casts counted as services, and the services above the limit that stay unpaid.</summary>
    [Serializable]
    public class OverServiceFormulaSettings : CastShiftFormulaSettings
    {
        public List<UnpaidOverServiceRule> UnpaidOverServiceRules { get; set; } = new List<UnpaidOverServiceRule>();
    }
}
