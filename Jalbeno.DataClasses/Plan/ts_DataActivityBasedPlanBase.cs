namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A plan layout listing activities over a period of PeriodCount units of PeriodType.</summary>
    public abstract class ts_DataActivityBasedPlanBase : ts_DataPlanLayout, IPlan
    {
        public class ActivityBasedPlanSettings
        {
            public SchedulePeriodType PeriodType { get; set; } = SchedulePeriodType.Month;
            public int PeriodCount { get; set; } = 1;
            public Jalbeno.Framework.FontInfo Font { get; set; } = new Jalbeno.Framework.FontInfo();
            public Jalbeno.Framework.FontInfo TitleFont { get; set; } = new Jalbeno.Framework.FontInfo();
            public Jalbeno.Framework.FontInfo HeaderFont { get; set; } = new Jalbeno.Framework.FontInfo();
            public Jalbeno.Framework.FontInfo FooterFont { get; set; } = new Jalbeno.Framework.FontInfo();
            public Jalbeno.Framework.FontInfo GroupHeaderFont { get; set; } = new Jalbeno.Framework.FontInfo();
            public Jalbeno.Framework.FontInfo PublicCategoryFont { get; set; } = new Jalbeno.Framework.FontInfo();
            public Jalbeno.Framework.PageSettings PageSettings { get; set; } = new Jalbeno.Framework.PageSettings();
            public TableStyle TableStyle { get; set; } = new TableStyle();
            public Jalbeno.Framework.Document.TsBorder.TsBorderStyle DayBorderStyle { get; set; } = Jalbeno.Framework.Document.TsBorder.TsBorderStyle.Single;
            public double DayBorderWidth { get; set; } = Jalbeno.Framework.Document.TsBorder.DefaultWidth;
            /// <summary>Where the activities' colors come from.</summary>
            public MasterPlanColorSetting Colors { get; set; }
            public bool UseActivityColorTyp { get; set; }
            public bool UseDefaultFooter { get; set; }
            public bool WithLockedActivities { get; set; }
            /// <summary>Changes since this point in time (a saved SavablePointInTime) are highlighted.</summary>
            public string ChangeHistoryPointInTimeString { get; set; }
            public Jalbeno.Framework.FontInfo HighlightHistoryFont { get; set; } = new Jalbeno.Framework.FontInfo();
            public System.Drawing.Color HighlightChangesForeColor { get; set; }
            public System.Drawing.Color HighlightChangesBackColor { get; set; }
            public bool HighlightChanges { get; set; }
            /// <summary>The activity filters (tree node names) and the cast check the plan's kinds share.</summary>
            public System.Collections.Generic.List<string> StatusNames { get; set; } = new System.Collections.Generic.List<string>();
            public System.Collections.Generic.List<string> Subscriptions { get; set; } = new System.Collections.Generic.List<string>();
            public bool UsePressfilter { get; set; }
            public bool DisableCastCheck { get; set; }
            /// <summary>The owner groups (tree node names) whose productions' activities the plan shows.</summary>
            public System.Collections.Generic.List<string> OwnerGroups { get; set; } = new System.Collections.Generic.List<string>();
            /// <summary>What the cast comparison of the plan looks at.</summary>
            public CastComparisionType CastComparisionType { get; set; }
            public bool UseSubscriptionColors { get; set; }
            public bool UsePageSettingsFromTemplate { get; set; }
            public Jalbeno.Framework.FontInfo InternalCategoryFont { get; set; } = new Jalbeno.Framework.FontInfo();
            /// <summary>The fields (converter names) printed in the title font.</summary>
            public System.Collections.Generic.List<string> TitleFontFields { get; set; } = new System.Collections.Generic.List<string>();
            public bool AddAdditionalBodyData { get; set; }
            public Jalbeno.Framework.FontInfo AdditionalBodyDataFont { get; set; } = new Jalbeno.Framework.FontInfo();
        }

        private ActivityBasedPlanSettings m_planSettings;

        /// <summary>The plan's settings, read from the layout's stored settings when first asked for (a template may set its own).
        /// Plans of a derived kind hold one settings object of their kind's class, which their kind's settings properties share.</summary>
        public ActivityBasedPlanSettings PlanSettings
        {
            get => m_planSettings ??= CreatePlanSettings();
            set => m_planSettings = value;
        }

        /// <summary>The settings of the layout's kind, read from its stored settings.</summary>
        protected virtual ActivityBasedPlanSettings CreatePlanSettings() => ReadSettings<ActivityBasedPlanSettings>();

        public Jalbeno.Framework.FontInfo Font => PlanSettings.Font;

        /// <summary>The activities the current generation of the plan shows (filled by the generator).</summary>
        public System.Collections.Generic.List<Jalbeno.DataClasses.Dispo.ts_DataActivity> DisplayedActivities { get; } = new System.Collections.Generic.List<Jalbeno.DataClasses.Dispo.ts_DataActivity>();
    }
}
