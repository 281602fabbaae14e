/*
 * Holds the task-type filter for a project task field as a list of type names. The list is
 * serialized under the element TaskTypeNames and edited through a tree editor named by a type
 * string.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.Core.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// TaskTypeNames has no initializer, so it stays null until it is assigned or filled by
    /// deserialization.
    /// </summary>
    public class ProjectTaskConverterFieldsInnerSettings
    {
        #region Fields

        [Browsable(false)]
        private IList<ts_DataProjectTaskType> m_taskTypeNames;

        private HashSet<ts_DataProjectTaskType> m_taskTypes;
        private List<ts_DataProjectTaskType> m_object;

        #endregion

        #region TaskTypeNames

        /// <summary>
        /// Ids der Vorgangsarten im Filter-Feld.
        /// </summary>
        [LocalizedDisplayName("TaskTypeArea_Caption")]
        [XmlElement("TaskTypeNames")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.ProjectTaskTypeTreeUIEditor, TelveTix.Forms", typeof (UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public List<string> TaskTypeNames { get; set; }

        #endregion
    }
}
