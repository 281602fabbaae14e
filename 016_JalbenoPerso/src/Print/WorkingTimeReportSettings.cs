/*
 * Report settings whose serialized state is a list of time account ids, a list of sum type enum
 * values and an optional template id. The SumTyps and Template properties are excluded from XML.
 * On first read they resolve those ids through the data cache and keep the result. Setting either
 * property writes the ids back, so the serialized state follows whatever objects were assigned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Perso.Rapport;

namespace Jalbeno.Perso.Print
{
    [SettingsInfo("Report", "WorkingTimeReportSettings")]
    public class WorkingTimeReportSettings
    {
        /// <summary>
        /// Cache for SumTyps; once it is filled, later edits to the id lists are not reflected
        /// until SumTyps is assigned again.
        /// </summary>
        private SumTypeAccount[] m_sumTyps;
        private ts_DataTemplate m_template;

        public WorkingTimeReportSettings()
        {
            // Empty lists keep the SumTyps getter working when nothing was deserialized into them.
            SumTypeEnums = new List<int>(0);
            SumTypeAccountIds = new List<int>(0);
        }

        public List<int> SumTypeAccountIds { get; set; }

        public List<int> SumTypeEnums { get; set; }

        public int? TemplateId { get; set; }

        [XmlIgnore]
        public SumTypeAccount[] SumTyps
        {
            get
            {
                if (m_sumTyps == null)
                {
                    IList<ts_DataTimeAccount> accounts = ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataTimeAccount_C, ts_DataTimeAccount>(SumTypeAccountIds);
                    // Account-based entries come first, then enum-based ones; Union drops any
                    // entries that its default equality comparer treats as equal.
                    m_sumTyps = accounts.Select(n => new SumTypeAccount(n)).Union(SumTypeEnums.Select(n => new SumTypeAccount((WorkingTimeMonthReportData.SumType)n))).ToArray();
                }
                return m_sumTyps;
            }
            set
            {
                m_sumTyps = value;

                // An entry with neither a time account nor a sum type is left out of both lists.
                SumTypeAccountIds = m_sumTyps.Where(n => n.TimeAccount != null).Select(n => n.TimeAccount.TimeAccountId).ToList();
                SumTypeEnums = m_sumTyps.Where(n => n.SumType.HasValue).Select(n => (int)n.SumType.Value).ToList();
            }
        }

        [XmlIgnore]
        [CanBeNull]
        public ts_DataTemplate Template
        {
            get
            {
                // A missing template leaves the cache null, so each later read queries the data
                // cache again.
                if (m_template == null)
                {
                    if (TemplateId.HasValue)
                    {
                        m_template = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTemplate_C, ts_DataTemplate>(TemplateId.Value);
                    }
                }

                return m_template;
            }
            set
            {
                m_template = value;
                // Assigning null clears TemplateId, so later reads return null without a lookup.
                if (m_template == null)
                {
                    TemplateId = null;
                }
                else
                {
                    TemplateId = m_template.TemplateId;
                }
            }
        }

        public SumPeriodType SumPeriod { get; set; }
    }
}
