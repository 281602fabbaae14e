using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>One run of a production plan: its period, the filters chosen for it and their captions for the header.</summary>
    public class ProductionPlanExecutionSettings
    {
        public ProductionPlanExecutionSettings(ts_DataProductionPlan plan)
        {
            Plan = plan;
        }

        public ts_DataActivityBasedPlanBase Plan { get; }
        public Zeitraum Period { get; set; }
        public IList<ts_DataGenre> Genres { get; set; }
        public IList<ts_DataLocation> Stages { get; set; }
        public string GenreCaption { get; set; }
        public string StageCaption { get; set; }
        /// <summary>Which productions the plan lists.</summary>
        public ProductionFilter ProductionFilter { get; } = new ProductionFilter();
        /// <summary>The user chooses productions, genres or (with both shown) either; PreselectGenreFilter starts with the genres.</summary>
        public bool OnlyGenreFilter { get; set; }
        public bool OnlyProductionFilter { get; set; }
        public bool UseProductionFilter { get; set; }
        public bool PreselectGenreFilter { get; set; }
    }
}
