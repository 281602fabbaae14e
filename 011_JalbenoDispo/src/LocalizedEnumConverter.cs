/*
 * Enum converter bound to this assembly's resource manager for the enum type it receives.
 */
using System;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Dispo
{
    internal class LocalizedEnumConverter : ResourceEnumConverter
    {
        public LocalizedEnumConverter(Type t) : base(t, Properties.Resources.ResourceManager) { }
    }
}
