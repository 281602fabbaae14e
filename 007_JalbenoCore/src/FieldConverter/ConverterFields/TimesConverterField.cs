/*
 * Formats one or two times taken from an item of type T as text, and provides the static helpers
 * that TimeRangeConverterField reuses. GetValue picks a formatter from date-time format settings
 * or from a plain parameter pattern. It prints the start-end pair when both delegates exist and
 * otherwise the single available time. A time equal to the start of ts_DateTime.BaseDatePeriod
 * counts as missing and is left out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class TimesConverterField<T> : ConverterFieldBase<T>
    {
        private const string DefaultSeparator = " - ";

        private readonly string m_separator;

        private readonly string m_name;

        private readonly Func<T, DateTime?> m_start;

        private readonly Func<T, DateTime?> m_end;
        /// <summary>
        /// Text written before the end time when the start is missing from a pair.
        /// </summary>
        private readonly string m_onlySecondTimePrefix;

        /// <summary>
        /// Text written before the start time when the end is missing from a pair.
        /// </summary>
        private readonly string m_onlyFirstTimePrefix;

        private readonly string m_description;

        public TimesConverterField([LocalizationRequired(false)] string name,
                                   Func<T, DateTime?> time)
                : this(name,
                       string.Empty,
                       time)
        {
        }

        /// <summary>
        /// Single-time form: time becomes the start, the end delegate is null and the separator
        /// empty, so GetValue prints just that time.
        /// </summary>
        public TimesConverterField([LocalizationRequired(false)] string name,
                                   [LocalizationRequired] string description,
                                   Func<T, DateTime?> time)
                : this(name,
                       description,
                       time,
                       null,
                       string.Empty)
        {
        }

        public TimesConverterField([LocalizationRequired(false)] string name,
                                   Func<T, DateTime?> start,
                                   Func<T, DateTime?> end)
                : this(name,
                       start,
                       end,
                       DefaultSeparator)
        {
        }

        public TimesConverterField([LocalizationRequired(false)] string name,
                                   Func<T, DateTime?> start,
                                   Func<T, DateTime?> end,
                                   string separator)
                : this(name,
                       string.Empty,
                       start,
                       end,
                       separator)
        {
        }

        public TimesConverterField([LocalizationRequired(false)] string name,
                                   [LocalizationRequired] string description,
                                   Func<T, DateTime?> start,
                                   Func<T, DateTime?> end,
                                   string separator)
                : this(name,
                       description,
                       separator,
                       string.Empty,
                       string.Empty,
                       start,
                       end)
        {
        }

        /// <summary>
        /// Passes a null description, whereas the overloads that take no description pass
        /// string.Empty.
        /// </summary>
        public TimesConverterField([Localizable(false)] string name,
                                   string separator,
                                   string onlySecondTimePrefix,
                                   string onlyFirstTimePrefix,
                                   Func<T, DateTime?> start,
                                   Func<T, DateTime?> end)
                : this(name,
                       null,
                       separator,
                       onlySecondTimePrefix,
                       onlyFirstTimePrefix,
                       start,
                       end)
        {
        }

        public TimesConverterField([LocalizationRequired(false)] string name,
                                   [LocalizationRequired] string description,
                                   string separator,
                                   string onlySecondTimePrefix,
                                   string onlyFirstTimePrefix,
                                   Func<T, DateTime?> start,
                                   Func<T, DateTime?> end)
        {
            m_separator = separator;
            m_name = name;
            m_start = start;
            m_end = end;
            m_onlySecondTimePrefix = onlySecondTimePrefix;
            m_onlyFirstTimePrefix = onlyFirstTimePrefix;
            m_description = description;
        }

        public override string Name => m_name;

        public override string Description => m_description;

        public override Type SettingsType => typeof(DateTimeFormatConverterFieldSetting);

        public override string GetValue(T data, IConverterFieldSetting parameter,
                                        IDictionary<string, object> settingsDictionary)
        {
            DateTimeFormatConverterFieldSetting settings;
            Func<DateTime, string> valueFunc;
            // Format settings use their configured time format. Any other parameter falls back to
            // DateTime.ToString, using Pattern from FieldConverterParameters when the parameter is
            // one and the default settings' pattern otherwise.
            if (parameter is DateTimeFormatConverterFieldSetting xList)
            {
                settings = xList;
                valueFunc = time => ts_DateTime.TimeFormat(time, settings.XmlSetting.TimeFormat);
            }
            else
            {
                settings = new DateTimeFormatConverterFieldSetting();
                if (parameter is FieldConverterParameters paramUnit)
                {
                    settings.Pattern = paramUnit.Pattern;
                }

                valueFunc = time => time.ToString(settings.Pattern);
            }

            // No start filter or duration applies here, unlike TimeRangeConverterField; the two
            // times are printed as the delegates return them.
            if (m_end != null && m_start != null)
            {
                return GetStartEndString(m_start(data), m_end(data), valueFunc, m_separator, m_onlyFirstTimePrefix, m_onlySecondTimePrefix);
            }

            if (m_end != null)
            {
                return GetTimeString(m_end(data), valueFunc);
            }
            if (m_start != null)
            {
                return GetTimeString(m_start(data), valueFunc);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns empty for null or the base-period start, and the formatted value otherwise.
        /// </summary>
        public static string GetTimeString(DateTime? time,
                                           Func<DateTime, string> getValueFunc)
        {
            if (time != null &&
                time.Value != ts_DateTime.BaseDatePeriod.Start)
            {
                return getValueFunc(time.Value);
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds one string from a start and an end, skipping either one when it is null or equals
        /// the base-period start. Both missing gives an empty string.
        /// </summary>
        public static string GetStartEndString(DateTime? start,
                                               DateTime? end,
                                               Func<DateTime, string> getValueFunction,
                                               string separator,
                                               string onlyFirstTimePrefix,
                                               string onlySecondTimePrefix)
        {
            string result = string.Empty;
            if (start != null &&
                start.Value != ts_DateTime.BaseDatePeriod.Start)
            {
                result = getValueFunction(start.Value);
            }

            if (end != null &&
                end.Value != ts_DateTime.BaseDatePeriod.Start)
            {
                string endValue = getValueFunction(end.Value);
                // Only the end is present. It becomes onlySecondTimePrefix, a space and the end
                // value, and AddWithSpace adds that to the empty result.
                if (string.IsNullOrEmpty(result))
                {
                    result = result.AddWithSpace(string.Concat(onlySecondTimePrefix, " ", endValue));
                }
                else
                {
                    // Both times are present, so Add joins the end value to the start using
                    // separator.
                    result = result.Add(endValue, separator);
                }
            }
            else if (!string.IsNullOrEmpty(result))
            {
                // Only the start is present, so onlyFirstTimePrefix goes in front of it through
                // AddWithSpace.
                result = onlyFirstTimePrefix.AddWithSpace(result);
            }

            return result;
        }
    }
}
