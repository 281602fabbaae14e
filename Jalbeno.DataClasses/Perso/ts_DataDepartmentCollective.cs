using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A collective (an ensemble, a group contact) that stands for a department in casts (table DepartmentCollectives).</summary>
    [ts_Table("DepartmentCollectiveId", "DepartmentCollectives", "DepartmentCollective")]
    public class ts_DataDepartmentCollective : ts_DataBase
    {
        public int DepartmentCollectiveId => Get<int>("DepartmentCollectiveId");
        public int DepartmentId { get => Get<int>("DepartmentId"); set => Set("DepartmentId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }

        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
    }
}
