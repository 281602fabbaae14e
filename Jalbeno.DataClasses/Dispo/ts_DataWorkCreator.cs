/*
 * Row of the WorkCreators table that ties a person to a work, with a job and a note, all read and
 * written through the row's column accessors.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A person who created a work (author, composer, ...) (table WorkCreators).</summary>
    [ts_Table("WorkCreatorId", "WorkCreators", "WorkCreator")]
    public class ts_DataWorkCreator : ts_DataBase
    {
        public int WorkCreatorId => Get<int>("WorkCreatorId");
        public int WorkId { get => Get<int>("WorkId"); set => Set("WorkId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        /// <summary>
        /// Stored in the Job column and converted to WorkCreatorJob by Get.
        /// </summary>
        public WorkCreatorJob Job { get => Get<WorkCreatorJob>("Job"); set => Set("Job", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        /// <summary>
        /// Looks PersonId up in the shared data cache on every access; nothing is kept on the row.
        /// </summary>
        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
    }
}
