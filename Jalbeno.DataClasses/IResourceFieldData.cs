using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses
{
    /// <summary>The value of a resource field, of a resource or of one resource object.</summary>
    public interface IResourceFieldData
    {
        ts_DataResourceFieldType ResourceFieldType { get; }
        IFieldType FieldType { get; }
        object DataValue { get; }
        string TextValue { get; }
        string DisplayText { get; }
    }
}
