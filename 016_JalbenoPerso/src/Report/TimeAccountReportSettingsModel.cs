/*
 * Holds report settings: a list of time accounts, two flags and a template. The template is kept
 * for XML serialization only as its id, since the object itself is excluded, and is looked up in
 * the data cache on first read.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.Report {
    public class TimeAccountReportSettingsModel {
        private readonly IList<ts_DataTimeAccount> m_accounts;
        private ts_DataTemplate m_template;

        public TimeAccountReportSettingsModel() {
            m_accounts = new List<ts_DataTimeAccount>();
        }

        public IList<ts_DataTimeAccount> Accounts => m_accounts;
        public bool OnlyDepartmentSum { get; set; }

        public bool AddHourColumnForDayUnit { get; set; }

        public int? TemplateId { get; set; }

        [XmlIgnore]
        [CanBeNull]
        public ts_DataTemplate Template {
            get {
                // If the lookup yields null, the field stays null, so the cache is queried again
                // on each later read.
                if (m_template == null) {
                    if (TemplateId.HasValue) {
                        m_template = DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTemplate_C, ts_DataTemplate>(TemplateId.Value);
                    }
                }

                return m_template;
            }

            set {
                m_template = value;
                // Setting the template to null also clears TemplateId.
                if (m_template == null) {
                    TemplateId = null;
                }
                else {
                    TemplateId = m_template.TemplateId;
                }
            }
        }
    }
}
