using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses
{
    /// <summary>The value of a travel step field for a travel step (table TravelStepFieldData).</summary>
    [ts_Table("TravelStepFieldDataId", "TravelStepFieldData", "TravelStepFieldDatas")]
    public class ts_DataTravelStepFieldData : ts_DataBase
    {
        public int TravelStepFieldDataId => Get<int>("TravelStepFieldDataId");
        public int TravelStepId { get => Get<int>("TravelStepId"); set => Set("TravelStepId", value); }
        public int TravelStepFieldTypeId { get => Get<int>("TravelStepFieldTypeId"); set => Set("TravelStepFieldTypeId", value); }
        public string TextValue { get => Get<string>("TextValue"); set => Set("TextValue", value); }

        public ts_DataTravelStepFieldType FieldType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTravelStepFieldType_C, ts_DataTravelStepFieldType>(TravelStepFieldTypeId);
        /// <summary>The value typed by the field's data type, and as display text.</summary>
        public object DataValue => FieldValue.Parse(FieldType?.DataType ?? FieldDataType.Text, TextValue);
        public string DisplayText => FieldValue.Display(FieldType, TextValue);

        public ts_DataTravelStep TravelStep => new ts_DataTravelStep_C(Connection ?? ts_evt.aktConnection, TravelStepId).FirstOrDefault();
    }
}
