using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Import
{
    /// <summary>
    /// Stellt die verfügbaren Enkodierungen für Import Dateien dar.
    /// ACHTUNG:
    /// Die Funktion Inkrement() erwartet, dass die Elemente jeweils fortlaufend nummeriert sind.
    /// Ggf. muss die Inkrement-Funktion angepasst werden!!!
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum FileEncoding
    {
        /// <summary>
        /// Default = 0 is the value for unset settings.
        /// </summary>
        Default = 0,
        Utf8
    }
}
