/*
 * Internal description attribute that passes its resource path and Resources.ResourceManager to
 * its base class.
 */
using Jalbeno.DataTypes.Properties;
using Jalbeno.Framework;

namespace Jalbeno.DataTypes.Attributes;

internal class LocalizedDescriptionAttribute : LocalizedDescriptionAttributeBase
{
    public LocalizedDescriptionAttribute(string path) : base(path, Resources.ResourceManager)
    {
    }
}
