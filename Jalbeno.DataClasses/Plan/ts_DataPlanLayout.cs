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
            Cast = 10,
            DayProgram = 11,
            RolePlan = 12,
            Props = 13,
            ShortProgramList = 14,
            DailyNotesBySeason = 15,
            DailyScheduleEvents = 16,
            DispoActivityCastPlan = 17,
            PersonReport = 18,
            AddressPlan = 19,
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

        /// <summary>The free texts of the layout (title lines, footer), which may hold converter placeholders.</summary>
        public string Field1 { get => Get<string>("Field1"); set => Set("Field1", value); }
        public string Field2 { get => Get<string>("Field2"); set => Set("Field2", value); }
        public string Field3 { get => Get<string>("Field3"); set => Set("Field3", value); }
        public string Field4 { get => Get<string>("Field4"); set => Set("Field4", value); }
        public string Field5 { get => Get<string>("Field5"); set => Set("Field5", value); }

        private PlanColumnCollection m_planCols;

        /// <summary>The columns of the layout (kept with the loaded layout; the PlanColumns table holds no column data).</summary>
        public PlanColumnCollection PlanCols => m_planCols ??= new PlanColumnCollection(this);

        public override string ToString() => Name;
    }
}
