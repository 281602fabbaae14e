using System;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core
{
    // um die Properties.Resources der Klasse des enums zu verwenden
    class LocalizedEnumConverter : ResourceEnumConverter
    {
        /// <summary>
        /// Enum value names are looked up in this assembly's resources.
        /// </summary>
        public LocalizedEnumConverter(Type t) : base(t, Properties.Resources.ResourceManager)
        {

        }
    }
}
