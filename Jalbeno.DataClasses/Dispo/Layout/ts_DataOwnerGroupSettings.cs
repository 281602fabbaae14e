/*
 * Maps one row of OwnerGroupSettings: an XML settings text stored under a key and a section for an
 * owner group and a permission area, with a description to show.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo.Layout
{
    /// <summary>Settings saved for an owner group and permission area under a key (table OwnerGroupSettings), e.g. a saved filter.</summary>
    [ts_Table("GroupSettingId", "OwnerGroupSettings", "OwnerGroupSetting")]
    public class ts_DataOwnerGroupSettings : ts_DataBase
    {
        public int GroupSettingId => Get<int>("GroupSettingId");
        public int? OwnerGroupId { get => Get<int?>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        /// <summary>
        /// Fetched from the shared data cache by OwnerGroupId on every read, so it follows a
        /// changed id; yields the default when nothing matches.
        /// </summary>
        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);
        /// <summary>
        /// Stored in column PermissionAreaId but read and written as the enum.
        /// </summary>
        public ts_DataPermission.ts_PermissionArea PermissionArea { get => Get<ts_DataPermission.ts_PermissionArea>("PermissionAreaId"); set => Set("PermissionAreaId", value); }
        public string SettingsKey { get => Get<string>("SettingsKey"); set => Set("SettingsKey", value); }
        public string SettingSection { get => Get<string>("SettingSection"); set => Set("SettingSection", value); }
        public string SettingsXml { get => Get<string>("SettingsXml"); set => Set("SettingsXml", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        /// <summary>
        /// Shows the description, or the key when the description is null; an empty description is
        /// still used.
        /// </summary>
        public override string ToString() => Description ?? SettingsKey;
    }
}
