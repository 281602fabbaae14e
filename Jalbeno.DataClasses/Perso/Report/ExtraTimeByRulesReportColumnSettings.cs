using System;

namespace Jalbeno.DataClasses.Perso.Report
{
    /// <summary>The report column settings of the extra-time-by-rules formula: the output code the column shows.</summary>
    [Serializable]
    public class ExtraTimeByRulesReportColumnSettings
    {
        public string Code { get; set; }
    }
}
