/*
 * Formats a time span taken from an item of type T, as start and end times or as a duration in
 * minutes or hours. Start and end come from two delegates; if only one delegate is given, that
 * single time is formatted instead. Time range settings bring their own time format, and other
 * parameters supply a DateTime pattern. When both delegates exist, an optional start filter time
 * can first move the start to that time of day or clear the range. The time strings themselves are
 * built by the static helpers of TimesConverterField.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Settings;

using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    [SuppressMessage("ReSharper", "AnnotationRedundancyInHierarchy")]
    public class TimeRangeConverterField<T> : ConverterFieldBase<T>
    {
        private const string DefaultSeparator = " - ";

        private readonly string m_separator;

        private readonly string m_name;


        private readonly Func<T, DateTime?> m_start;

        private readonly Func<T, DateTime?> m_end;

        /// <summary>
        /// Text placed before the end time when the start is missing.
        /// </summary>
        private readonly string m_onlySecondTimePrefix;

        /// <summary>
        /// Text placed before the start time when the end is missing.
        /// </summary>
        private readonly string m_onlyFirstTimePrefix;

        private string m_description;

        public TimeRangeConverterField([LocalizationRequired(false)] string name,
                                       Func<T, DateTime?> start,
                                       Func<T, DateTime?> end)
                : this(name,
                       start,
                       end,
                       DefaultSeparator)
        {
        }

        public TimeRangeConverterField([LocalizationRequired(false)] string name,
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

        public TimeRangeConverterField([LocalizationRequired(false)] string name,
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
        public TimeRangeConverterField([Localizable(false)] string name,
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

        public TimeRangeConverterField([LocalizationRequired(false)] string name,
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

        public override Type SettingsType => typeof(TimeRangeConverterFieldSetting);

        public override string GetValue(T data, IConverterFieldSetting parameter,
                                        IDictionary<string, object> settingsDictionary)
        {
            TimeRangeConverterFieldSetting settings;
            Func<DateTime, string> valueFunc;

            // Time range settings format through ts_DateTime.TimeFormat with their own time
            // format. Any other parameter gets fresh default settings, takes Pattern from
            // FieldConverterParameters when it is one, and formats with
            // DateTime.ToString(pattern).
            if (parameter is TimeRangeConverterFieldSetting xList)
            {
                settings = xList;
                valueFunc = time => ts_DateTime.TimeFormat(time, settings.XmlSetting.TimeFormat);
            }
            else
            {
                // These default settings also supply XmlSetting below, so in this path their
                // defaults decide the output style and start filter time.
                settings = new TimeRangeConverterFieldSetting();
                if (parameter is FieldConverterParameters paramUnit)
                {
                    settings.Pattern = paramUnit.Pattern;
                }

                valueFunc = time => time.ToString(settings.Pattern);
            }

            // The start filter and duration output apply only when both delegates are set. A
            // single delegate's time is formatted directly, with no adjustment.
            if (m_end != null && m_start != null)
            {
                DateTime? start = m_start(data);
                DateTime? end = m_end(data);
                this.AdjustStartAndEndDate(ref start, ref end, settings.XmlSetting.StartFilterTime);

                if (settings.XmlSetting.OutputStyle == TimeRangeConverterFieldOutputStyle.StartEndTime)
                {
                    return TimesConverterField<T>.GetStartEndString(start,
                                                                    end,
                                                                    valueFunc,
                                                                    this.m_separator,
                                                                    m_onlyFirstTimePrefix,
                                                                    m_onlySecondTimePrefix);
                }

                // Every style other than StartEndTime gives a duration; only DurationHours turns
                // it into hours text.
                return this.GetDuration(start,
                                        end,
                                        settings.XmlSetting.OutputStyle == TimeRangeConverterFieldOutputStyle.DurationHours);
            }

            if (m_end != null)
            {
                return TimesConverterField<T>.GetTimeString(m_end(data),
                                                            valueFunc);
            }

            if (m_start != null)
            {
                return TimesConverterField<T>.GetTimeString(m_start(data),
                                                            valueFunc);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns empty when either date is null or equals the start of
        /// ts_DateTime.BaseDatePeriod, which these fields treat as no time. Otherwise the span is
        /// measured through a Zeitraum and written as total minutes, or as hours text when inHours
        /// is set. TotalMinutes is a double, so 90 minutes prints as "90" and 90.5 minutes as
        /// "90.5" in cultures that use a point.
        /// </summary>
        private string GetDuration(DateTime? dateStart,
                                   DateTime? dateEnd,
                                   bool inHours)
        {
            if (dateStart != null && dateStart != ts_DateTime.BaseDatePeriod.Start &&
                dateEnd != null && dateEnd != ts_DateTime.BaseDatePeriod.Start)
            {
                Zeitraum interval = new Zeitraum(dateStart,
                                                 dateEnd);
                TimeSpan duration = interval.GetTimeSpan();
                if (inHours)
                {
                    return duration.TotalMinutes.ToHourString();
                }

                return duration.TotalMinutes.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Applies StartFilterTime and does nothing without it or when either date is null. The
        /// cut-off is that time of day on the start's date. If the cut-off lies after the range
        /// end, both dates are cleared; if the start is already at or after it, nothing changes;
        /// otherwise the start moves up to the overlap with cut-off-to-end. Example: 06:00–14:00
        /// with filter 08:00 gives a start of 08:00, and with filter 15:00 gives no range.
        /// </summary>
        private void AdjustStartAndEndDate(ref DateTime? start,
                                           ref DateTime? end,
                                           TimeSpan? startFilterTime)
        {
            if (startFilterTime == null)
            {
                return;
            }

            if (start == null || end == null)
            {
                return;
            }

            DateTime startDate = start.Value;
            DateTime endDate = end.Value;

            Zeitraum zeitraum = new Zeitraum(startDate, endDate);
            // Built from the start's calendar date, so for a range crossing midnight the cut-off
            // falls on the first day.
            DateTime startRoundDownDate = startDate.Date.Add(startFilterTime.Value);
            if (startRoundDownDate > zeitraum.End)
            {
                start = null;
                end = null;
                return;
            }

            if (zeitraum.Start >= startRoundDownDate)
            {
                return;
            }

            Zeitraum roundZeitraum = new Zeitraum(startRoundDownDate,
                                                  zeitraum.End);
            Zeitraum? overlappingPeriod = zeitraum.GetOverlappingPeriod(roundZeitraum);
            // A missing or default overlap clears both dates rather than leaving half a range.
            if (overlappingPeriod == null || overlappingPeriod == default(Zeitraum))
            {
                start = null;
                end = null;
                return;
            }

            // Only the start is replaced; the end stays as passed in.
            start = overlappingPeriod.Value.Start;
        }
    }
}
