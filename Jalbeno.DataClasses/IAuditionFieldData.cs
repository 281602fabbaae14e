/*
 * The read side of an audition field's value: its field types, the raw value and two text forms.
 */
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses
{
    /// <summary>The value of an audition field.</summary>
    public interface IAuditionFieldData
    {
        ts_DataAuditionFieldType AuditionFieldType { get; }
        IFieldType FieldType { get; }
        object DataValue { get; }
        string TextValue { get; }
        string DisplayText { get; }
    }
}
