using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The value of a production field, of a production or of one activity.</summary>
    public interface IProductionFieldData
    {
        ts_DataProductionFieldTypes ProductionFieldType { get; }
        IFieldType FieldType { get; }
        /// <summary>The value typed by the field's data type (string, int, double, bool, DateTime, string[]).</summary>
        object DataValue { get; }
        string TextValue { get; }
        string DisplayText { get; }
    }
}
