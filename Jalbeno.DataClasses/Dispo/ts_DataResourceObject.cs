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
        public double ResourceValue { get => (double)(Get<decimal?>("Value") ?? 0); set => Set("Value", (decimal)value); }
        public bool IsSecret { get => Get<bool>("IsSecret"); set => Set("IsSecret", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public string IdentificationCode { get => Get<string>("IdentificationCode"); set => Set("IdentificationCode", value); }
        public int? ResourceObjectConditionId { get => Get<int?>("ResourceObjectConditionId"); set => Set("ResourceObjectConditionId", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        public ts_DataResource Resource
        {
            get => ts_evt.DataCache.GetLoadedRow<ts_DataResource_C, ts_DataResource>(Connection, ResourceId);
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

        public decimal? PurchasePrice { get => Get<decimal?>("PurchasePrice"); set => Set("PurchasePrice", value); }
        /// <summary>The object's insurances, by start.</summary>
        public System.Collections.Generic.IList<ts_DataResourceObjectInsurance> Insurances => IsNew ? new System.Collections.Generic.List<ts_DataResourceObjectInsurance>()
            : System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(new ts_DataResourceObjectInsurance_C(Connection ?? ts_evt.aktConnection, this), n => n.Start ?? System.DateTime.MinValue));
        /// <summary>The house insurance covering today, if any.</summary>
        public ts_DataResourceObjectInsurance CurrentDutyInsurance => System.Linq.Enumerable.LastOrDefault(Insurances, n => !n.IsPrivateInsurance && n.IsValidOn(System.DateTime.Today));
        /// <summary>The private insurance covering today, if any.</summary>
        public ts_DataResourceObjectInsurance CurrentPrivateInsurance => System.Linq.Enumerable.LastOrDefault(Insurances, n => n.IsPrivateInsurance && n.IsValidOn(System.DateTime.Today));
        /// <summary>The object's values, by the day they hold from.</summary>
        public System.Collections.Generic.IList<ts_DataResourceObjectMonetaryValue> MonetaryValues => IsNew ? new System.Collections.Generic.List<ts_DataResourceObjectMonetaryValue>()
            : System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(new ts_DataResourceObjectMonetaryValue_C(Connection ?? ts_evt.aktConnection, this), n => n.ValidFrom ?? System.DateTime.MinValue));
        /// <summary>The value holding today: the latest one valid from today or before.</summary>
        public ts_DataResourceObjectMonetaryValue CurrentMonetaryValue => System.Linq.Enumerable.LastOrDefault(MonetaryValues, n => n.ValidFrom == null || n.ValidFrom.Value.Date <= System.DateTime.Today);

        private System.Collections.Generic.Dictionary<int, ts_DataResourceObjectFieldData> m_fieldData;
        /// <summary>The object's own field values by field type, read on first use.</summary>
        public System.Collections.Generic.Dictionary<int, ts_DataResourceObjectFieldData> FieldData => m_fieldData ??= IsNew ? new System.Collections.Generic.Dictionary<int, ts_DataResourceObjectFieldData>()
            : System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.DistinctBy(new ts_DataResourceObjectFieldData_C(Connection ?? ts_evt.aktConnection, this), n => n.ResourceFieldTypeId), n => n.ResourceFieldTypeId);
        /// <summary>The filled fields as "name: value": the object's own values, the resource's standing in for the rest.</summary>
        public string GetFieldsDescription()
        {
            var own = FieldData;
            var inherited = Resource == null ? new System.Collections.Generic.List<IResourceFieldData>()
                : System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where<IResourceFieldData>(Resource.FieldData.Values, n => !own.ContainsKey(n.ResourceFieldType?.ResourceFieldTypeId ?? 0)));
            return ResourceFieldTypeExtensions.Describe(System.Linq.Enumerable.Concat(inherited, own.Values));
        }
    }
}
