using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A qualification a person has (table QualificationPersons).</summary>
    [ts_Table("QualificationPersonId", "QualificationPeople", "QualificationPersons", "QualificationPerson")]
    public class ts_DataPersonQualification : ts_DataBase
    {
        public int QualificationPersonId => Get<int>("QualificationPersonId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int QualificationId { get => Get<int>("QualificationId"); set => Set("QualificationId", value); }

        public ts_DataQualification Qualification => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataQualification_C, ts_DataQualification>(QualificationId);
    }
}
