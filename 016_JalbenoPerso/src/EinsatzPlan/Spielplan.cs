/*
 * Holds a performance schedule as a grid of stages by days, where each cell is a list of
 * activities. Performances can be read for a single day, for a single stage, or merged across a
 * stage group. The group lookup combines the rows of its stages day by day into one array of the
 * same length as the period.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;


namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class Spielplan
    {
        /// <summary>
        /// Rows are stages, columns are the days of Period, and each cell is the list of activities
        /// on that stage that day.
        /// </summary>
        private readonly Zeitplan<ts_DataLocation, IList<ts_DataActivity>> m_data;

        public ICollection<ts_DataLocation> Stages => m_data.RowKeys;

        public Zeitraum Period => m_data.Period;

        public int NumDays => m_data.NumColumns;

        [NotNull]
        [ItemCanBeNull]
        public IList<ts_DataActivity>[] GetAuffuehrungen(DateTime Date)
        {
            return m_data.GetColumnData(Date);
        }

        /// <summary>
        /// The stage's performances per day; index 0 is the first day of Period, an entry is null on a day without any.
        /// </summary>
        public IList<ts_DataActivity>[] GetAuffuehrungen(ts_DataLocation stage) => m_data.GetRowData(stage);

        /// <summary>
        /// Index 0 is the first day of Period; a stage's performances on a day are appended after
        /// those of earlier stages in the group, so stage A with two and stage B with one on the
        /// same day give a list of three with A's first.
        /// </summary>
        public IList<ts_DataActivity>[] GetAuffuehrungen(BuehnenGruppe stageGroup)
        {
            IList<ts_DataActivity>[] WorkDays;
            IList<ts_DataActivity>[] RetVal = new List<ts_DataActivity>[NumDays];
            WorkDays = RetVal;
            for (int ig = 0, loopTo = stageGroup.NumBuehnen - 1; ig <= loopTo; ig++)
            {
                var days = GetAuffuehrungen(stageGroup[ig]);
                for (int iv = 0, loopTo1 = NumDays - 1; iv <= loopTo1; iv++)
                {
                    // Stops early when a stage's row holds fewer days than NumDays.
                    if (iv >= days.Length)
                    {
                        break;
                    }

                    var auffuehrungen = days[iv];
                    if (auffuehrungen is null || auffuehrungen.Count == 0)
                    {
                        continue;
                    }

                    // The list is created on the first non-empty cell for that day, so a day whose
                    // lists hold only null entries ends with an empty list, and a day with no
                    // performances at all stays null.
                    if (RetVal[iv] is null)
                    {
                        RetVal[iv] = new List<ts_DataActivity>(3);
                    }

                    for (int ia = 0, loopTo2 = auffuehrungen.Count - 1; ia <= loopTo2; ia++)
                    {
                        if (auffuehrungen[ia] != null)
                        {
                            RetVal[iv].Add(auffuehrungen[ia]);
                        }
                    }
                }
            }

            return RetVal;
        }
    }
}
