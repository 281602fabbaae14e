/*
 * Binds ResourceEnumConverter to this project's resources so that enums marked with it get
 * localized text.
 */
using System;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Shared.Contracts.Tools
{
    internal class LocalizedEnumConverter : ResourceEnumConverter
    {
        public LocalizedEnumConverter(Type t) : base(t, Properties.Resources.ResourceManager)
        {
        }
    }
}
