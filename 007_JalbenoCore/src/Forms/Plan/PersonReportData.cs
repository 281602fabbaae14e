/*
 * Carries a computed person report to its converter: the grouped bonus rows, their totals, the
 * period, the production, the sorting and whether the report is a calculation.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Plan
{
    public class PersonReportData
    {
        /// <summary>
        /// Net of sales tax; the converter adds SalesTaxSumTotal to it for the gross bonusValueSum
        /// field.
        /// </summary>
        public double                          BonusSumTotal    { get; set; }
        public double                          SalesTaxSumTotal { get; set; }
        public Boolean                         IsCalculation    { get; set; }
        public Zeitraum                        Period           { get; set; }
        public IList<RoleBonusGroup>           Data             { get; set; }
        public ts_DataPersonReport.SortingBy               Sorting          { get; set; }
        public Double                          DayFeeSumTotal   { get; set; }
        public ts_DataProduction               Production       { get; set; }
    }
}
