using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>What members of an owner (module) group may see and change of a person (table PersonPermissions).</summary>
    [ts_Table("PersonPermissionId", "PersonPermissions", "PersonPermission")]
    public class ts_DataPersonPermission : ts_DataBase
    {
        public int PersonPermissionId => Get<int>("PersonPermissionId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public ContactDataPermission OptionsFlag { get => Get<ContactDataPermission>("OptionsFlag"); set => Set("OptionsFlag", value); }

        public ts_DataOwnerGroup ModulGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);

        /// <summary>The group may change the person (the write option).</summary>
        public bool HasWritePermission => (OptionsFlag & ContactDataPermission.Schreiben) != 0;
    }
}
