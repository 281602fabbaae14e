/*
 * Plain holder pairing a department and cost unit with a summed bonus amount.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class DepartmentBonusSum
    {
        public double Sum { get; set; }
        public ts_DataDepartment Department { get; set; }
        public ts_DataCostUnit CostUnit { get; set; }
    }
}
