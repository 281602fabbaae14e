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

        public override string ToString() => DataValue;
    }
}
