using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.Tools
{
    /// <summary>
    /// Die Funktion der Ausgabe
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    [XmlRoot("OutputFunction")]
    public enum OutputFunction
    {
        /// <summary>
        /// Anzeige des ersten Elements
        /// </summary>
        [XmlEnum("First")]
        First = 0,
        /// <summary>
        /// Anzeige des letzten Elements
        /// </summary>
        [XmlEnum("Last")]
        Last = 1,
        /// <summary>
        /// Anzeige aller Elemente
        /// </summary>
        [XmlEnum("List")]
        List = 2,
        /// <summary>
        /// Anzeige der Anzahl von Elementen
        /// </summary>
        [XmlEnum("Count")]
        Count = 3,
    }
}
