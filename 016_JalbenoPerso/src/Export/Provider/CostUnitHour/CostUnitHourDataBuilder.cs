/*
 * Defines the CSV columns for cost-unit working-time records: each entry pairs a column title with
 * a function that reads that column's value from one record, covering the shift date, hours,
 * department, person, cost unit, cost center and note.
 */
using System;

using Jalbeno.DataClasses.Perso;
using Jalbeno.Core.Export;

namespace Jalbeno.Perso.Export.Provider.CostUnitHour
{
    internal class CostUnitHourDataBuilder : CsvDataBuilder<ts_DataCostUnitWorkingTime>
    {
        protected override Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>[] InitializeFunctions()
        {
            // Records without a cost unit give empty strings in both cost unit columns. The cost
            // center is the contract's effective one on the shift's Date2, looked up twice per
            // column, and empty when there is none. Hours are minutes converted to hours and shown
            // with two decimals in the current culture's format.
            return new[]
            {
                new Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>("Date", data => data.ShiftDay.Date.ToShortDateString()),
                new Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>("Hours", data => data.Minutes.MinutesToHour().ToString("N2")),
                new Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>("Department", data => data.ShiftDay.ContractDepartment.WorkArea.Department.Name),
                new Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>("PersonName", data => data.ShiftDay.Contract.Person.KeyName),
                new Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>("PersonnelNo", data => data.ShiftDay.Contract.Person.PersonnelNo),
                new Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>("CostUnitNo", data => data.CostUnit != null ? data.CostUnit.Number : string.Empty),
                new Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>("CostUnitName", data => data.CostUnit != null ? data.CostUnit.Description : string.Empty),
                new Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>("CostCenterNo", data => data.ShiftDay.Contract.GetEffectiveCostCenter(data.ShiftDay.Date2) != null ? data.ShiftDay.Contract.GetEffectiveCostCenter(data.ShiftDay.Date2).Number : string.Empty),
                new Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>("CostCenterName", data => data.ShiftDay.Contract.GetEffectiveCostCenter(data.ShiftDay.Date2) != null ? data.ShiftDay.Contract.GetEffectiveCostCenter(data.ShiftDay.Date2).Description : string.Empty),
                new Tuple<string, Func<ts_DataCostUnitWorkingTime, object>>("Note", data => data.Note)
            };
        }
    }
}
