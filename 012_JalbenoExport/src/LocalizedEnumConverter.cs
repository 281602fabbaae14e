/*
 * Enum converter that looks up display texts in this assembly's resource manager.
 */
using System;

using Jalbeno.Export.Properties;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Export
{
    internal class LocalizedEnumConverter : ResourceEnumConverter
    {
        public LocalizedEnumConverter(Type t) : base(t, Resources.ResourceManager) { }
    }
}
