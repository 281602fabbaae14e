using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A plan layout (table PlanLayouts). Its kind (PlanArtId) decides the class a row is read into; the kind's
    /// settings are kept as XML in PlanSettings.
    /// </summary>
    [ts_Table("PlanLayoutId", "PlanLayouts", "PlanLayout")]
    public class ts_DataPlanLayout : ts_DataBase
    {
        /// <summary>The kinds of plan layouts (PlanLayouts.PlanArtId).</summary>
        public enum PlanLayoutType
        {
            MaterPlan = 1,
            ActivityList = 2,
            ActivityCalender = 3,
            ProductionPlan = 4,
            CastAllocationStatus = 5,
            DailySchedule = 6,
            ProductionPlanExtended = 7,
            ResourcePlan = 8,
            EmployeePlan = 9,
        }

        public int PlanLayoutId => Get<int>("PlanLayoutId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public PlanLayoutType PlanArtId { get => Get<PlanLayoutType>("PlanArtId"); set => Set("PlanArtId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int TemplateId { get => Get<int>("TemplateId"); set => Set("TemplateId", value); }
        /// <summary>The layout's settings (XML).</summary>
        public string SettingsData { get => Get<string>("PlanSettings"); set => Set("PlanSettings", value); }

        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);

        /// <summary>The settings of type T read from SettingsData (new ones when none are stored).</summary>
        protected T ReadSettings<T>() where T : new() => Serialization.Deserialize(SettingsData, new T());

        public override string ToString() => Name;
    }
}
