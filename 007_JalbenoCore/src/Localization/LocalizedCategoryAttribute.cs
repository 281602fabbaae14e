/*
 * Category attribute that passes its value and this assembly's resource manager to
 * LocalizedCategoryAttributeBase.
 */
using Jalbeno.Core.Properties;
using Jalbeno.Framework;

namespace Jalbeno.Core.Localization;

public class LocalizedCategoryAttribute : LocalizedCategoryAttributeBase
{
    public LocalizedCategoryAttribute(string value)
        : base(value, Resources.ResourceManager)
    {
    }
}
