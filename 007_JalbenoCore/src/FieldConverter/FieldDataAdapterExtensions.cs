using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// The field values of contracts, travel steps and resources as the converters' <see cref="IFieldData"/> (the data layer's rows can't
    /// implement that interface of the core).
    /// </summary>
    public static class FieldDataAdapterExtensions
    {
        public static IFieldData AsFieldData(this ts_DataContractField data)
            => new FieldDataAdapter(data.ContractFieldType, data.DataValue, data.TextValue, data.DisplayText);

        public static IFieldData AsFieldData(this ts_DataTravelStepFieldData data)
            => new FieldDataAdapter(data.FieldType, data.DataValue, data.TextValue, data.DisplayText);

        public static IFieldData AsFieldData(this IResourceFieldData data)
            => new FieldDataAdapter(data.FieldType, data.DataValue, data.TextValue, data.DisplayText);
    }
}
