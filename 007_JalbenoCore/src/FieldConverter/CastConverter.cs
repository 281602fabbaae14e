/*
 * Describes a ts_DataCast as a set of named output fields and a set of prefixed sub-converters, so
 * its data can be reached by field name. The static constructor builds both tables once, with
 * case-insensitive keys. Every instance returns those same shared tables through Fields and
 * SubConverter. Only the data handed to the constructors differs between instances, and the
 * constructors pass it on to ConverterBase unchanged. The private helpers hold the rules for which
 * times to show and which contract or journey converter to return.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Converter.Audition;
using Jalbeno.Core.FieldConverter.Converter.JourneyTimetable;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    public 
        class CastConverter : 
        ConverterBase<ts_DataCast>
    {
        /// <summary>
        /// Maps each field's Name to its field object, ignoring case. It is read-only after the
        /// static constructor has run, and all instances share it.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fieldLookup;
        /// <summary>
        /// Maps a key ending in a dot, such as "Person.", to a factory that builds a converter for
        /// the related object of a cast.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataCast, IConverter>> m_subConverter;

        /// <summary>
        /// Runs once for the type, before either table is used. If two fields in the list share a
        /// Name, ignoring case, ToDictionary throws, and the type fails to initialise with a
        /// TypeInitializationException.
        /// </summary>
        static CastConverter()
        {
            // Each factory accepts a null cast and then returns a converter built without data.
            // Contract and journey entries go through helpers that can also return an
            // EmptyConverter when the related data is absent.
            m_subConverter = new Dictionary<string, Func<ts_DataCast, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"Person.", cast => cast == null ? new ContactConverter() : new ContactConverter(cast.Person)},
                {"Role.", cast => cast == null ? new RoleConverter() : new RoleConverter(cast.Role)},
                {"Contract.", GetContractConverter},
                {"outboundJourney.", cast => GetJourneyConverter(cast, Jalbeno.DataClasses.Dispo.Timetable.JourneyDirection.Going)},
                {"returnJourney.", cast => GetJourneyConverter(cast, Jalbeno.DataClasses.Dispo.Timetable.JourneyDirection.Returning)},
                {"Activity.", cast => cast == null ? new ActivityConverter() : new ActivityConverter(cast.Activity)},
                {"Audition.", cast => cast == null ? new AuditionConverter() : new AuditionConverter(cast.Audition)},
              };

            // "Diff" fields give a value only when the cast deviates: StartOffsetMinutes must be
            // non-zero, or EndOffsetMinutes must be non-null (so an end offset of 0 still counts).
            // Setup-before-start values negate StartMaskTimeMinutes, so a stored -30 is formatted
            // as 30. "Times" and "DiffTimes" fall back to BaseDatePeriod.Start instead of null.
            // "shiftCount" uses 1 when CreditableValue is null. "CastOrContractStatusShortName"
            // prefers the contract date's status over the cast status. "Marker" and "MarkAsterisk"
            // give the same "*" for Optional printing.
            m_fieldLookup = new List<IConverterField>
            {
                new DynamicDateTimeConverterField<ts_DataCast>("Start", Resources.CastConverter_Start_Description, cast => GetStart(cast), "t"),
                new DynamicDateTimeConverterField<ts_DataCast>("End", Resources.CastConverter_End_Description  , cast => GetEnd(cast), "t"),
                new DynamicDateTimeConverterField<ts_DataCast>("DiffSectionEnd", Resources.CastConverter_DiffSectionEnd_Description   , GetDiffSectionEnd, "t"),
                new DynamicDateTimeConverterField<ts_DataCast>("StartForced", Resources.CastConverter_StartForced_Description   , cast => cast.Start, "t"),
                new DynamicDateTimeConverterField<ts_DataCast>("EndForced", Resources.CastConverter_EndForced_Description   , cast => cast.End, "t"),
                new DynamicDateTimeConverterField<ts_DataCast>("DiffStart", Resources.CastConverter_DiffStart_Description   , cast => cast.StartOffsetMinutes != 0 ? cast.Start : (DateTime?) null, "t"),
                new DynamicDateTimeConverterField<ts_DataCast>("DiffEnd", Resources.CastConverter_DiffEnd_Description   , cast => cast.EndOffsetMinutes != null ? cast.End : (DateTime?) null, "t"),
                new DynamicConverterField<ts_DataCast>("StartOffsetMinutes", Resources.CastConverter_StartOffsetMinutesDescription,  (cast, s) =>  cast.StartOffsetMinutes.ToString("N0")),
                new DynamicConverterField<ts_DataCast>("EndOffsetMinutes", Resources.CastConverter_EndOffsetMinutesDescription, (cast, s) => cast.EndOffsetMinutes?.ToString("N0") ),
                new DynamicDateTimeConverterField<ts_DataCast>("SetupTimeBeforeStart", Resources.CastConverter_SetupTimeBeforeStart_Description,  cast => cast.StartMaskTime, "t"),
                new DynamicDateTimeConverterField<ts_DataCast>("StartWorkingTime", Resources.CastConverter_StartWorkingTimeDescription, cast => cast.StartWithOffset, "t"),
                new DynamicConverterField<ts_DataCast>("SetupTimeBeforeStartHours", Resources.CastConverter_SetupTimeBeforeStartHours_Description,
                    (cast, s) => (cast.StartMaskTimeMinutes == null) ? string.Empty : (cast.StartMaskTimeMinutes.Value* (-1)).ToHourString()),
                new DynamicConverterField<ts_DataCast>("SetupTimeBeforeStartMinutes", Resources.CastConverter_SetupTimeBeforeStartMinutesDescription, (cast, s) => (cast.StartMaskTimeMinutes == null) ? string.Empty : (cast.StartMaskTimeMinutes.Value * (-1)).ToString("N0")),
                new DynamicDateTimeConverterField<ts_DataCast>("SetupTimeAfterEnd", Resources.CastConverter_SetupTimeAfterEndDescription, cast => cast.EndMaskTimeMinutes == 0 ? null : cast.EndWithOffset, "t"),
                new DynamicDateTimeConverterField<ts_DataCast>("EndWorkingTime", Resources.CastConverter_EndWorkingTimeDescription, cast => cast.EndWithOffset, "t"),
                new DynamicConverterField<ts_DataCast>("SetupTimeAfterEndHours", Resources.CastConverter_SetupTimeAfterEndHoursDescription,
                    (cast, s) => cast.EndMaskTimeMinutes == 0 ? string.Empty : cast.EndMaskTimeMinutes.ToHourString() ),
                new DynamicConverterField<ts_DataCast>("SetupTimeAfterEndMinutes", Resources.CastConverter_SetupTimeAfterEndMinutesDescription, (cast, s) => cast.EndMaskTimeMinutes.ToString("N0") ),
                new TimesConverterField<ts_DataCast>("WorkingTimes", Resources.CastConverter_WorkingTimesDescription, data => data.StartWithOffset, data => data.EndWithOffset, "-"),
                new DynamicConverterField<ts_DataCast>("WorkingTimeHours", Resources.CastConverter_WorkingTimeHoursDescription, (data, sett, dict) => data.PeriodWithOffsets.GetTimeSpan().TotalMinutes.ToHourString()),
                new DynamicConverterField<ts_DataCast>("WorkingTimeMinutes", Resources.CastConverter_WorkingTimeMinutesDescription, (data, sett, dict) => data.PeriodWithOffsets.GetTimeSpan().TotalMinutes.ToString("N0")),
                new DynamicConverterField<ts_DataCast>("CastTimeHours", Resources.CastConverter_CastTimeHoursDescription, (data, sett, dict) => data.Period.GetTimeSpan().TotalMinutes.ToHourString()),
                new DynamicConverterField<ts_DataCast>("CastTimeMinutes", Resources.CastConverter_CastTimeMinutesDescription, (data, sett, dict) => data.Period.GetTimeSpan().TotalMinutes.ToString("N0")),
                new TimesConverterField<ts_DataCast>("CastTimes", Resources.CastConverter_TimesForcedDescription, ts_DateTime.DefaultStartTimeEndTimeSeparator, ts_DateTime.DefaultEndTimeOnlyPrefix, string.Empty,  start: cast=> cast.Start, end: cast=> cast.End),
                new TimesConverterField<ts_DataCast>("Times", Resources.CastConverter_TimesDescription, ts_DateTime.DefaultStartTimeEndTimeSeparator, ts_DateTime.DefaultEndTimeOnlyPrefix, string.Empty, cast=> GetStart(cast, ts_DateTime.BaseDatePeriod.Start), cast=> GetEnd(cast, ts_DateTime.BaseDatePeriod.Start)),
                new TimesConverterField<ts_DataCast>("TimesForced", Resources.CastConverter_TimesForcedDescription, ts_DateTime.DefaultStartTimeEndTimeSeparator, ts_DateTime.DefaultEndTimeOnlyPrefix, string.Empty, cast=> cast.Start, cast=> cast.End),
                new TimesConverterField<ts_DataCast>("DiffTimes", Resources.CastConverter_DiffTimesDescription, ts_DateTime.DefaultStartTimeEndTimeSeparator, ts_DateTime.DefaultEndTimeOnlyPrefix, string.Empty, start: cast => cast.StartOffsetMinutes != 0 ? cast.Start : ts_DateTime.BaseDatePeriod.Start, end: cast =>cast.EndOffsetMinutes != null ? cast.End : ts_DateTime.BaseDatePeriod.Start),
                new DynamicConverterField<ts_DataCast>("Marker", (cast, b) => cast.PrintInternalEffective ==ts_CastPrint.Optional ? "*" : string.Empty),

                //converter for base tokens

                    new DynamicConverterField<ts_DataCast>("ProductionName", (cast, s) => cast.Activity.Title) {Obsolete=new ObsoleteAttribute("use production.name")},
                    new DynamicConverterField<ts_DataCast>("RoleName", (cast, s) => cast.Role.Name) {Obsolete=new ObsoleteAttribute("use role.Name")},
                    new DynamicConverterField<ts_DataCast>("RoleShortName", (cast, s) => cast.Role.ShortName) {Obsolete=new ObsoleteAttribute("use role.ShortName")},
                    new DynamicDateTimeConverterField<ts_DataCast>("Date", (cast) => cast.Activity.Date) {Obsolete=new ObsoleteAttribute("use activity.date")},
                    new DynamicBoolConverterField<ts_DataCast>("IsReplacement", (cast) => cast.IsReplacement),
                    new DynamicBoolConverterField<ts_DataCast>("IsCover", (cast) => cast.IsCover),
                    new DynamicNumberConverterField<ts_DataCast>("Position", Resources.CastConverter_Position_Description, (cast) => (double) cast.CastOrderIndex,"N2"),
                    new DynamicNumberConverterField<ts_DataCast>("shiftCount", (cast) => cast.CreditableValue??1,"N2"),
                    new DynamicConverterField<ts_DataCast>("Note", (cast, b) => cast.Note),
                    new DynamicConverterField<ts_DataCast>("MarkAsterisk", (cast, s)=> cast.PrintInternalEffective ==ts_CastPrint.Optional ? "*" : string.Empty),

                    new DynamicConverterField<ts_DataCast>("CastStatusShortName","", (data, sett, dict) => data.CastStatus.NameShort),
                    new DynamicConverterField<ts_DataCast>("CastOrContractStatusShortName", "", (data, sett, dict) => data.ContractDate !=null ? data.ContractDate.Status.NameShort : data.CastStatus.NameShort),
            }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns cast.Start when the activity prints start times or the cast has a non-zero start
        /// offset, and defaultTime otherwise. For example, with PrintStartTime false and
        /// StartOffsetMinutes 15, it returns cast.Start; with an offset of 0, it returns
        /// defaultTime. cast.Activity must not be null.
        /// </summary>
        private static DateTime? GetStart(ts_DataCast cast, DateTime? defaultTime = null)
        {
            return cast.Activity.PrintStartTime || cast.StartOffsetMinutes != 0 ? cast.Start : defaultTime;
        }

        /// <summary>
        /// Any non-null EndOffsetMinutes, including 0, selects cast.End, because the test is
        /// against null rather than zero. Without that, or PrintEndTime, it returns defaultTime.
        /// </summary>
        private static DateTime? GetEnd(ts_DataCast cast, DateTime? defaultTime = null)
        {
            return cast.Activity.PrintEndTime || cast.EndOffsetMinutes != null ? cast.End : defaultTime;
        }

        private static DateTime? GetDiffSectionEnd(ts_DataCast cast)
        {
            // Picks the first casted scene whose period starts exactly at the cast's start. Scenes
            // that only overlap the cast do not match.
            var currentSection = cast.Activity.CastedScenes.FirstOrDefault(n => n.Period.Start == cast.Start);
            // With no matching scene, the end of the whole activity is the reference to compare
            // against.
            if (currentSection == null)
            {
                return cast.Activity.End != cast.End ? cast.End : (DateTime?)null;
            }

            // Returns the cast end only when it differs from the section end. For example, a
            // section ending 21:00 with a cast ending 20:30 gives 20:30, while a cast ending 21:00
            // gives null.
            return currentSection.End != cast.End ? cast.End : (DateTime?)null;
        }

        /// <summary>
        /// Returns a data-less ContractConverter for a null cast. A cast without a contract gets an
        /// EmptyConverter instead of a ContractConverter built over null.
        /// </summary>
        private static IConverter GetContractConverter([CanBeNull] ts_DataCast cast)
        {
            if (cast == null)
            {
                return new ContractConverter();
            }

            if (cast.Contract == null)
            {
                return new EmptyConverter();
            }

            return new ContractConverter(cast.Contract);
        }

        /// <summary>
        /// Returns a data-less JourneyTimetableConverter for a null cast. Otherwise cast.Role must
        /// not be null.
        /// </summary>
        private static IConverter GetJourneyConverter([CanBeNull] ts_DataCast cast, Jalbeno.DataClasses.Dispo.Timetable.JourneyDirection journeyDirection)
        {
            if (cast == null)
            {
                return new JourneyTimetableConverter();
            }

            // Only roles with a JourneyGroup look for a timetable. The match itself compares
            // JourneyGroupId together with the requested direction.
            if (cast.Role.JourneyGroup != null)
            {
                // Takes the first timetable for the activity that matches both direction and
                // group. Any further matches are ignored.
                var journeyTimetable = cast.Activity.JourneyTimetables.FirstOrDefault(n => n.Direction == journeyDirection && n.JourneyGroupId == cast.Role.JourneyGroupId);
                if (journeyTimetable != null)
                {
                    return new JourneyTimetableConverter(journeyTimetable);
                }
            }

            // Reached when the role has no group or no timetable matches. An EmptyConverter is
            // returned in both cases.
            return new EmptyConverter();
        }


        /// <summary>
        /// Prefix under which this converter's own field names are addressed.
        /// </summary>
        public override string FieldNamePrefix => "cast.";
        /// <summary>
        /// Returns the shared static table, so every instance exposes the same field names whatever
        /// data it holds.
        /// </summary>
        public
        override Dictionary<string, IConverterField> Fields { get { return m_fieldLookup; } }

        /// <summary>
        /// Returns the shared static table of prefix-to-factory entries. Each factory is called
        /// with a ts_DataCast, which may be null.
        /// </summary>
        public
        override Dictionary<string, Func<ts_DataCast, IConverter>> SubConverter => m_subConverter;

        /// <summary>
        /// Wraps a single cast, which may be null, by passing it to ConverterBase.
        /// </summary>
        public
            CastConverter([CanBeNull] ts_DataCast data)
            : base(data)
        {
        }

        /// <summary>
        /// Wraps a list of casts by passing it to ConverterBase.
        /// </summary>
        public
        CastConverter(IList<ts_DataCast> data)
            : base(data)
        {
        }

        /// <summary>
        /// Wraps any sequence of casts by passing it to ConverterBase.
        /// </summary>
        public
        CastConverter(IEnumerable<ts_DataCast> data)
            : base(data)
        {
        }
    }
}
