using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A person a resource object (a costume, say) is made for or lent to, with its container (table ResourceObjectPersons).</summary>
    [ts_Table("ResourceObjectPersonId", "ResourceObjectPersons", "ResourceObjectPeople", "ResourceObjectPerson")]
    public class ts_DataResourceObjectPersons : ts_DataBase
    {
        public int ResourceObjectPersonId => Get<int>("ResourceObjectPersonId");
        public int ResourceObjectId { get => Get<int>("ResourceObjectId"); set => Set("ResourceObjectId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int? ResourceContainerId { get => Get<int?>("ResourceContainerId"); set => Set("ResourceContainerId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        /// <summary>The container (costume design) the object belongs to for the person.</summary>
        public ts_DataResourceContainer CostumeDesign => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceContainer_C, ts_DataResourceContainer>(ResourceContainerId);
    }
}
