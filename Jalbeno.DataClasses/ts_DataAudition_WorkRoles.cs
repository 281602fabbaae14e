/*
 * Links an audition to a work role with a rating, a note and a category. From the role it walks
 * through the data cache to the work version, the work and its first creator.
 */
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses
{
    /// <summary>A work role sung or played at an audition, with its rating (table AuditionsWorkRoles).</summary>
    [ts_Table("AuditionWorkRoleId", "AuditionsWorkRoles", "AuditionsWorkRole")]
    public class ts_DataAudition_WorkRoles : ts_DataBase
    {
        public int AuditionWorkRoleId => Get<int>("AuditionWorkRoleId");
        public int AuditionId { get => Get<int>("AuditionId"); set => Set("AuditionId", value); }
        public int WorkRoleId { get => Get<int>("WorkRoleId"); set => Set("WorkRoleId", value); }
        public byte? Rating { get => Get<byte?>("Rating"); set => Set("Rating", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>
        /// Category is stored as a byte, not as the Int32 that ToDbValue makes of enums. Null
        /// clears the column, and the getter turns the number back through Enum.ToObject.
        /// </summary>
        public AuditionRoleCategory? Category { get => Get<AuditionRoleCategory?>("Category"); set => Set("Category", value.HasValue ? (byte?)value.Value : null); }

        public ts_DataAudition Audition => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAudition_C, ts_DataAudition>(AuditionId);
        /// <summary>
        /// When WorkRole is null, the ?. chain makes Work and FirstComposer null too. FirstComposer
        /// is also null when the work has no creators, because FirstOrDefault then gives null.
        /// </summary>
        public ts_DataWorkVersionRole WorkRole => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkVersionRole_C, ts_DataWorkVersionRole>(WorkRoleId);
        /// <summary>The work version the role belongs to.</summary>
        public ts_DataWorkVersion Work => WorkRole?.WorkVersion;
        /// <summary>The first creator noted for the role's work.</summary>
        public ts_DataPerson FirstComposer => Work?.Work?.Creators.OrderBy(n => n.WorkCreatorId).FirstOrDefault()?.Person;
    }
}
