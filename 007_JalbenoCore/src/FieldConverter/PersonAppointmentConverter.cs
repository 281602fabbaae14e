/*
 * Exposes appointment-like objects as fields. The objects can be activities, person statuses,
 * travel steps or cast entries, all seen through IAppointment. A few fields are common to every
 * kind: location, start, end, category and note. Type-specific data is reached through
 * sub-converters chosen by a case-insensitive prefix. Each sub-converter factory checks the
 * runtime type. A matching object gets its typed converter, a null gets that typed converter built
 * with null data, and any other type gets an EmptyConverter. Travel steps are split by
 * StepType.IsOvernightStay, so overnight stays go under "accommodation." and all other steps under
 * "travelStep.".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter
{
    public class PersonAppointmentConverter : ConverterBase<IAppointment>
    {
        /// <summary>
        /// A public, static and shared map, so a change here alters sub-converter lookup for every
        /// instance. Each factory receives the whole appointment and decides for itself whether it
        /// applies.
        /// </summary>
        public static readonly Dictionary<string, Func<IAppointment, IConverter>> SubConverterLookup = new Dictionary<string, Func<IAppointment, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {
                "activity.",
                GetActivityConverter
            },
            {
                "persStatus.",
                GetPersstatusConverter
            },
            {
                "accommodation.",
                GetAccomodationConverter
            },
            {
                "travelStep.",
                GetTravelstepConverter
            },
            {
                "cast.",
                GetPersonInActivityConverter
            }
        };

        /// <summary>
        /// Start and end use the default format "dd.MM.yy - HH.mm", where dots separate both the
        /// date parts and the time parts; a time of 9:05 is shown as "09.05". The empty string is
        /// the description argument.
        /// </summary>
        public static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
        {
            new DynamicStringConverterField<IAppointment>("location", p => p.Location),
            new DynamicDateTimeConverterField<IAppointment>("start", "", app => app.Start, defaultFormat: "dd.MM.yy - HH.mm"),
            new DynamicDateTimeConverterField<IAppointment>("end", "", app => app.End, defaultFormat: "dd.MM.yy - HH.mm"),
            new DynamicStringConverterField<IAppointment>("category", app => app.Category),
            new DynamicStringConverterField<IAppointment>("note", GetNote)
        }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Chooses the source of the note from the runtime type, since each appointment kind keeps
        /// its note in a different member.
        /// </summary>
        private static string GetNote(IAppointment arg)
        {
            switch (arg)
            {
                case ts_DataActivity activity:
                    return activity.ArtisticNote;
                case ts_DataPersStatus persStatus:
                    return persStatus.Summary;
                // A null appointment gives null, but an object of an unlisted type gives
                // string.Empty.
                case null:
                    return null;
                default:
                    if (arg is PersonInActivity personInActivity)
                    {
                        // Joins the Note of every cast entry with ", "; entries noted "a" and "b"
                        // give "a, b".
                        return personInActivity.CastedList.JoinToString(", ", (ts_DataCast c) => c.Note);
                    }
                    if (arg is ts_DataTravelStep travelStep)
                    {
                        return travelStep.Notes;
                    }
                    return string.Empty;
            }
        }

        /// <summary>
        /// For the "cast." prefix, only PersonInActivity objects get real data.
        /// </summary>
        private static IConverter GetPersonInActivityConverter(IAppointment arg)
        {
            if (arg == null)
            {
                return new PersonInActivityConverter((PersonInActivity)null);
            }
            if (arg is PersonInActivity personInActivity)
            {
                return new PersonInActivityConverter(personInActivity);
            }
            return new EmptyConverter();
        }

        private static IConverter GetTravelstepConverter(IAppointment arg)
        {
            if (arg == null)
            {
                return new TravelStepConverter((ts_DataTravelStep)null);
            }
            // Overnight stays are left out here; GetAccomodationConverter takes them, so each
            // travel step is routed to exactly one of the two prefixes.
            if (arg is ts_DataTravelStep travelStep && !travelStep.StepType.IsOvernightStay)
            {
                return new TravelStepConverter(travelStep);
            }
            return new EmptyConverter();
        }

        private static IConverter GetAccomodationConverter(IAppointment arg)
        {
            if (arg == null)
            {
                // Both travel prefixes use TravelStepConverter, so a null appointment gives the
                // same converter under either prefix.
                return new TravelStepConverter((ts_DataTravelStep)null);
            }
            // This condition is the opposite of the one in GetTravelstepConverter.
            if (arg is ts_DataTravelStep travelStep && travelStep.StepType.IsOvernightStay)
            {
                return new TravelStepConverter(travelStep);
            }
            return new EmptyConverter();
        }

        private static IConverter GetPersstatusConverter(IAppointment arg)
        {
            if (arg == null)
            {
                return new PersStatusConverter((ts_DataPersStatus)null);
            }
            if (arg is ts_DataPersStatus persstatus)
            {
                return new PersStatusConverter(persstatus);
            }
            return new EmptyConverter();
        }

        private static IConverter GetActivityConverter(IAppointment arg)
        {
            if (arg == null)
            {
                return new ActivityConverter((ts_DataActivity)null);
            }
            if (arg is ts_DataActivity activity)
            {
                return new ActivityConverter(activity);
            }
            return new EmptyConverter();
        }

        /// <summary>
        /// All three constructors forward to the base without checks. The data may be null, as the
        /// annotations state.
        /// </summary>
        public PersonAppointmentConverter([CanBeNull] IAppointment data)
            : base(data)
        {
        }

        public PersonAppointmentConverter([CanBeNull] IList<IAppointment> data)
            : base(data)
        {
        }

        public PersonAppointmentConverter([CanBeNull] IEnumerable<IAppointment> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix => "personappointment.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <summary>
        /// Like Fields, this returns the shared static map itself.
        /// </summary>
        public override Dictionary<string, Func<IAppointment, IConverter>> SubConverter => SubConverterLookup;
    }
}
