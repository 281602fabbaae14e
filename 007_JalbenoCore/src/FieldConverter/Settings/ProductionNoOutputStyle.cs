using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.Settings
{
    /// <summary>
    /// Das Ausgabeformat für Produktionsnummern
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum ProductionNoOutputStyle
    {
        /// <summary>
        /// Produktions- und Saisonnummer
        /// </summary>
        Everything = 0,

        /// <summary>
        /// Nur Produktionsnummer
        /// </summary>
        AllSeasons,

        /// <summary>
        /// keine Saisonnummern zu sehen - Der Einfachheit halber: Nur CurrentSeason -> Nur Produktionsnummer
        /// </summary>
        CurrentSeason
    }
}
