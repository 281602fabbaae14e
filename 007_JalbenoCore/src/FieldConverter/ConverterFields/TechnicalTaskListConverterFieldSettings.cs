/*
 * Defines the stored settings for the technical-task list field. The outer settings object always
 * starts with technical-task inner settings, and those inner settings add a serialized list of
 * department ids. Every outer instance hands out the same converter for its options.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;

using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class TechnicalTaskListConverterFieldSettings : ListConverterFieldSettingBase
    {
        private static readonly TechnicalTaskConverter Converter;

        /// <summary>
        /// Runs once per type. It builds the converter with a null job and advances it once with
        /// MoveNext before GetConverter can return it.
        /// </summary>
        static TechnicalTaskListConverterFieldSettings()
        {
            Converter = new TechnicalTaskConverter((ActivityJob)null);
            Converter.MoveNext();
        }

        public TechnicalTaskListConverterFieldSettings()
        {
            Settings = new TechnicalTaskListConverterFieldInnerSettings();
        }

        /// <summary>
        /// Exposes Settings as the inner type for XML serialization. The getter returns null if
        /// Settings holds another type.
        /// </summary>
        public TechnicalTaskListConverterFieldInnerSettings XMLSettings
        {
            get { return Settings as TechnicalTaskListConverterFieldInnerSettings; }
            set { Settings = value; }
        }

        protected override IConverter GetConverter() => Converter;
    }

    public class TechnicalTaskListConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
    {
        public TechnicalTaskListConverterFieldInnerSettings()
        {
            // Starts empty; the field skips department filtering when the list is empty.
            DepartmentIds = new List<int>();
        }

        [XmlElement("DepartmentIds")]
        [LocalizedDisplayName("TechnicalTaskListConverterFieldInnerSettings_DepartmentIds_DisplayName")]
        [LocalizedDescription("TechnicalTaskListConverterFieldInnerSettings_DepartmentIds_Description")]
        [Editor("Jalbeno.Core.Forms.UiEditors.DepartmentListUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public System.Collections.Generic.List<int> DepartmentIds { get; set; }
    }
}
