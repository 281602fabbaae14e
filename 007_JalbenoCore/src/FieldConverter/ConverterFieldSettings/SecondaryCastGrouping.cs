/*
 * Secondary grouping for cast output: none, or grouping by role, person or collective.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum SecondaryCastGrouping
    {
        /// <summary>
        /// Explicit XML names fix the serialized text, so stored settings keep loading even if
        /// members are renamed.
        /// </summary>
        [XmlEnum("None")]
        None = 0,
        [XmlEnum("Role")]
        Role,
        [XmlEnum("Person")]
        Person,
        [XmlEnum("Collective")]
        Collective
    }
}
