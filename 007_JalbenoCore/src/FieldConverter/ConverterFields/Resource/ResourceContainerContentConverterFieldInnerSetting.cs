/*
 * Inner settings for resource container content fields; adds nothing to the dynamic list inner
 * settings.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields.Resource
{
    using Jalbeno.Core.Localization;
    using Jalbeno.Framework.Annotations;

    public class ResourceContainerContentConverterFieldInnerSetting : DynamicListConverterFieldInnerSettings
    {
    }
}
