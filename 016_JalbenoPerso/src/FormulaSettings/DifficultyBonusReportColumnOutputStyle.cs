/*
 * Output styles of a difficulty bonus report column. Each XmlEnum name equals its member name, so
 * renaming a member does not change the XML text, and display names come through the localized
 * converter.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Perso.Localization;

namespace Jalbeno.Perso.FormulaSettings
{
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum DifficultyBonusReportColumnOutputStyle
    {
        [XmlEnum("Value")]
        Value,
        [XmlEnum("Percentage")]
        Percentage,
        [XmlEnum("SpecialHourWage")]
        SpecialHourWage,
        [XmlEnum("Result")]
        Result,
        [XmlEnum("PercentageResult")]
        PercentageResult,
        [XmlEnum("ContractHourWage")]
        ContractHourWage
    }
}
