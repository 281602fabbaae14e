/*
 * Extends the dynamic-list inner settings of a checklist field with three filters under the Filter
 * category: group ids, a nullable availability flag and the allowed item statuses. The constructor
 * sets all three so none starts as a missing list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// Without a name, XmlRoot uses the class name as the root element name.
    /// </summary>
    [XmlRoot]
    public class ChecklistConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
    {
        /// <summary>
        /// Backing field of GroupIds; the constructor fills it with an empty list.
        /// </summary>
        private List<int> m_groupIds;

        public ChecklistConverterFieldInnerSettings()
        {
            GroupIds = new List<int>();
            // Null is the unset state of this nullable flag, distinct from both true and false.
            OnlyAvailable = null;
            // Starts as an empty collection, with no status entries.
            ItemStatus = new CollectionWithFunctions<CheckListItemStatus>();
        }

        [LocalizedDisplayName("ChecklistConverterField_Group_DisplayName")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.GroupUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public List<int> GroupIds
        {
            get { return m_groupIds; }
            set { m_groupIds = value; }
        }

        [LocalizedDisplayName("ChecklistConverterField_OnlyAvailable_DisplayName")]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedNullableBooleanConverter))]
        public bool? OnlyAvailable { get; set; }

        [LocalizedDisplayName("ChecklistConverterField_ItemStatus_DisplayName")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<CheckListItemStatus>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<CheckListItemStatus> ItemStatus { get; set; }
    }
}
