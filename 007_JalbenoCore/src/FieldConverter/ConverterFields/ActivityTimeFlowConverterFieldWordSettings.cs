namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
    using Jalbeno.Core.FieldConverter.Converter.Activity;
    using Jalbeno.Core.FieldConverter.Tools;
    using Jalbeno.Framework.Converter.Interfaces;
    using Jalbeno.Framework.Extensions;

    /// <summary>Word Settings for ActivityTimeFlowConverterField</summary>
    public class ActivityTimeFlowConverterFieldWordSettings : ListConverterFieldSettingBase, IFieldFormatBuilder
    {
        /// <summary>
        /// One shared converter per type, created with no data; it is used only to describe the
        /// available output paths for Word formats.
        /// </summary>
        static ActivityTimeFlowConverterFieldWordSettings()
        {
            s_converter = new ActivityTimeFlowElementConverter((Jalbeno.Core.DataModel.ActivityTimeFlowElement)null);
            // The converter is advanced once so that it points at its first element before any
            // format is read from it.
            s_converter.MoveNext();
        }
        private static readonly ActivityTimeFlowElementConverter s_converter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityTimeFlowConverterFieldWordSettings"/> class.
        /// </summary>
        public ActivityTimeFlowConverterFieldWordSettings()
        {
            Settings = new ActivityContentConverterFieldWordInnerSettings();
            ListSettings = [];
        }

        /// <summary>
        /// Gets or sets the template XML setting.
        /// as a settings. Is used in documents
        /// </summary>
        public ActivityContentConverterFieldWordInnerSettings XmlSetting
        {
            get => Settings as ActivityContentConverterFieldWordInnerSettings;
            set => Settings = value;
        }

        /// <summary>
        /// converter service gets invoked via settings (as IConverterFieldSetting). returns an IConverter type
        /// </summary>
        /// <returns>IConverter</returns>
        protected override IConverter GetConverter()
        {
            // get the converter
            return s_converter;
        }
        #region IFieldFormatBuilder Members

        /// <summary>
        /// Builds the field format string.
        /// </summary>
        /// <returns></returns>
        public string ToFieldFormatString()
        {
            // The shared converter is rewound before use because an earlier call may have left it
            // in another position.
            s_converter.Reset();
            s_converter.MoveNext();
            // Get the converter
            var wordFormat = ConverterTools.GetFormatValueForWord(this, s_converter);

            // It is rewound again after the format is built so the next user finds it at the first
            // element; the shared static state makes this method unsafe to run in parallel.
            s_converter.Reset();
            s_converter.MoveNext();

            // append item
            var item = string.Empty;

            var additionalSetting = XmlSetting;
            // fill the item option
            if (additionalSetting != null && !string.IsNullOrEmpty(additionalSetting.Item))
            {
                // The item option comes first in the field code, as in "§item_3".
                item += string.Format("§item_{0}", additionalSetting.Item);
            }

            var filter = string.Empty;
            // fill the filter option
            if (additionalSetting != null && !string.IsNullOrEmpty(additionalSetting.Filter))
            {
                filter = additionalSetting.Filter;
            }

            if(additionalSetting != null)
            {
                if (additionalSetting.BreaksOnly.HasValue)
                {
                    // BreaksOnly true adds "IsBreak_1" and false adds "IsBreak_0", joined to any
                    // user filter with "|", for example "x|IsBreak_1".
                    filter = filter.Add("IsBreak" + (additionalSetting.BreaksOnly.Value ? "_1" : "_0"), "|");
                }
            }

            // The filter option uses the "§" prefix, like the options around it; the filter
            // is written only when it is not empty.
            if (!string.IsNullOrEmpty(filter))
            {
                item += string.Format("§filter_{0}", filter);
            }

            

            // fill options to word format
            // format
            if (!string.IsNullOrEmpty(wordFormat))
            {
                item += string.Format("§format_{0}", wordFormat);
            }

            // separator
            if (!string.IsNullOrEmpty(Seperator))
            {
                item += string.Format("§separator_{0}", Seperator);
            }

            // An empty string is returned when no option is set.
            return item;
        }
        #endregion
    }
}
