namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>The type of a configurable field: its names, its data type and its settings (the options of a lookup).</summary>
    public interface IFieldType
    {
        string Name { get; }
        string Code { get; }
        string GroupName { get; }
        string Note { get; }
        FieldDataType DataType { get; }
        object FieldSettings { get; }
    }
}
