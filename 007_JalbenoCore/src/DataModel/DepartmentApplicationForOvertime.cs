/*
 * Builds a department application from per-contract overtime records. A static helper turns each
 * record into a contract paired with a number from the caller's selector, and that list goes to
 * the base constructor. The raw records are kept alongside in OvertimeData.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Core.DataModel
{
    public class DepartmentApplicationForOvertime : DepartmentApplication
    {
        public DepartmentApplicationForOvertime(ts_DataDepartment department, Zeitraum period, IList<ContractOvertimeData> overtimeData, Func<ContractOvertimeData, double> getValuesFunc)
            : base(department, period, GetContractsWithValue(overtimeData, getValuesFunc))
        {
            OvertimeData = overtimeData;
        }

        public static IList<Tuple<ts_DataContract, double>> GetContractsWithValue(IList<ContractOvertimeData> overtimeData, Func<ContractOvertimeData, double> getValuesFunc)
        {
            // The output keeps input order and duplicates. ToList runs getValuesFunc once per
            // record, eagerly, before the base constructor receives the list.
            return overtimeData.Select(d => Tuple.Create(d.Contract, getValuesFunc(d))).ToList();
        }

        public IList<ContractOvertimeData> OvertimeData { get; }
    }
}
