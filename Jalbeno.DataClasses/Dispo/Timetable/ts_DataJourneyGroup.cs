/*
 * Maps one JourneyGroups row onto typed properties through the base row's Get and Set by column
 * name; ToString gives the group's name for display.
 */
namespace Jalbeno.DataClasses.Dispo.Timetable
{
    /// <summary>A group of people who travel together to a guest performance (table JourneyGroups).</summary>
    [ts_Table("JourneyGroupId", "JourneyGroups", "JourneyGroup")]
    public class ts_DataJourneyGroup : ts_DataBase
    {
        public int JourneyGroupId => Get<int>("JourneyGroupId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        /// <summary>
        /// Nullable, so a group may have no branch.
        /// </summary>
        public int? JourneyGroupBranchId { get => Get<int?>("JourneyGroupBranchId"); set => Set("JourneyGroupBranchId", value); }

        public override string ToString() => Name;
    }
}
