/*
 * Holds a master plan's persisted choices: a plan layout, a season and optional column groups. The
 * layout and season are written to XML as ids, while the objects themselves are resolved from the
 * data cache and kept in memory.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    [SettingsInfo("ActivityPlanSettings", "ActivityPlanSettings")]
    public class MasterPlanConfiguration
    {
        /// <summary>
        /// Loaded from the data cache the first time it is read while the id is non-zero, then
        /// cached. Setting null clears the cached object but keeps the id, so a later read loads
        /// that layout again.
        /// </summary>
        [CanBeNull]
        [XmlIgnore]
        public ts_DataPlanLayout Plan
        {
            get
            {
                if (m_plan == null && PlanLayoutId != 0)
                    m_plan = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPlanLayout_C, ts_DataPlanLayout>(PlanLayoutId);
                return m_plan;
            }
            set
            {
                m_plan = value;
                if (value != null)
                    m_planLayoutId = value.PlanLayoutId;
            }
        }

        [XmlAttribute]
        public int PlanLayoutId
        {
            get { return m_planLayoutId; }
            // A new id drops the cached layout, so the next read of Plan loads the matching one.
            set { m_planLayoutId = value; m_plan = null;}
        }

        [XmlIgnore]
        public ts_DataSeason Season { get; set; }

        [XmlAttribute]
        public int SeasonId
        {
            // Without a season, this read falls back to today's season and stores it in Season.
            // -100 marks that no season exists for today.
            get
            {
                if (Season == null)
                {
                    Season = ts_DataSeason_C.GetSeasonFromDate(Date.Today);
                    if (Season == null)
                        return -100;
                }
                return Season.SeasonId;
            }
            set
            {
                // -100 clears the season. A later read still tries today's season first.
                if (value == -100)
                {
                    Season = null;
                }
                else
                {
                    Season = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSeason_C,ts_DataSeason>(value);
                }
            }
        }

        [CanBeNull]
        [XmlElement]
        public List<ColumGroupIndex> GroupColumns { get; set; }

        #region Privates

        private ts_DataPlanLayout m_plan;
        private int m_planLayoutId;

        #endregion
    }
}
