using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.Core.Interfaces
{
  /// <summary>
  /// A field value of the data layer as <see cref="IFieldData"/>. The data layer's field-data rows have the
  /// same members but can't implement this interface of the core.
  /// </summary>
  public sealed class FieldDataAdapter : IFieldData
  {
    public FieldDataAdapter(IFieldType fieldType, object dataValue, string textValue, string displayText)
    {
      FieldType = fieldType;
      DataValue = dataValue;
      TextValue = textValue;
      DisplayText = displayText;
    }

    public FieldDataAdapter(IAuditionFieldData data) : this(data.FieldType, data.DataValue, data.TextValue, data.DisplayText) { }

    public IFieldType FieldType { get; }
    public object DataValue { get; }
    public string TextValue { get; }
    public string DisplayText { get; }

    public override string ToString() => DisplayText;
  }
}
