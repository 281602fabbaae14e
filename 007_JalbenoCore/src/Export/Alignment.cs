using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Describes how to align a text (e.g. in a field of an excel file)
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    // Änderungen bitte im View/Export/ReportFieldClass und den LocalizedStrings_X mittragen
    public enum Alignment
    {
        /// <summary>
        /// The explicit values are serialized and localized, so renumbering them changes stored
        /// settings.
        /// </summary>
        Left = 0,

        Right = 1
    }
}
