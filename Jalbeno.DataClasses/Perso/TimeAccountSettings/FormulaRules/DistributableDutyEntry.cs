namespace Jalbeno.DataClasses.Perso.TimeAccountSettings.FormulaRules
{
    /// <summary>A duty roster entry whose working minutes the rules distribute among their outputs.</summary>
    public class DistributableDutyEntry
    {
        public DistributableDutyEntry(IDataDienstplanEintrag entry, ExtraTimeByRuleSetting setting)
        {
            Entry = entry;
            Setting = setting;
            RemainingMinutes = entry?.TotalWorkingMinutes ?? 0;
        }

        public IDataDienstplanEintrag Entry { get; }
        public ExtraTimeByRuleSetting Setting { get; }
        /// <summary>The minutes not yet taken by a rule.</summary>
        public int RemainingMinutes { get; set; }
    }
}
