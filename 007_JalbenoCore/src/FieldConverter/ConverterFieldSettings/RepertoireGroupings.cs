using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum CastGrouping
    {
        /// <summary>
        /// Values follow declaration order and are serialized; insert nothing between existing
        /// members.
        /// </summary>
        None = 0,
        Time,
        ProductionPart,
        StartEnd,
        ProductionPartStart,
        ProductionPartStartEnd,
        ProductionPartStartEndForced
    }

    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum PersStatusSort
    {
        /// <summary>
        /// The XmlEnum names are what is stored in XML, so renaming a member without keeping its
        /// XmlEnum name breaks existing files.
        /// </summary>
        [XmlEnum("DateTime")]
        DateTime = 0,
        [XmlEnum("PersonName")]
        PersonName
    }

    /// <summary>
    /// Show = 0 is the default, so an unset value displays secret entries unchanged.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum SecretEntriesDisplayStyle
    {
        /// <summary>
        /// Show secret entries unchanged
        /// </summary>
        [XmlEnum("Show")]
        Show = 0,

        /// <summary>
        /// Hide all days which contain at least one secret entry.
        /// </summary>
        [XmlEnum("Hide")]
        Hide,

        /// <summary>
        /// Replace the character count of the entry with a '#'-character
        /// </summary>
        [XmlEnum("Placeholder")]
        Placeholder
    }


    #region Sorting

    /// <summary>
    /// Serialized by position from RoleSort = 0, so new criteria must be appended at the end.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum Sort
    {
        RoleSort = 0,
        RoleName,
        PersonName,
        Lepo,
        Placard,
        Sex,
        CastSort,
        Creation,
        SetupTime,
        Rang,
        StartTime,
        Instruments
    }
    #endregion
}
