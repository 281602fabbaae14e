/*
 * Counts working shifts per work area and day, split into the department's day-time slots, and
 * formats these counts for the roster. LoadData fills a Zeitplan grid with work areas as rows and
 * days as columns from the manager's duty-roster rows, creating a Schichtanwesenheit only for
 * cells that get entries. The query members read single cells or whole day columns out of m_data,
 * which LoadData creates. Every string lists the counts in DayTimePartitionPeriods order,
 * separated by " / ", so cell, empty and column strings line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class Schichtanwesenheitsplan
    {
        #region Fields

        private Zeitplan<ts_DataWorkArea, Schichtanwesenheit> m_data;
        private readonly DienstplanManager m_manager;
        #endregion
        #region Properties

        public ICollection<ts_DataWorkArea> Arbeitsbereiche => m_data.RowKeys;

        public Zeitraum Period => m_data.Period;
        public int NumArbeitsbereiche => m_data.NumRows;
        public int NumDays => m_data.NumColumns;

        #endregion

        #region Methods


        [CanBeNull]
        public Schichtanwesenheit? GetSchichtanwesenheit(ts_DataWorkArea? bereich, DateTime tag)
        {
            return m_data.GetData(bereich, tag);
        }

        public string GetAllSumsString(ts_DataWorkArea? bereich, DateTime tag)
        {
            var result = GetSchichtanwesenheit(bereich, tag);
            if(result == null)
            {
                // An empty cell still yields one "0" per slot, keeping the column layout intact.
                return GetEmptySumsString();
            }

            return result.GetAllSumsString();
        }

        public string GetEmptySumsString()
        {
            return m_manager.Department.DepartmentWorkingTimeSettings.DayTimePartitionPeriods.JoinToString(
                " / ",
                n => "0",
                JoinToStringOptions.OmmitNulls);
        }

        #endregion

        #region ImplLoad

        private void LoadData()
        {
            m_data = new(m_manager.Period, m_manager.Department.Arbeitsbereiche);

            // Only rows whose contract work area belongs to the manager's department are counted.
            foreach (var dutyRosterRow in m_manager.ContracralviVia.Where(n => 
                         n.ContractPerso.WorkArea.DepartmentId == m_manager.Department.DepartmentId))
            {
                var arbeitsbereich = dutyRosterRow.ContractPerso.WorkArea;
                var blatt = m_manager.GetDutyRosterRow(dutyRosterRow.ContractPerso);

                var currentPeriod = dutyRosterRow.ContractPerso.WorkAreaPeriod;
                IList<ts_DataContractDepartment> contractArbeitsbereiche;
                // For a main work area, the contract's secondary work areas that are visible
                // outside the department and overlap the plan period are collected; on days one of
                // them covers, the shift is left out of the main area's count.
                if (dutyRosterRow.ContractPerso.IsMainWorkArea)
                {
                    contractArbeitsbereiche = dutyRosterRow.ContractPerso.Contract.ContracralviVia
                        .Where(n => n.IsMainWorkArea == false && n.IsOnlyVisibeInDepartment == false && n.WorkAreaPeriod.OverlapsWith(m_manager.Period))
                        .ToList();
                }
                else
                {
                    contractArbeitsbereiche = new List<ts_DataContractDepartment>(0);
                }

                // Entries outside this assignment's WorkAreaPeriod are skipped.
                foreach (var dpEintrag in blatt.Where(n => n != null && currentPeriod.ContainsDate(n.Date)))
                {
                    if (!contractArbeitsbereiche.Any(n => n.WorkAreaPeriod.ContainsDate(dpEintrag.Date)))
                    {
                        // The cell is keyed by the date without time and created on first use.
                        if (!m_data.TryGetData(arbeitsbereich, dpEintrag.Date.Date, out var data) || data == null)
                        {
                            data = new Schichtanwesenheit(arbeitsbereich, dpEintrag.Date.Date);
                            m_data.SetData(arbeitsbereich, dpEintrag.Date.Date, data);
                        }

                        // Each working shift adds 1 to the slot that GetBackAndColorByTime returns
                        // for its start, so two shifts starting in the same slot give that slot a
                        // count of 2.
                        foreach (var dpWorkShift in dpEintrag.GetWorkShifts().Where(s => s.IsWorkingTime))
                        {
                            var perioid = arbeitsbereich.Department.DepartmentWorkingTimeSettings.GetBackAndColorByTime(dpWorkShift.Period!.Value.Start);

                            data.Add(perioid.Period, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums each slot over every work area on that day, skipping empty cells: area A with early
        /// 2 and area B with early 1 and late 3 give "3 / 3" for two slots.
        /// </summary>
        public string GetAllSumsString(DateTime tag)
        {
            var result = string.Empty;
            var column = m_data.GetColumn(tag);
            foreach (var period in m_manager.Department.DepartmentWorkingTimeSettings.DayTimePartitionPeriods)
            {
                
                var sum = column.Where(n => n != null).Sum(n => n.GetNum(period.Period));
                result = result.Add(sum.ToString(), " / ");
            }

            return result;
        }

        public int GetSumme(DateTime tag)
        {
            // Total of all slot counts over every work area on that day.
            return  m_data.GetColumn(tag).Where(n => n != null).Sum(n => n.Summe);
        }

       
        #endregion
    }

    public partial class Schichtanwesenheit
    {
        #region Properties

        public Dictionary<TimeRange, int> PeriodCount { get; set; }

        public int Summe => PeriodCount.Sum(n => n.Value);

        public ts_DataWorkArea Arbeitsbereich { get; private set; }

        public DateTime Tag { get; private set; }

        #endregion

        #region Methods

        public int GetNum(TimeRange period)
        {
            // A slot that was never added reads as 0.
            PeriodCount.TryGetValue(period, out var result);
            return result;
        }

        /// <summary>
        /// Lists every day-time slot of the department in its slot order, with 0 for missing
        /// slots, so the fields line up with GetEmptySumsString and the column sums.
        /// </summary>
        public string GetAllSumsString()
        {
            return Arbeitsbereich.Department.DepartmentWorkingTimeSettings.DayTimePartitionPeriods.JoinToString(" / ", n => GetNum(n.Period).ToString(), JoinToStringOptions.OmmitNulls);
        }

        public void Add(TimeRange period, int value)
        {
            // A new slot starts at 0, so repeated calls accumulate: Add(p, 1) twice leaves p at 2.
            PeriodCount.TryGetValue(period, out var perodeValue);
            perodeValue += value;
            PeriodCount[period] = perodeValue;
        }

        #endregion
    }
}
