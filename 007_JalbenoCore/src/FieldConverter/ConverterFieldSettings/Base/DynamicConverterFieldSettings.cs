namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base
{
  /// <summary>
  ///  In contrast to the StaticFieldSettings a dynamic field setting
  /// lists the fields from a given object
  /// so it performs a reflection on the object and fetches all field names from the object
  /// </summary>
    public class DynamicConverterFieldSettings : ConverterFieldSettingBase
    {


    }
}
