/*
 * Output styles of a salary-of-day report column. Each member is serialized under its own name and
 * shown through the localized enum converter.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Perso.Localization;

namespace Jalbeno.Perso.FormulaSettings
{
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum SalaryOfDayReportColumnOutputStyle
    {
        [XmlEnum("CalculatedSalary")]
        CalculatedSalary,
        [XmlEnum("WorkHours")]
        WorkHours,
        [XmlEnum("HourlySalaryRate")]
        HourlySalaryRate,
        [XmlEnum("DailySalaryRate")]
        DailySalaryRate,
        [XmlEnum("ServiceSalaryRate")]
        ServiceSalaryRate
    }
}
