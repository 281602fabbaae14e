/*
 * Holds a user's dispo calendar settings, including print settings, as XML-serializable
 * properties. The constructor seeds the defaults, and the Department property turns the persisted
 * DepartmentId into a department object loaded from ts_evt.DataCache on first read.
 */
namespace Jalbeno.Dispo.Activities
{
    using System.Collections.Generic;
    using System.Drawing.Printing;
    using System.Xml.Serialization;

    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.AttributeClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Global;
    using Jalbeno.DataClasses.Perso;
    using Jalbeno.Framework.Annotations;

    /// <summary>
    /// Custom Settings fuer den Dispo Kalender. (Hier auch Printersettings!)
    /// </summary>
    [XmlRoot]
    [SettingsInfo("DispoCalender", "Usersettings")]
    public class DispoCalenderSettingsModel
    {
        /// <summary>
        /// These defaults apply only to a fresh instance: an empty OwnerGroups list, A4 paper,
        /// landscape printing and counting by Termine. Every other property keeps its type default
        /// until it is set or deserialized.
        /// </summary>
        public DispoCalenderSettingsModel()
        {
            OwnerGroups = new List<string>();
            PrintPaperKind = PaperKind.A4;
            PrintLandscape = true;
            ActivityCounting = ActivityCounting.Termine;
        }

        #region properties

        [XmlElement("OwnerGroups")]
        public List<string> OwnerGroups { get; set; }

        [XmlElement("DepartmentId")]
        public int DepartmentId { get; set; }

        [XmlElement("AutoResize")]
        public bool AutoResize { get; set; }

        [XmlElement("YearViewMonthCount")]
        public int YearViewMonthCount { get; set; }

        [XmlElement("ShowSubscriptions")]
        public bool ShowSubscriptions { get; set; }

        [XmlElement("ShowProductionNo")]
        public bool ShowProductionNo { get; set; }

        [XmlElement("ShowStartTime")]
        public bool ShowStartTime { get; set; }

        #region Druckeinstellungen

        [XmlElement("PrintPaperKind")]
        public PaperKind PrintPaperKind { get; set; }

        [XmlElement("PrintLandscape")]
        public bool PrintLandscape { get; set; }

        /// <summary>
        /// Stored under the element name CountAppointments rather than the property name, so saved
        /// files use that tag.
        /// </summary>
        [XmlElement("CountAppointments")]
        public ActivityCounting ActivityCounting { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// Not serialized; only DepartmentId is persisted, and this property resolves it to the
        /// object.
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        public ts_DataDepartment Department
        {
            get
            {
                // Loads only when DepartmentId is positive and nothing is cached yet, so an ID of
                // 0 or -1 returns null unless a department was assigned through the setter.
                if (DepartmentId > 0 && m_department == null)
                {
                    m_department = ts_evt.DataCache
                        .GetDataByPrimaryKeyOrDefault<ts_DataDepartment_C, ts_DataDepartment>(DepartmentId);
                }

                return m_department;
            }
            set
            {
                m_department = value;
                // Clearing the department writes -1, which the getter treats as no department.
                if (m_department == null)
                {
                    DepartmentId = -1;
                    return;
                }

                DepartmentId = m_department.DepartmentId;
            }
        }

        [XmlElement("Interval")]
        public TimeInterval Interval { get; set; }

        private ts_DataDepartment m_department;
    }
}
