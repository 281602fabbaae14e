/*
 * Exposes a travel step's values through a prefix-based field converter. Named fields are read
 * from the step through a shared, case-insensitive table of getters and format strings. Other
 * prefixes lead to nested converters for related objects such as the travel, a contact, a
 * location, the step type, a period or the parent step. Both tables are static and built once, so
 * every instance shares them; only the parent-step flag differs per instance. A converter made for
 * a step's parent gets a sub-converter table without "parentStep.", so walking up from a step
 * stops after one parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Contract
{
    public class TravelStepConverter : ConverterBase<ts_DataTravelStep>
    {
        public TravelStepConverter(IEnumerable<ts_DataTravelStep> travelSteps) : base(travelSteps)
        {
        }

        public TravelStepConverter(IList<ts_DataTravelStep> travelSteps) : base(travelSteps)
        {
        }

        /// <summary>
        /// Set only for the converter that GetParentStepConverter builds for a step's parent. It
        /// makes SubConverter hand out the table without "parentStep.", so that converter cannot
        /// lead on to its own parent.
        /// </summary>
        private readonly bool m_isParentStep;

        /// <summary>
        /// Used for a step's parent. The public constructors leave the flag false, so converters
        /// built through them offer the full sub-converter table.
        /// </summary>
        private TravelStepConverter([CanBeNull] ts_DataTravelStep travelStep, bool isParentStep) : base(travelStep)
        {
            m_isParentStep = isParentStep;
        }

        public TravelStepConverter([CanBeNull] ts_DataTravelStep travelStep) : base(travelStep)
        {
        }

        public override string FieldNamePrefix => "travelstep.";

        /// <summary>
        /// Keyed by each field's Name ignoring case, so "costs" and "Costs" hit the same entry.
        /// ToDictionary throws on a name repeated in any casing, which would make the whole type
        /// fail to initialise. Costs, IsPayedByTraveler and StatusOfIsPayedByTraveler read the same
        /// values as FlatCosts, IsPaidByTraveler and StatusOfIsPaidByTraveler, and their
        /// ObsoleteAttribute message names the replacement. In the format strings, "d" is short
        /// date, "t" short time, "N2" two decimals (12.5 becomes 12.50) and "0" a whole number.
        /// ChildSteps keeps only steps whose ParentStepId equals this step's TravelStepId.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDictionary =
            new IConverterField[]
            {
                new DynamicDateTimeConverterField<ts_DataTravelStep>(
                    "Start",
                    Resources.TravelStepConverter_Start_Description,
                    step => step.Start,
                    "d"),
                new DynamicDateTimeConverterField<ts_DataTravelStep>(
                    "StartDate",
                    Resources.TravelStepConverter_StartDate_Description,
                    step => step.StartDateDateTime,
                    "d"),
                new DynamicDateTimeConverterField<ts_DataTravelStep>(
                    "StartTime",
                    Resources.TravelStepConverter_StartTime_Description,
                    step => step.StartTime,
                    "t"),
                new DynamicDateTimeConverterField<ts_DataTravelStep>(
                    "End",
                    Resources.TravelStepConverter_End_Description,
                    step => step.End,
                    "d"),
                new DynamicDateTimeConverterField<ts_DataTravelStep>(
                    "EndDate",
                    Resources.TravelStepConverter_EndDate_Description,
                    step => step.EndDateDateTime,
                    "d"),
                new DynamicDateTimeConverterField<ts_DataTravelStep>(
                    "EndTime",
                    Resources.TravelStepConverter_EndTime_Description,
                    step => step.EndTime,
                    "t"),
                new DynamicNumberConverterField<ts_DataTravelStep>(
                    "NumberOfNights",
                    "",
                    step => step.NumberOfNights,
                    "N2"),
                new DynamicStringConverterField<ts_DataTravelStep>(
                    "From",
                    Resources.TravelStepConverter_From_Description,
                    step => step.From),
                new DynamicStringConverterField<ts_DataTravelStep>(
                    "Destination",
                    Resources.TravelStepConverter_Destination_Description,
                    step => step.Destination),
                new DynamicStringConverterField<ts_DataTravelStep>(
                    "BookingStatus",
                    Resources.TravelStepConverter_BookingStatus_Description,
                    step => step.BookingStatus.Name),
                new DynamicStringConverterField<ts_DataTravelStep>(
                    "BookingNumber",
                    Resources.TravelStepConverter_BookingNumber_Description,
                    step => step.BookingNumber),
                new DynamicStringConverterField<ts_DataTravelStep>(
                    "TicketNumber",
                    Resources.TravelStepConverter_TicketNumber_Description,
                    step => step.TicketNumber),
                new DynamicStringConverterField<ts_DataTravelStep>(
                    "FlightTrainNumber",
                    Resources.TravelStepConverter_FlightTrainNumber_Description,
                    step => step.FlightTrainNumber),
                new DynamicStringConverterField<ts_DataTravelStep>(
                    "BookingName",
                    Resources.TravelStepConverter_BookingName_Description,
                    step => step.BookingName),
                new DynamicNumberConverterField<ts_DataTravelStep>(
                    "Costs",
                    Resources.TravelStepConverter_Costs_Description,
                    step => Convert.ToDouble(step.Costs),
                    "N2")
                {
                    Obsolete = new ObsoleteAttribute("FlatCosts")
                },
                new DynamicNumberConverterField<ts_DataTravelStep>(
                    "FlatCosts",
                    Resources.TravelStepConverter_Costs_Description,
                    step => Convert.ToDouble(step.Costs),
                    "N2"),
                new DynamicNumberConverterField<ts_DataTravelStep>(
                    "DailyCosts",
                    "",
                    step => Convert.ToDouble(step.DailyCosts),
                    "N2"),
                new DynamicNumberConverterField<ts_DataTravelStep>(
                    "SumDailyCosts",
                    "",
                    step => Convert.ToDouble(step.SumDailyCosts),
                    "N2"),
                new DynamicNumberConverterField<ts_DataTravelStep>(
                    "TotalCosts",
                    "",
                    step => Convert.ToDouble(step.TotalCosts),
                    "N2"),
                new DynamicBoolConverterField<ts_DataTravelStep>(
                    "IsPaidByTraveler",
                    Resources.TravelStepConverter_IsPaidByTraveler,
                    step => step.PayedByTravler),
                new DynamicBoolConverterField<ts_DataTravelStep>(
                    "IsPayedByTraveler",
                    Resources.TravelStepConverter_IsPaidByTraveler,
                    step => step.PayedByTravler)
                {
                    Obsolete = new ObsoleteAttribute("IsPaidByTraveler")
                },
                new DynamicEnumConverterField<ts_DataTravelStep>(
                    "StatusOfIsPaidByTraveler",
                    Resources.TravelStepConverter_StatusOfIsPaidByTraveler_Description,
                    step => step.PayedByTravelerStatus),
                new DynamicEnumConverterField<ts_DataTravelStep>(
                    "StatusOfIsPayedByTraveler",
                    Resources.TravelStepConverter_StatusOfIsPaidByTraveler_Description,
                    step => step.PayedByTravelerStatus)
                {
                    Obsolete = new ObsoleteAttribute("StatusOfIsPaidByTraveler")
                },
                new DynamicStringConverterField<ts_DataTravelStep>(
                    "Notes",
                    Resources.TravelStepConverter_Notes_Description,
                    step => step.Notes),
                new DynamicNumberConverterField<ts_DataTravelStep>(
                    "Sort",
                    Resources.TravelStepConverter_Sort_Description,
                    step => step.Sort,
                    "0"),
                new TravelStepListConverterField<ts_DataTravelStep>(
                    "ChildSteps",
                    step => step.ChildSteps,
                    (step, childStep) => childStep.ParentStepId == step.TravelStepId),
                new DynamicBoolConverterField<ts_DataTravelStep>(
                    "isCheckedIn",
                    string.Empty,
                    step => step.IsCheckedin),
                new DynamicBoolConverterField<ts_DataTravelStep>(
                    "isCheckedOut",
                    string.Empty,
                    step => step.IsCheckedout),
                new DynamicFieldDataConverterField<ts_DataTravelStep>(
                    step => step.TravelStepFields.Select(f => f.AsFieldData()))
            }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Maps a prefix, ignoring case, to a factory that builds the nested converter for a
        /// related object. "type." and "stepType." both yield a step-type converter. The two period
        /// keys differ only in whether Period is cut to dates or DateTimePeriod is used as it is.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataTravelStep, IConverter>> SubConverterDictionary =
            new Dictionary<string, Func<ts_DataTravelStep, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                { "apartment.", GetApartment },
                { "stepType.", GetStepTypeConverter },
                { "organisation.", GetOrganisationConverter },
                { "travel.", GetTravelConverter },
                { "parentStep.", GetParentStepConverter },
                { "type.", GetTravelStepType },
                { "dateTimePeriod.", step => GetPeriodConverter(step, false) },
                { "datePeriod.", step => GetPeriodConverter(step, true) },
                { "differentInvoiceRecipient.", GetDifferentInvoiceRecipient },
                { "invoiceRecipient.", GetInvoiceRecipient }
            };

        /// <summary>
        /// Copies SubConverterDictionary, so it must stay declared below it. Static field
        /// initialisers run in textual order; placed above it, the copy would receive null and the
        /// type would fail to initialise.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataTravelStep, IConverter>> SubConverterDictionaryWithoutParentStep =
            new Dictionary<string, Func<ts_DataTravelStep, IConverter>>(SubConverterDictionary, StringComparer.OrdinalIgnoreCase);

        static TravelStepConverter()
        {
            // The key is written in lower case but still matches "parentStep." because the copy
            // keeps the OrdinalIgnoreCase comparer. Without that comparer, Remove would match
            // nothing and the entry would silently stay. This runs after all field initialisers,
            // so the copy is already filled.
            SubConverterDictionaryWithoutParentStep.Remove("parentstep.");
        }

        /// <summary>
        /// Falls back to the person of the step's travel when no different invoice recipient is
        /// set. For a real step this prefix therefore yields a contact, whereas
        /// differentInvoiceRecipient. gives an EmptyConverter in that case.
        /// </summary>
        [NotNull]
        private static IConverter GetInvoiceRecipient([CanBeNull] ts_DataTravelStep travelStep)
        {
            if (travelStep == null)
            {
                return new ContactConverter((ts_DataPerson)null);
            }

            if (travelStep.DifferentInvoiceRecipient == null)
            {
                return new ContactConverter(travelStep.Travel.Person);
            }

            return new ContactConverter(travelStep.DifferentInvoiceRecipient);
        }

        /// <summary>
        /// A null step still gets a ContactConverter over null, while a real step without a
        /// different recipient gets EmptyConverter. The step-type, parent-step, organisation and
        /// apartment getters use the same split between a null step and a missing related object.
        /// </summary>
        [NotNull]
        private static IConverter GetDifferentInvoiceRecipient([CanBeNull] ts_DataTravelStep travelStep)
        {
            if (travelStep == null)
            {
                return new ContactConverter((ts_DataPerson)null);
            }

            if (travelStep.DifferentInvoiceRecipient == null)
            {
                return new EmptyConverter();
            }

            return new ContactConverter(travelStep.DifferentInvoiceRecipient);
        }

        /// <summary>
        /// Gives the same result as GetStepTypeConverter; it serves the "type." prefix.
        /// </summary>
        [NotNull]
        private static IConverter GetTravelStepType([CanBeNull] ts_DataTravelStep travelStep)
        {
            if (travelStep == null)
            {
                return new TravelStepTypeConverter(null);
            }

            if (travelStep.StepType == null)
            {
                return new EmptyConverter();
            }

            return new TravelStepTypeConverter(travelStep.StepType);
        }

        [NotNull]
        private static IConverter GetParentStepConverter([CanBeNull] ts_DataTravelStep arg)
        {
            if (arg == null)
            {
                // A null step yields a converter from the public constructor, whose flag is false,
                // so it still offers parentStep.
                return new TravelStepConverter((ts_DataTravelStep)null);
            }

            if (arg.ParentStep == null)
            {
                return new EmptyConverter();
            }

            // The private constructor sets the parent flag. The returned converter's SubConverter
            // then has no entry for a further "parentStep." prefix.
            return new TravelStepConverter(arg.ParentStep, true);
        }

        /// <summary>
        /// Unlike the other getters, this one has no EmptyConverter case: the step's Travel is
        /// passed on as it is, null included.
        /// </summary>
        [NotNull]
        private static IConverter GetTravelConverter([CanBeNull] ts_DataTravelStep travelStep)
        {
            if (travelStep == null)
            {
                return new TravelConverter((ts_DataTravel)null);
            }

            return new TravelConverter(travelStep.Travel);
        }

        [NotNull]
        private static IConverter GetOrganisationConverter([CanBeNull] ts_DataTravelStep travelStep)
        {
            if (travelStep == null)
            {
                return new ContactConverter((ts_DataPerson)null);
            }

            if (travelStep.Organisation == null)
            {
                return new EmptyConverter();
            }

            return new ContactConverter(travelStep.Organisation);
        }

        [NotNull]
        private static IConverter GetStepTypeConverter([CanBeNull] ts_DataTravelStep travelStep)
        {
            if (travelStep == null)
            {
                return new TravelStepTypeConverter(null);
            }

            if (travelStep.StepType == null)
            {
                return new EmptyConverter();
            }

            return new TravelStepTypeConverter(travelStep.StepType);
        }

        /// <summary>
        /// Serves "apartment.", converting the step's Apartment location through StageConverter.
        /// </summary>
        [NotNull]
        private static IConverter GetApartment([CanBeNull] ts_DataTravelStep travelStep)
        {
            if (travelStep == null)
            {
                return new StageConverter((ts_DataLocation)null);
            }

            if (travelStep.Apartment == null)
            {
                return new EmptyConverter();
            }

            return new StageConverter(travelStep.Apartment);
        }

        /// <summary>
        /// datePeriod chooses between the step's Period reduced to dates by ToDate_DateTimePeriod
        /// and the step's DateTimePeriod. A null step gets a PeriodConverter over a newly created
        /// Zeitraum instead.
        /// </summary>
        private static IConverter GetPeriodConverter([CanBeNull] ts_DataTravelStep travelStep, bool datePeriod)
        {
            if (travelStep == null)
            {
                return new PeriodConverter(new Framework.Tools.Zeitraum());
            }

            return datePeriod
                ? new PeriodConverter(travelStep.Period.ToDate_DateTimePeriod())
                : new PeriodConverter(travelStep.DateTimePeriod);
        }

        /// <summary>
        /// Returns the shared static table, so any change made to it reaches every
        /// TravelStepConverter instance.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => FieldsDictionary;

        /// <summary>
        /// Picks the table without "parentStep." only for a parent step's converter, as flagged by
        /// the private constructor.
        /// </summary>
        public override Dictionary<string, Func<ts_DataTravelStep, IConverter>> SubConverter =>
            m_isParentStep
                ? SubConverterDictionaryWithoutParentStep
                : SubConverterDictionary;
    }
}
