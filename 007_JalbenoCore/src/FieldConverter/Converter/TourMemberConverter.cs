/*
 * Describes a ts_DataTourContract: its note, its period, and its start and end as full value, date
 * part and time part, with flags for whether each has a date or time of its own. The "Contract.",
 * "Person." and "Tour." keys hand off to ContractConverter, ContactConverter and TourConverter.
 * The field table is built in the static constructor and the sub-converter table in a static field
 * initializer; both are shared by all instances. The constructors pass a single item, list or
 * sequence to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Tours;


namespace Jalbeno.Core.FieldConverter.Converter
{
    public class TourMemberConverter : ConverterBase<ts_DataTourContract>
    {
        private static readonly Dictionary<string, IConverterField> m_fieldsLookup;
        #region Methoden

        static TourMemberConverter()
        {
            // "d" and "t" are the standard .NET short date and short time formats. Field names
            // differ from the properties they read: "HasDifferentStartTime" reads HasStartTime,
            // and "HasDifferentEndDate" reads HasEndDate.
            var lFields = new List<IConverterField>
            {
                new DynamicConverterField<ts_DataTourContract>("Note", Properties.Resources.TourMemberConverter_Note_Description, (data, settings, dict) => data.Note),
                new DynamicPeriodConverterField<ts_DataTourContract>("Period", Properties.Resources.TourMemberConverter_Period_Description, (data, settings) => new Tuple<Jalbeno.Framework.Tools.Zeitraum, string>(data.Period, string.Empty)),
                new DynamicDateTimeConverterField<ts_DataTourContract>("Start", Properties.Resources.TourMemberConverter_Start_Description, data => data.Start, "d"),
                new DynamicDateTimeConverterField<ts_DataTourContract>("StartDate", Properties.Resources.TourMemberConverter_StartDate_Description, data => data.StartDate, "d"),
                new DynamicDateTimeConverterField<ts_DataTourContract>("StartTime", Properties.Resources.TourMemberConverter_StartTime_Description, data => data.StartTime, "t"),
                new DynamicBoolConverterField<ts_DataTourContract>("HasDifferentStartTime", Properties.Resources.TourMemberConverter_HasStartTime_Description, data => data.HasStartTime),
                new DynamicBoolConverterField<ts_DataTourContract>("HasDifferentStartDate", Properties.Resources.TourMemberConverter_HasStartDate_Description, data => data.HasStartDate),
				new DynamicDateTimeConverterField<ts_DataTourContract>("End", Properties.Resources.TourMemberConverter_End_Description, data => data.End, "d"),
                new DynamicDateTimeConverterField<ts_DataTourContract>("EndDate", Properties.Resources.TourMemberConverter_EndDate_Description, data  => data.EndDate, "d"),
                new DynamicDateTimeConverterField<ts_DataTourContract>("EndTime", Properties.Resources.TourMemberConverter_EndTime_Description, data => data.EndTime, "t"),
                new DynamicBoolConverterField<ts_DataTourContract>("HasDifferentEndTime", Properties.Resources.TourMemberConverter_HasEndTime_Description, data => data.HasEndTime),
                new DynamicBoolConverterField<ts_DataTourContract>("HasDifferentEndDate", Properties.Resources.TourMemberConverter_HasEndData_Description, data => data.HasEndDate),
            };

            // Case-insensitive keys, so "note" and "Note" match the same field; a repeated name
            // would throw here.
            m_fieldsLookup = lFields.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Each entry tolerates a null contract by building its converter over a typed null. The
        /// cast picks the single-item constructor, because a bare null would fit both it and the
        /// list overload.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataTourContract, IConverter>> m_subConverterFunctions = new Dictionary<string, Func<ts_DataTourContract, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
		    {"Contract.", tourContract => tourContract == null ? new ContractConverter((ts_DataContract)null) : new ContractConverter(tourContract.Contract)},
		    {"Person.", tourContract => tourContract == null ? new ContactConverter((ts_DataPerson)null) : new ContactConverter(tourContract.Person)},
		    {"Tour.", tourContract => tourContract == null ? new TourConverter((ts_DataTour)null) : new TourConverter(tourContract.Tour)}
        };

        /// <inheritdoc />
        public TourMemberConverter([CanBeNull] ts_DataTourContract data) : base(data)
        {
        }

        /// <inheritdoc />
        public TourMemberConverter(IList<ts_DataTourContract> data) : base(data)
        {
        }

        /// <inheritdoc />
        public TourMemberConverter(IEnumerable<ts_DataTourContract> data) : base(data)
        {
        }

        /// <summary>
        /// The prefix is camel-cased while the field names are Pascal-cased; the field lookup
        /// itself ignores case.
        /// </summary>
        public override string FieldNamePrefix => "tourMember.";

        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

        public override Dictionary<string, Func<ts_DataTourContract, IConverter>> SubConverter => m_subConverterFunctions;

	    #endregion
    }
}
