/*
 * Maps a WebCalendarProfiles row to properties, each reading or writing its column through the
 * base Get and Set by column name. OwningUser turns the nullable UserId column into a user object
 * through the shared data cache and stores back only that user's id.
 */
using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.WebCalendar
{
    /// <summary>
    /// A calendar subscription profile (table WebCalendarProfiles): its provider, the provider's settings (XML) and
    /// the public id used in subscription links. Personal profiles belong to a user.
    /// </summary>
    [ts_Table("Id", "WebCalendarProfiles", "WebCalendarProfile")]
    public class ts_DataWebCalendarProfile : ts_DataBase
    {
        public int Id => Get<int>("Id");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        /// <summary>
        /// The property name differs from its column, which is "UserId".
        /// </summary>
        public int? OwningUserId { get => Get<int?>("UserId"); set => Set("UserId", value); }
        public Guid PublicProfileId { get => Get<Guid>("PublicProfileId"); set => Set("PublicProfileId", value); }
        public string WebCalendarDataProvider { get => Get<string>("WebCalendarDataProvider"); set => Set("WebCalendarDataProvider", value); }
        public string WebCalendarDataProviderSettings { get => Get<string>("WebCalendarDataProviderSettings"); set => Set("WebCalendarDataProviderSettings", value); }

        public ts_DataUser OwningUser
        {
            // Without an owner id this returns null and skips the cache lookup.
            get => OwningUserId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(OwningUserId.Value);
            // Assigning null clears UserId, leaving the profile without an owner.
            set => OwningUserId = value?.UserID;
        }

        public override string ToString() => Name;
    }
}
