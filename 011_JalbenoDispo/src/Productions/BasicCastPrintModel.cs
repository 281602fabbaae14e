/*
 * Holds the options for a cast print: the locked and cover flags, the selection and sort mode, and
 * one template each for single-part and multi-part output. Each template is kept both as an id and
 * as a cached object. Only the ids and flags take part in XML serialization. After loading, each
 * template object is fetched by its id from the data cache on first read. Assigning a template
 * object sets its id at the same time.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Guard;
using ActivityCastPlan = Jalbeno.DataClasses.Plan.ActivityCastPlan;

namespace Jalbeno.Dispo.Productions
{
    public class BasicCastPrintModel
    {
        /// <summary>
        /// Cached template objects; null means not loaded yet, or no template chosen.
        /// </summary>
        private ts_DataTemplate m_singlePartTemplate;
        private ts_DataTemplate m_multiPartTemplate;

        /// <summary>
        /// With Locked Roles & WorkArea
        /// </summary>
        public bool WithLocked { get; set; }
        /// <summary>
        /// With Cover
        /// </summary>
        public bool WithCover { get; set; }
        /// <summary>
        /// Name of Settings to reload
        /// </summary>
        [XmlIgnore]
        public string SettingsName { get; set; }
        /// <summary>
        /// Sort/Select Mode
        /// </summary>
        public ActivityCastPlan.SelectSort SelectAndSort { get; set; }
        /// <summary>
        /// Single Part Template Id
        /// </summary>
        public int SinglePartTemplateId { get; set; }
        /// <summary>
        /// Multi Part Template Id
        /// </summary>
        public int MultiPartTemplateId { get; set; }
        /// <summary>
        /// Single Part Template
        /// </summary>
        [XmlIgnore]
        public ts_DataTemplate SinglePartTemplate
        {
            get
            {
                // Loads on first read and keeps the result. If the lookup yields null, nothing is
                // cached, and the next read tries again. Setting SinglePartTemplateId directly
                // does not reset an object that is already cached.
                return m_singlePartTemplate ?? (m_singlePartTemplate = LoadTemplate(SinglePartTemplateId));
            }
            set
            {
                // Null clears both the id and the cached object, so that id 0 keeps meaning no
                // template.
                if (value == null)
                {
                    SinglePartTemplateId = 0;
                    m_singlePartTemplate = null;
                }
                else
                {
                    SinglePartTemplateId = value.TemplateId;
                    m_singlePartTemplate = value;
                }
            }
        }

        /// <summary>
        /// Multi Part Template
        /// </summary>
        [XmlIgnore]
        public ts_DataTemplate MultiPartTemplate
        {
            get
            {
                // Same lazy load as the single-part getter; a null result is not cached, and a
                // later change to MultiPartTemplateId alone leaves a cached object in place.
                return m_multiPartTemplate ?? (m_multiPartTemplate = LoadTemplate(MultiPartTemplateId));
            }
            set
            {
                if (value == null)
                {
                    MultiPartTemplateId = 0;
                    m_multiPartTemplate = null;
                }
                else
                {
                    MultiPartTemplateId = value.TemplateId;
                    m_multiPartTemplate = value;
                }
            }
        }

        /// <summary>
        /// Id 0 stands for no template and returns null without asking the data cache.
        /// </summary>
        private ts_DataTemplate LoadTemplate(int id)
        {
            return id == 0 ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTemplate_C, ts_DataTemplate>(id);
        }
    }
}
