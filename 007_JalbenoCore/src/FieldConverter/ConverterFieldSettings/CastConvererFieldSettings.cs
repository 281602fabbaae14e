/*
 * Defines the settings for a subscription list field: an inner settings object holding the output
 * style, and a list setting that pairs it with one shared SubscriptionConverter. The converter is
 * built once in the static constructor from a null subscription and advanced with MoveNext, then
 * returned to every instance through GetConverter. Configure overwrites any existing content
 * entries with a single entry reading shortname, joined by " / ", and sets the style to
 * SubscriptionOrEmpty.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class SubscriptionConvererFieldInnerSettings
    {
        #region Outputformat

        /// <summary>
        /// Gets or sets the output-style; i.e. the format of the value.
        /// </summary>
        [LocalizedDisplayName("SubscriptionConvererFieldInnerSettings_OutputStyle")]
        [System.Xml.Serialization.XmlElement]
        public SubscriptionOutputStyle OutputStyle { get; set; }

        #endregion
    }

    public class SubscriptionsConverterFieldSettings : ListConverterFieldSettingBase
    {
        private static readonly SubscriptionConverter m_converter;

        /// <summary>
        /// A static constructor runs once before first use, so all instances share this one
        /// converter.
        /// </summary>
        static SubscriptionsConverterFieldSettings()
        {
            m_converter = new SubscriptionConverter((ts_DataActivitySubscription)null);
            m_converter.MoveNext();
        }

        public SubscriptionsConverterFieldSettings([NotNull] SubscriptionConvererFieldInnerSettings innerSettings)
        {
            SettingXml = innerSettings;
        }

        public SubscriptionsConverterFieldSettings()
            : this(new SubscriptionConvererFieldInnerSettings())
        {
        }

        /// <summary>
        /// Reads Settings through an as cast, so it yields null when Settings holds another type.
        /// </summary>
        public SubscriptionConvererFieldInnerSettings SettingXml
        {
            get { return Settings as SubscriptionConvererFieldInnerSettings; }
            set { Settings = value; }
        }

        protected override IConverter GetConverter()
        {
            return m_converter;
        }

        public override void Configure()
        {
            Seperator = " / ";
            ListSettings = new List<ConverterFieldContentSetting>
                               {
                                   new ConverterFieldContentSetting {Order = 5, OutputFormat = "[Value]", OutputPath = "shortname"}
                               };
            SettingXml.OutputStyle = SubscriptionOutputStyle.SubscriptionOrEmpty;
        }



    }
}
