namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using System.ComponentModel;
    using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
    using Jalbeno.Core.FieldConverter.Converter.Activity;
    using Jalbeno.Core.Localization;
    using Jalbeno.Framework.Converter;
    using Jalbeno.Framework.Converter.Interfaces;

    /// <summary>
    ///  Settings for ActivityTimeFlowConverterField
    /// </summary>
    public class ActivityTimeFlowConverterFieldSetting : ListConverterFieldSettingBase
    {
        /// <summary>
        /// One shared, data-free converter per type, advanced to its first element; the settings
        /// use it to describe the available output paths.
        /// </summary>
        static ActivityTimeFlowConverterFieldSetting()
        {
            m_converter = new ActivityTimeFlowElementConverter((Jalbeno.Core.DataModel.ActivityTimeFlowElement)null);
            m_converter.MoveNext();
        }
        private static readonly ActivityTimeFlowElementConverter m_converter;
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityTimeFlowConverterFieldSetting"/> class.
        /// </summary>
        public ActivityTimeFlowConverterFieldSetting()
        {
            Settings = new ActivityTimeFlowConverterFieldInnerSetting();
        }

        /// <summary>
        /// converter service gets invoked via settings (as IConverterFieldSetting). returns an IConverter type
        /// </summary>
        /// <returns>IConverter</returns>
        protected override IConverter GetConverter()
        {
            // get the _converter
            return m_converter;
        }

        /// <summary>
        /// The converter field XML setting.
        /// </summary>
        public ActivityTimeFlowConverterFieldInnerSetting XMLSetting
        {
            get => Settings as ActivityTimeFlowConverterFieldInnerSetting;
            set => Settings = value;
        }

        /// <summary>
        /// Configures this instance.
        /// </summary>
        public override void Configure()
        {
            // Configure fills in defaults, so settings loaded without list settings or with an
            // empty list still produce output.
            if (ListSettings == null)
            {
                ListSettings = [];
            }

            if (ListSettings.Count == 0)
            {
                // The default output is the element "name" written as its plain value.
                ListSettings.Add(new ConverterFieldContentSetting
                                    {
                                        Order = 5,
                                        OutputFormat = "[Value]",
                                        OutputPath = "name"
                                    });
            }

            // The inner setting is created only when missing, so a loaded IsBreak value is never
            // overwritten.
            if (XMLSetting == null)
            {
                XMLSetting = new ActivityTimeFlowConverterFieldInnerSetting
                                {
                                    IsBreak = null
                                };
            }
        }
    }

    /// <summary>
    /// Inner settings of the time flow converter field.
    /// </summary>
    public class ActivityTimeFlowConverterFieldInnerSetting
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is break.
        /// </summary>
        [LocalizedDisplayName("ActivityTimeFlowConverterFieldInnerSetting_IsBreak_DisplayName")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool? IsBreak { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [content base].
        /// </summary>
        [LocalizedDisplayName("ActivityTimeFlowConverterFieldInnerSetting_ContentBase_DisplayName")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool ContentBase { get; set; }
    }
}
