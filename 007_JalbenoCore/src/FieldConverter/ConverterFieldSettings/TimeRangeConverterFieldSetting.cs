/*
 * Defines the settings for a time range field: an inner setting with time format, output style and
 * an optional start filter time, and a non-list setting that stores it as Settings. The start
 * filter time is kept as a nullable TimeSpan and reaches XML only through a string property in
 * duration form, under the element name ReferenceTime.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Settings;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class TimeRangeConverterFieldInnerSetting
    {
        public TimeRangeConverterFieldInnerSetting()
        {
            // Minutes is the default until a caller or deserialization sets another format.
            TimeFormat = ts_TimeFormat.Minutes;
        }

        [LocalizedDisplayName("TimeRangeConverterFieldInnerSetting_TimeFormat")]
        [LocalizedDescription("TimeRangeConverterFieldInnerSetting_TimeFormat_Description")]
        public ts_TimeFormat TimeFormat { get; set; }

        /// <summary>
        /// Gets or sets the output style.
        /// </summary>
        [LocalizedDisplayName("TimeRangeConverterFieldInnerSetting_OutputStyle")]
        public TimeRangeConverterFieldOutputStyle OutputStyle { get; set; }

        [LocalizedDisplayName("TimeRangeConverterFieldInnerSetting_StartFilterTime")]
        [LocalizedDescription("TimeRangeConverterFieldInnerSetting_StartFilterTime_Description")]
        [XmlIgnore]
        public TimeSpan? StartFilterTime { get; set; }
            
        [Browsable(false)]
        [XmlElement(ElementName = "ReferenceTime", DataType = "duration")]
        public string StartFilterTimeString
        {
            get
            {
                // No value serializes as null, so the ReferenceTime element is left out; otherwise
                // XmlConvert writes the duration form, so 90 minutes becomes PT1H30M.
                if (!StartFilterTime.HasValue)
                {
                    return null;
                }
                return XmlConvert.ToString(StartFilterTime.Value);
            }
            set
            {
                // Null or empty text clears the value; text that is not a valid duration makes
                // XmlConvert.ToTimeSpan throw a FormatException.
                StartFilterTime = string.IsNullOrEmpty(value) ? (TimeSpan?) null : XmlConvert.ToTimeSpan(value);
            }
        }
    }

    public class TimeRangeConverterFieldSetting : ConverterFieldSettingBase
    {
        public TimeRangeConverterFieldSetting()
        {
            Settings = new TimeRangeConverterFieldInnerSetting();
        }


        public TimeRangeConverterFieldInnerSetting XmlSetting
        {
            get { return Settings as TimeRangeConverterFieldInnerSetting; }
            set  {Settings=value;}
        }
    }
}
