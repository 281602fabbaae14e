using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.Tools
{
    // Änderungen bitte im View/Export/ReportFieldClass mittragen
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum ListOutputFunction
    {
        /// <summary>
        /// Eine Liste, bei der das erste Element zurückgegeben wird.
        /// </summary>
        [XmlEnum("First")]
        First = 0,
        /// <summary>
        /// Eine Liste, bei der das letzte Element zurückgegeben wird.
        /// </summary>
        [XmlEnum("Last")]
        Last = 1,
        /// <summary>
        /// Eine Liste, bei der die Elemente komma-separiert zurückgegeben werden.
        /// </summary>
        [XmlEnum("List")]
        List = 2,
        /// <summary>
        /// Eine Liste, bei der die Elementanzahl zurückgegeben wird.
        /// </summary>
        [XmlEnum("Count")]
        Count = 3,

        /// <summary>
        /// Eine Liste, bei welcher zwei verbundene Elemente die Zeitspanne zwischen ihren Wert-Zeitpunkten liefert.
        /// </summary>
        [XmlEnum("TimeSpan")]
        TimeSpan = 4,

        /// <summary>
        /// Eine Liste, bei welcher ein Feld auf seine Start- und Endwerte delegiert wird.
        /// </summary>
        [XmlEnum("Period")]
        Period = 5,
    }
}
