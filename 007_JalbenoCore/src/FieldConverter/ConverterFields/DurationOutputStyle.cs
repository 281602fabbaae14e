using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Das Ausgabeformat für Zeitspannen
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum DurationOutputStyle
    {
        /// <summary>
        /// Stunden, mit zwei Nachkommastellen: z.B. 8,50 Stunden
        /// </summary>
        Hours = 0,

        /// <summary>
        /// Stunden, gerundet: z.B. 8 Stunden
        /// </summary>
        HoursRounded,

        /// <summary>
        /// Stunden und Minuten: z.B. 2:30 Stunden
        /// </summary>
        HoursAndMinutes,

        /// <summary>
        /// Minuten: z.B. 120 Minuten
        /// </summary>
        Minutes,

        /// <summary>
        /// Appended after Minutes so the existing stored values keep their numbers.
        /// </summary>
        FourHours
    }
}
