/*
 * Empty settings type stored as Settings by ResourceObjectsConverterFieldSetting; it carries no
 * values.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class ResourceObjectsConverterFieldInnerSetting
    {
    }
}
