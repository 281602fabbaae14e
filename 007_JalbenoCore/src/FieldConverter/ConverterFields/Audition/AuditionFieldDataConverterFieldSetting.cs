/*
 * Settings for an audition field-data list. The inner setting stores item and group filters plus
 * the chosen field type ids, and the outer class exposes it as XmlSetting over the base's
 * Settings. A static AuditionFieldDataConverter, created with null data and advanced once, is
 * shared by all instances and returned by GetConverter. Configure adds a default content line when
 * none exists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Converter.Audition;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.ConverterFields.Audition
{
    /// <summary>
    /// ItemFilter and GroupFilter feed the Word option string built by
    /// AuditionFieldDataWordConverterFieldSetting. AuditionFieldTypeIds is what
    /// AuditionFieldDataConverterField resolves into field types.
    /// </summary>
    [XmlRoot]
    public class AuditionFieldDataConverterFieldInnerSetting
    {
        public AuditionFieldDataConverterFieldInnerSetting()
        {
        }

        public string ItemFilter { get; set; }

        public string GroupFilter { get; set; }

        public CollectionWithFunctions<int> AuditionFieldTypeIds { get; set; }
    }
    /// <summary>
    /// Parameter für das Umwandeln eines z.B.: Templatefeldes
    /// im Falle von ts_DataAuditionFieldData
    /// in den gewünschten OutputFormaten
    /// </summary>
    public class AuditionFieldDataConverterFieldSetting : ListConverterFieldSettingBase
    {
        static AuditionFieldDataConverterFieldSetting()
        {
            m_converter = new AuditionFieldDataConverter((IAuditionFieldData)null);
            m_converter.MoveNext();
        }

        public AuditionFieldDataConverterFieldSetting()
        {
            this.XmlSetting = new AuditionFieldDataConverterFieldInnerSetting();
        }

        public AuditionFieldDataConverterFieldInnerSetting XmlSetting
        {
            get { return this.Settings as AuditionFieldDataConverterFieldInnerSetting; }
            set { this.Settings = value; }
        }

        protected override IConverter GetConverter()
        {
            return m_converter;
        }

        private static readonly AuditionFieldDataConverter m_converter;

        /// <summary>
        /// Creates ListSettings when it is null. Only when the list is empty does it add one line
        /// of Order 5 that prints the Value path through [Value]; existing lines are left
        /// unchanged.
        /// </summary>
        public override void Configure()
        {
            if (ListSettings == null)
            {
                ListSettings = new List<ConverterFieldContentSetting>();
            }

            if (ListSettings.Count == 0)
            {
                ListSettings.Add(new ConverterFieldContentSetting { Order = 5, OutputFormat = "[Value]", OutputPath = "Value" });
            }
        }
    }
}
