/*
 * Turns one schedule day (a ScheduleData) into fields under the prefix "dateInfo.". These cover
 * its date and period, calendar note and code, holiday names, person status, idle contacts,
 * department notes, travel steps and school holidays. Most fields read from the optional Calender
 * object and return an empty string when the part they need is absent. The field table is built
 * once in the static constructor and shared by every instance. The school holiday list gets its
 * converter from GetSchoolHolidayConverter and matches items by region through EqualsItemFunction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Converter.SpecialPlanConverter
{
    public class DateInfoConverter : ConverterBase<ScheduleData>
    {
        /// <summary>
        /// Set in the static constructor and not null afterwards. Keys compare case-insensitively.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        static DateInfoConverter()
        {
            // Both travel step lists keep only steps whose period contains the calendar date, and
            // they keep none when there is no Calender. The school holiday list falls back to an
            // empty sequence when there is no Calender.
            FieldsLookup = new List<IConverterField>
            {
                new DynamicDateTimeConverterField<ScheduleData>("date", a => a.Period.Start),
                new TimesConverterField<ScheduleData>("period", a => a.Period.Start, a => a.Period.End),
                new DynamicConverterField<ScheduleData>("DailyNote", (a,
                    paras) =>
                {
                    // Either Calender or its Calendar entry may be missing, and both cases give an
                    // empty string instead of an exception.
                    if (a.Calender?.Calendar != null)
                        return a.Calender.Calendar.Memo;
                    return String.Empty;
                }),
                new DynamicConverterField<ScheduleData>("DailyCode", (a,
                    paras) =>
                {
                    if (a.Calender?.Calendar != null)
                        return a.Calender.Calendar.Code;
                    return String.Empty;
                }),
                new GenericPersStatusListConverterField<ScheduleData>("persStatusList",
                    a => a.StatusList,
                    a =>
                    {
                        // A period whose start equals its end covers no time, so it is widened by
                        // one day. Example: start and end both at midnight of day D become D to
                        // D+1, which covers the whole day for the status list.
                        if (a.Period.Start == a.Period.End)
                            return new Zeitraum(a.Period.Start,
                                a.Period.End.AddDays(1));
                        return a.Period;
                    }),
                new PersonListConverterField<ScheduleData>("IdleContacts",
                    scheduleData => scheduleData.Period),
                new DynamicConverterField<ScheduleData>("holiday",
                    (a, paras) =>
                    {
                        if (a.Calender?.Holiday != null)
                            return a.Calender.Holiday.Name;
                        return string.Empty;
                    }),
                new DynamicConverterField<ScheduleData>("schoolholidayName",
                    (a, paras) =>
                    {
                        if (a.Calender?.SchoolHolidays != null)
                            return a.Calender.SchoolHolidays.Name;
                        return string.Empty;
                    }),
                new DynamicConverterField<ScheduleData>("schoolholidayCode",
                    (a, paras) =>
                    {
                        if (a.Calender?.SchoolHolidays != null)
                            return a.Calender.SchoolHolidays.Code;
                        return string.Empty;
                    }),
                new DailyDepartmentInformationField<ScheduleData>("DepartmentNote", a => new Zeitraum(a.BaseDate)),
                new TravelStepListConverterField<ScheduleData>("TravelSteps",
                    d => d.TravelSteps,
                    (data, step) => data.Calender != null && ((IAppointment) step).Period.ContainsDate(data.Calender.Date, false)),
                new TravelStepListConverterField<ScheduleData>("ProductionTravelSteps",
                    d => d.ProductionTravelSteps,
                    (data, step) => data.Calender != null && ((IAppointment) step).Period.ContainsDate(data.Calender.Date, false)),
                new SchoolHolidayListConverterField<ScheduleData>("SchoolHolidays",
                    a => a.Calender?.AllSchoolHolidays ?? Enumerable.Empty<ts_DataSchoolHolidays>(),
                    GetSchoolHolidayConverter,
                    EqualsItemFunction)
            }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Matches a school holiday against a field's filter strings. It is true when RegionCode
        /// equals any of them according to EqualsAnyIC.
        /// </summary>
        private static bool EqualsItemFunction(ts_DataSchoolHolidays arg1, string[] arg2)
        {
            return arg1.RegionCode.EqualsAnyIC(arg2);
        }

        /// <summary>
        /// Picks the converter for the school holidays of one schedule day.
        /// </summary>
        private static IConverter GetSchoolHolidayConverter(ScheduleData scheduleData,
            IEnumerable<ts_DataSchoolHolidays> allHolidays)
        {
            // A missing schedule day still yields a SchoolHolidayConverter, built over a null
            // holiday.
            if (scheduleData == null)
                return new SchoolHolidayConverter((ts_DataSchoolHolidays) null);
            // The sequence is read once, so the count check and the converter see the same items.
            var list = allHolidays.ToList();
            // A day without school holidays gets an EmptyConverter rather than a converter over an
            // empty list.
            if (list.Count == 0)
                return new EmptyConverter();
            return new SchoolHolidayConverter((IList<ts_DataSchoolHolidays>) list);
        }

        /// <summary>
        /// Either a single day or a list of days can be converted.
        /// </summary>
        public DateInfoConverter(ScheduleData data) : base(data)
        {
        }

        public DateInfoConverter(IList<ScheduleData> data) : base(data)
        {
        }

        public override string FieldNamePrefix
        {
            get { return "dateInfo."; }
        }

        public override Dictionary<string, IConverterField> Fields
        {
            get { return FieldsLookup; }
        }
    }
}
