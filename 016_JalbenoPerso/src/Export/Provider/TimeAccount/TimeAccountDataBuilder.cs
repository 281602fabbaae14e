/*
 * Defines the CSV columns for monthly time-account values: each entry pairs a column title with a
 * function reading one value from a record, covering the month, hours, account and type, the
 * contract's department, work area and cost center, person names and numbers, contract type and
 * working percentage.
 */
using System;

using Jalbeno.DataClasses.Perso;
using Jalbeno.Core.Export;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export.Provider.TimeAccount
{
    class TimeAccountDataBuilder : CsvDataBuilder<ts_DataTimeAccountMonthValue>
    {
        protected override Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>[] InitializeFunctions()
        {
            // Department is found by the record's Period, while work area, cost center and working
            // percent use StartOrEndBaseDate, so the department and work area columns may come
            // from different contract departments. The null-conditional lookups leave a column
            // null instead of throwing when the contract has no department or cost center at that
            // date. Hours and WorkingPercent use two decimals in the current culture's format.
            return new[]
            {
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("Year", data => data.YearMonth.Year),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("Month", data => data.YearMonth.Month),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("YearMonth", data => data.YearMonth.Value.ToString("D")),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("Hours", data => data.DataValue.ToString("N2")),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("Account", data => data.TimeAccount.Name),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("Type", data => data.ZmType.ConvertToString()),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("Department", data => data.Contract.GetContractDepartment(data.Period)?.WorkArea.Department.Name),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("PersonName", data => data.Contract.Person.KeyName),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("PersonnelNo", data => data.Contract.Person.PersonnelNo),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("CostCenterNo", data => data.Contract.GetEffectiveCostCenter(data.StartOrEndBaseDate)?.Number),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("CostCenterName", data => data.Contract.GetEffectiveCostCenter(data.StartOrEndBaseDate)?.Description),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("ContractType", data => data.Contract.ContractType.Name),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("FirstName", data => data.Contract.Person.FirstName),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("LastName", data => data.Contract.Person.LastName),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("WorkArea", data => data.Contract.GetContractDepartment(Date.FromDateTime(data.StartOrEndBaseDate))?.WorkArea.Name),
                new Tuple<string, Func<ts_DataTimeAccountMonthValue, object>>("WorkingPercent", data => data.Contract.GetWorkingPercentByDate(data.StartOrEndBaseDate).ToString("N2"))
            };
        }
    }
}
