using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Flags, so members combine bitwise, e.g. ToUpper | StripSpaces = 5. ToUpper and ToLower can
    /// be set together.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    [Flags]
    public enum StringConversion
    {
        None = 0,
        ToUpper = 1,
        ToLower = 2,
        StripSpaces = 4,
        RemoveDiacritics = 8, // Removes all characters that are not by default in a caption used characters
    }
}
