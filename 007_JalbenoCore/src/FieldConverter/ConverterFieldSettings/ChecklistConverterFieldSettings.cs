/*
 * Holds the settings of a checklist list field. The base Settings object is a
 * ChecklistConverterFieldInnerSettings, and GetConverter returns one CheckListItemConverter shared
 * by every instance.
 */
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// This is a setting class, used by the ListField-types
    /// </summary>
    public class ChecklistConverterFieldSettings : ListConverterFieldSettingBase
    {
        /// <summary>
        /// Built once per type with a null item, so no instance creates its own converter.
        /// </summary>
        private static readonly CheckListItemConverter m_converter = new CheckListItemConverter((ts_DataCheckListItem)null);

        static ChecklistConverterFieldSettings()
        {
            // Advanced once by MoveNext before any instance exists; GetConverter hands it out in
            // that state.
            m_converter.MoveNext();
        }

        public ChecklistConverterFieldSettings()
        {
            Settings = new ChecklistConverterFieldInnerSettings();
        }

        public ChecklistConverterFieldInnerSettings XmlSettings
        {
            get { return Settings as ChecklistConverterFieldInnerSettings; }
            set { Settings = value; }
        }

        protected override IConverter GetConverter()
        {
            return m_converter;
        }
    }
}
