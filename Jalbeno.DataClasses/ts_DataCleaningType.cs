/*
 * Gives typed access to a cleaning type row: the read-only key plus Name and Note, which are read
 * and written through the base class's Get and Set, and the row displays as its Name.
 */
namespace Jalbeno.DataClasses
{
    /// <summary>A kind of cleaning (table CleaningTypes).</summary>
    [ts_Table("CleaningTypeId", "CleaningTypes", "CleaningType")]
    public class ts_DataCleaningType : ts_DataBase
    {
        public int CleaningTypeId => Get<int>("CleaningTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        public override string ToString() => Name;
    }
}
