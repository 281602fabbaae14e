/*
 * Grouping and output choices for converter fields: primary and secondary role grouping, status
 * grouping, primary and secondary basic cast grouping, and how subscription and free sale are
 * output. Each enum has its first member at value 0, so a default-initialized setting holds that
 * first choice.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum PrimaryRoleGrouping
    {
        None = 0,
        ProductionPart
    }

    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum SecondaryRoleGrouping
    {
        None = 0,
        RoleType
    }

    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum StatusGrouping
    {
        None = 0,
        StatusType,
        Note,
        Gender,
        Person,
        StatusTypePrintName
    }

    /// <summary>
    /// This enum, SecondaryBasicCastGrouping and SubscriptionOutputStyle carry XmlEnum names that
    /// fix their serialized text; the role and status groupings above do not.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum PrimaryBasicCastGrouping
    {
        [XmlEnum("None")]
        None = 0,
        [XmlEnum("ProductionPart")]
        ProductionPart
    }

    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum SecondaryBasicCastGrouping
    {
        [XmlEnum("None")]
        None = 0,
        [XmlEnum("Role")]
        Role,
    }

    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum SubscriptionOutputStyle
    {
        /// <summary>
        /// Value 0, so it is what an unset field of this type holds.
        /// </summary>
        [XmlEnum("FreeSaleIfEmpty")]
        FreeSaleIfEmpty = 0,
        [XmlEnum("SubscriptionAndFreeSale")]
        SubscriptionAndFreeSale,
        [XmlEnum("SubscriptionOrEmpty")]
        SubscriptionOrEmpty
    }
}
