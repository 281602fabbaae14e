using Jalbeno.DataClasses;

namespace Jalbeno.Core.Interfaces
{
  /// <summary>
  /// The field values of resources and resource objects as the converters' <see cref="IFieldData"/>.
  /// </summary>
  public static class ResourceFieldDataExtensions
  {
    public static IFieldData AsFieldData(this IResourceFieldData data)
      => new FieldDataAdapter(data.FieldType, data.DataValue, data.TextValue, data.DisplayText);
  }
}
