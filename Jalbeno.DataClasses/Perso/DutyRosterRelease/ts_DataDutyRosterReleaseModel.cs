/*
 * Maps a row of DutyRosterReleaseModels to its id, name and note. Its steps are the
 * DutyRosterReleaseWorkflows rows whose DutyRosterReleaseModelId points to it.
 */
namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    /// <summary>A release model (table DutyRosterReleaseModels): the workflow steps its departments follow.</summary>
    [ts_Table("DutyRosterReleaseModelId", "DutyRosterReleaseModels", "DutyRosterReleaseModel")]
    public class ts_DataDutyRosterReleaseModel : ts_DataBase
    {
        public int DutyRosterReleaseModelId => Get<int>("DutyRosterReleaseModelId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        /// <summary>
        /// The name stands for the model wherever it becomes text.
        /// </summary>
        public override string ToString() => Name;
    }
}
