/*
 * Description attribute that passes its resource path and this assembly's resource manager to
 * LocalizedDescriptionAttributeBase.
 */
using Jalbeno.Core.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Localization;

public class LocalizedDescriptionAttribute : LocalizedDescriptionAttributeBase
{
    public LocalizedDescriptionAttribute(string path)
        : base(path, Resources.ResourceManager)
    {
    }
}
