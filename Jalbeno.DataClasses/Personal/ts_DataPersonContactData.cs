using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A phone number, e-mail address, ... of a person (table PersonContactData).</summary>
    [ts_Table("PersonContactDataId", "PersonContactData", "PersonContactDatas")]
    public class ts_DataPersonContactData : ts_DataBase
    {
        public int PersonContactDataId => Get<int>("PersonContactDataId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int CommunicationTypeId { get => Get<int>("CommunicationTypeId"); set => Set("CommunicationTypeId", value); }
        public string DataValue { get => Get<string>("DataValue"); set => Set("DataValue", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public bool IsSecret { get => Get<bool>("IsSecret"); set => Set("IsSecret", value); }

        public ts_DataCommunicationType CommunicationEntryType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCommunicationType_C, ts_DataCommunicationType>(CommunicationTypeId);

        /// <summary>
        /// Whether the current user may read the entry if it is secret: dbo, or a right of area LogicContactData on the
        /// person's owner group with the option SecretContactData.
        /// </summary>
        public bool CanReadSecretPersonKomData()
        {
            var user = ts_evt.Security?.User;
            if (user == null) return false;
            if (user.IsDbo) return true;
            var ownerGroupId = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId)?.OwnerGroupId;
            return ownerGroupId != null && user.UserGroups.Any(p => p.PermissionArea == Security.ts_DataPermission.ts_PermissionArea.LogicContactData
                && p.OwnerGroupId == ownerGroupId && ((Security.ContactDataPermission)p.OptionsFlag).HasFlag(Security.ContactDataPermission.SecretContactData));
        }

        public override string ToString() => DataValue;

        /// <summary>The kind of the entry (its communication type).</summary>
        public ts_DataCommunicationType PersKTyp => CommunicationEntryType;
    }
}
