using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Kontakt;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A mailing list a department uses for a purpose (table DepartmentMailingLists).</summary>
    [ts_Table("DepartmentMailingListId", "DepartmentMailingLists", "DepartmentMailingList")]
    public class ts_DataDepartmentMailingList : ts_DataBase
    {
        /// <summary>What the department uses the list for (DepartmentMailingLists.Usage); the values are chosen here.</summary>
        public enum MailingListUsage : short
        {
            ArbeitsplanFreigabe = 1,
        }

        public int DepartmentMailingListId => Get<int>("DepartmentMailingListId");
        public int DepartmentId { get => Get<int>("DepartmentId"); set => Set("DepartmentId", value); }
        public int MailingListId { get => Get<int>("MailingListId"); set => Set("MailingListId", value); }
        public MailingListUsage Usage { get => (MailingListUsage)Get<short>("Usage"); set => Set("Usage", (short)value); }

        public ts_DataMailingList MailingList => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataMailingList_C, ts_DataMailingList>(MailingListId);
    }
}
