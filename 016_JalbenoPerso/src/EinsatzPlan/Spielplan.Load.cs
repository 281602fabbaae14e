using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    // The half of Spielplan the first commit lacks: its constructor and the adding and removing of performances.
    public partial class Spielplan
    {
        public Spielplan(Zeitraum period, IList<ts_DataLocation> stages)
        {
            m_data = new Zeitplan<ts_DataLocation, IList<ts_DataActivity>>(period, stages);
        }

        /// <summary>Adds the stage's performances to their days; performances on days outside the period are left out.</summary>
        public void AddAuffuehrungen(ts_DataLocation stage, IEnumerable<ts_DataActivity> activities)
        {
            foreach (var activity in activities.OrderBy(n => n.Start))
            {
                if (!Period.ContainsDate(activity.Date))
                    continue;
                if (!m_data.TryGetData(stage, activity.Date.Date, out var list) || list == null)
                {
                    list = new List<ts_DataActivity>();
                    m_data.SetData(stage, activity.Date.Date, list);
                }
                list.Add(activity);
            }
        }

        /// <summary>Removes the performance from its stage and day.</summary>
        public void DeleteAuffuehrung(ts_DataActivity activity)
        {
            if (m_data.TryGetData(activity.Stage, activity.Date.Date, out var list))
                list?.Remove(activity);
        }
    }
}
