using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>One piece of a resource (an instrument with its identification code, ...), possibly lent to a person (table ResourceObjects).</summary>
    [ts_Table("ResourceObjectId", "ResourceObjects", "ResourceObject")]
    public class ts_DataResourceObject : ts_DataBase
    {
        public int ResourceObjectId => Get<int>("ResourceObjectId");
        public int ResourceId { get => Get<int>("ResourceId"); set => Set("ResourceId", value); }
        public int? PersonId { get => Get<int?>("PersonId"); set => Set("PersonId", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>The name lists show.</summary>
        public string DisplayName => Name;
        /// <summary>The value of the piece.</summary>
        public decimal? ResourceValue { get => Get<decimal?>("Value"); set => Set("Value", value); }
        public bool IsSecret { get => Get<bool>("IsSecret"); set => Set("IsSecret", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public string IdentificationCode { get => Get<string>("IdentificationCode"); set => Set("IdentificationCode", value); }
        public int? ResourceObjectConditionId { get => Get<int?>("ResourceObjectConditionId"); set => Set("ResourceObjectConditionId", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        public ts_DataResource Resource
        {
            get => new ts_DataResource_C(Connection ?? ts_evt.aktConnection, ResourceId).Find(_ => true);
            set => ResourceId = value.ResourceId;
        }

        /// <summary>The person the piece belongs to or is lent to.</summary>
        public ts_DataPerson Person
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
            set => PersonId = value?.PersonId;
        }

        public ts_DataResourceObjectCondition Condition
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceObjectCondition_C, ts_DataResourceObjectCondition>(ResourceObjectConditionId);
            set => ResourceObjectConditionId = value?.ResourceObjectConditionId;
        }

        public override string ToString() => DisplayName;
    }
}
