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
    }
}
