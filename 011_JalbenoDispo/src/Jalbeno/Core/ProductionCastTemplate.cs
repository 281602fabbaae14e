/*
 * Sets up a new production plan covering rehearsals, performances and public rehearsals, with the
 * production filter shown, no table or cell borders, portrait pages and a single month-cast
 * column.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using static Jalbeno.Dispo.ProductionPlanCreator;
using Jalbeno.Framework.Annotations;
using static Jalbeno.Framework.Document.TsBorder;
using Res = Jalbeno.Dispo.Properties.Resources;

namespace Jalbeno.Core
{
    [UsedImplicitly]
    public class ProductionCastTemplate : Jalbeno.Dispo.IProductionPlanTemplate
    {
        public string Name => Res.ProductionCastTemplate_Name;

        public string Description => string.Empty;

        public void CreateNewProductionPlan(ts_DataProductionPlan plan)
        {
            plan.ActivityTypeCategories = new List<ActivityTypeCategory> { ActivityTypeCategory.Rehearsal, ActivityTypeCategory.Performance, ActivityTypeCategory.PublicRehearsal };

            plan.ShowProductionFilter = true;

            SetPageHeaderSettings(plan, Name);

            // These lines read PlanSettings, TableStyle and PageSettings after
            // SetPageHeaderSettings has run, and throw NullReferenceException if any of them is
            // null at that point.
            plan.PlanSettings.TableStyle.CellBorderStyle = TsBorderStyle.None;
            plan.PlanSettings.TableStyle.TableBorderStyle = TsBorderStyle.None;
            plan.PlanSettings.PageSettings.LandScape = false;

            CreateMonthCastCol(plan);

        }

      
    }
}
