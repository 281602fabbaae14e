/*
 * Represents one note on a contact, a row of PersonMemos, with its body, summary, owner group and
 * type. The type and the users behind the note are looked up in the data cache. The persons who
 * wrote the note and last changed it are reached through those users.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A note on a contact (table PersonMemos).</summary>
    [ts_Table("PersonMemoId", "PersonMemos", "PersonMemo")]
    public class ts_DataPersonMemo : ts_DataBase
    {
        public int PersonMemoId => Get<int>("PersonMemoId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int PersonMemoTypeId { get => Get<int>("PersonMemoTypeId"); set => Set("PersonMemoTypeId", value); }

        public string Body { get => Get<string>("Body"); set => Set("Body", value); }
        public string Summary { get => Get<string>("Summary"); set => Set("Summary", value); }
        public ts_DataPersonMemoType NoteType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPersonMemoType_C, ts_DataPersonMemoType>(PersonMemoTypeId);
        public System.DateTime CreateAt => Created;
        /// <summary>The user who wrote the note (UC) and the persons of the users who wrote and last changed it.</summary>
        public Jalbeno.DataClasses.Security.ts_DataUser UserCreate => GetValue("UC") is { } id ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Security.ts_DataUser_C, Jalbeno.DataClasses.Security.ts_DataUser>(System.Convert.ToInt32(id)) : null;
        /// <summary>
        /// This is null when the creating user is unknown, either because UC holds no value or
        /// because the cache has no such user, since the ?. stops there.
        /// </summary>
        public ts_DataPerson PersonCreate => UserCreate?.PersObject;
        /// <summary>
        /// UserModified comes from the base class, and a null user gives a null person.
        /// </summary>
        public ts_DataPerson PersonModified => UserModified?.PersObject;
    }
}
