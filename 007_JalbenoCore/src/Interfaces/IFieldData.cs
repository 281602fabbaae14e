/*
 * Pairs a field type with its raw value, its text value and its display text.
 */
using Jalbeno.DataClasses.Interfaces;

#nullable disable

namespace Jalbeno.Core.Interfaces
{
  public interface IFieldData
  {
    IFieldType FieldType { get; }
    object DataValue { get; }
    string TextValue { get; }
    string DisplayText { get; }
  }
}
