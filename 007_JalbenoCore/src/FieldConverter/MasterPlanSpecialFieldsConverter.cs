/*
 * Serves master plan data under the "dateinfo." prefix. Its own fields cover the period times,
 * status and absence lists, cast overlap and a printed activity count. The only direct sub
 * converter is a DateInfoConverter for the day on which the period starts. GetConditionType
 * assigns MasterPlanDataDateTimeCondition to every field that either source provides and leaves
 * other names to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Conditions;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.SpecialPlanConverter;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class MasterPlanSpecialFieldsConverter : ConverterBase<MasterPlanData>
    {
        private static readonly Dictionary<string, IConverterField> s_fields = new List<IConverterField>
        {
                new TimesConverterField<DataModel.MasterPlanData>("period", a => a.Period.Start, a => a.Period.End),
                new MasterPlanPersStatusListConverterField(),
                new ProductionPlanCastOverlapConverterField(),
                new MasterPlanPersStatusListConverterField("productionPlanAbsenceList", a => a.ProductionplanPersons),
                new DynamicConverterField<DataModel.MasterPlanData>("OutputtedActivitiesCount", Resources.MasterPlanSpecialFieldsConverter_OutputtedActivitiesCount_Description, (data, settings, dict) =>
                {
                    // Printing resets ActivityCount to zero, so a second evaluation of this field
                    // prints 0 until the count is raised again; N0 rounds to whole numbers with
                    // culture group separators, e.g. 1234 as "1,234" in English cultures.
                    double valueToPrint = data.ActivityCount;
                    data.ActivityCount = 0;
                    return valueToPrint.ToString("N0");
                })
        }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Returns production plan persons who are neither cast nor in the status list, sorted by
        /// KeyName; Except also drops duplicate persons.
        /// </summary>
        private static List<ts_DataPerson> GetPersons(MasterPlanData mpd)
        {
            IEnumerable<ts_DataPerson> persons = mpd.ProductionplanPersons;
            IList<ICast> cast = mpd.ProductionPlanCast;
            IList<ts_DataPersStatus> statusList = mpd.StatusList;
            return persons.Except(cast.Select(n => n.Person)).Except(statusList.Select(n => n.Person)).OrderBy(n => n.KeyName).ToList();
        }

        /// <summary>
        /// A missing plan or an empty start date gives a converter over null schedule data;
        /// otherwise the schedule is anchored on the start date's calendar day, with null travel
        /// step lists replaced by empty ones.
        /// </summary>
        private static DateInfoConverter GetDateInfoConverter(MasterPlanData a)
        {
            if (a == null || a.Period.Start.IsEmpty())
            {
                return new DateInfoConverter((ScheduleData)null);
            }

            var travelSteps = a.TravelSteps == null ? [] : a.TravelSteps.ToList();
            var productionTravelSteps = a.ProductionTravelSteps == null ? [] : a.ProductionTravelSteps.ToList();
            return new DateInfoConverter(new ScheduleData(a.Period.Start.Date, a.Period, DataClasses.Global.ts_evt.BasicCache.GetCalenderDay(a.Period.Start.Date), a.StatusList, travelSteps, productionTravelSteps));
        }

        public MasterPlanSpecialFieldsConverter([CanBeNull] MasterPlanData data) : base(data) { }

        [CanBeNull]
        public override Type GetConditionType(string fieldname)
        {
            // Replace strips every case-sensitive occurrence of the prefix, e.g. "dateinfo.period"
            // becomes "period"; the stripped name is also what reaches the base class.
            string fieldName = fieldname.Replace(this.FieldNamePrefix, string.Empty);

            if (s_fields.ContainsKey(fieldName))
            {
                return typeof(MasterPlanDataDateTimeCondition);
            }

            foreach (Func<MasterPlanData, IConverter> converter in s_directSubConverter)
            {
                // Invoking the factory with null builds a converter over null schedule data, used
                // here only to read its field names.
                IConverter converterInstance = converter.Invoke(null);
                if (converterInstance.Fields.ContainsKey(fieldName))
                {
                    return typeof(MasterPlanDataDateTimeCondition);
                }
            }

            return base.GetConditionType(fieldName);
        }

        private static readonly List<Func<MasterPlanData, IConverter>> s_directSubConverter = [
            GetDateInfoConverter
        ];

        protected override List<Func<MasterPlanData, IConverter>> DirectSubConverter => s_directSubConverter;

        public override string FieldNamePrefix => "dateinfo.";

        public override Dictionary<string, IConverterField> Fields => s_fields;
    }
}
