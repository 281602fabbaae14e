using System.Xml.Serialization;

namespace Jalbeno.Perso.FormulaSettings
{
    /// <summary>Report column settings of the salary-of-day formula: what the column shows.</summary>
    [XmlRoot]
    public class SalaryOfDayReportColumnSettings
    {
        public SalaryOfDayReportColumnOutputStyle OutputStyle { get; set; } = SalaryOfDayReportColumnOutputStyle.CalculatedSalary;
    }
}
