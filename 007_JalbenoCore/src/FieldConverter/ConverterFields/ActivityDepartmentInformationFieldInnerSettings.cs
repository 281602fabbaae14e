/*
 * Defines the XML-serializable inner settings that list the department ids to show.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Because of XmlElement, each id is written as its own DepartmentIds element directly under
    /// this root, with no wrapper element. When the list is null,
    /// ActivityDepartmentInformationField falls back to the parameter item or to an empty id list.
    /// </summary>
    [XmlRoot(nameof(ActivityDepartmentInformationFieldInnerSettings))]
    public class ActivityDepartmentInformationFieldInnerSettings
    {
        /// <summary>
        /// Gebe an welche BusinessUnits angezeigt werden sollen (leer läst keine Filterung zu)
        /// </summary>
        [LocalizedDescription("ActivityDepartmentInformationFieldInnerSettings_DepartmentIds_Description")]
        [LocalizedDisplayName("ActivityDepartmentInformationFieldInnerSettings_DepartmentIds_DisplayName")]
        [XmlElement("DepartmentIds")]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        [Editor("Jalbeno.Core.Forms.UiEditors.DepartmentListUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [CanBeNull]
        public List<int> DepartmentIds { get; set; }
    }
}
