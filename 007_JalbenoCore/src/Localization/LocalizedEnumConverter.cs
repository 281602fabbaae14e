/*
 * Enum converter for type t that reads its texts through this assembly's resource manager via
 * ResourceEnumConverter.
 */
using System;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Localization;

internal class LocalizedEnumConverter : ResourceEnumConverter
{
    public LocalizedEnumConverter(Type t)
        : base(t, Resources.ResourceManager)
    {

    }
}
