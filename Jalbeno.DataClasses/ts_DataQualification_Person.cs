using System;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses
{
    /// <summary>A qualification a person has, with when it was gained and how long it holds (table QualificationPersons).</summary>
    [ts_Table("QualificationPersonId", "QualificationPeople", "QualificationPersons", "QualificationPerson")]
    public class ts_DataQualification_Person : ts_DataBase
    {
        public int QualificationPersonId => Get<int>("QualificationPersonId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int QualificationId { get => Get<int>("QualificationId"); set => Set("QualificationId", value); }
        public DateTime? DateOfQualification { get => Get<DateTime?>("DateOfQualification"); set => Set("DateOfQualification", value?.Date); }
        public DateTime? ValidUntil { get => Get<DateTime?>("ValidUntil"); set => Set("ValidUntil", value?.Date); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public int Priority { get => Get<int>("Priority"); set => Set("Priority", value); }

        public ts_DataQualification Qualification => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataQualification_C, ts_DataQualification>(QualificationId);

        /// <summary>Two saved rows are the same qualification of the person when their keys match (lists of one person's rows are compared).</summary>
        public override bool Equals(object obj) => obj is ts_DataQualification_Person other && (ReferenceEquals(this, other) || (!IsNew && !other.IsNew && QualificationPersonId == other.QualificationPersonId));
        public override int GetHashCode() => IsNew ? base.GetHashCode() : QualificationPersonId;

        public override string ToString() => Qualification?.Name;
    }
}
