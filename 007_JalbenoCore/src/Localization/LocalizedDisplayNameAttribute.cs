/*
 * Display-name attribute that passes its path and this assembly's resource manager to
 * LocalizedDisplayNameAttributeBase.
 */
using Jalbeno.Core.Properties;
using Jalbeno.Framework;

namespace Jalbeno.Core.Localization;

public class LocalizedDisplayNameAttribute : LocalizedDisplayNameAttributeBase
{
    public LocalizedDisplayNameAttribute(string path)
        : base(path, Resources.ResourceManager)
    {
    }
}
