/*
 * Exposes a person's appointment document to the field-conversion framework. Two static tables
 * route field names. Names starting with "project.", "person.", "accommodation.", "period." or
 * "document." go to a sub-converter built from the current data. "AllProductions" and
 * "Accommodations" resolve to list fields. Instance child converters read CurrentItem each time
 * they run, so they reflect whichever item is current then. Most builders answer a null item with
 * a converter over a null value instead of failing, and an empty result with EmptyConverter.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

#endregion

namespace Jalbeno.Core.FieldConverter
{
    public class PersonAppointmentDocumentConverter : ConverterBase<PersonAppointmentDocumentData>
    {
        #region Static Fields And Constants

        /// <summary>
        /// Prefix keys are matched ignoring case, so "Person." and "person." pick the same builder.
        /// </summary>
        private static readonly Dictionary<string, Func<PersonAppointmentDocumentData, IConverter>>
            SubConverterLookup
                = new Dictionary<string, Func<PersonAppointmentDocumentData, IConverter>>(
                    StringComparer.OrdinalIgnoreCase)
                {
                    { "project.", GetProjectConverter },
                    { "person.", GetPersonConverter },
                    { "accommodation.", GetAccommodationConverter },
                    { "period.", GetPeriodConverter }, { "document.", GetDocumentConverter }
                };

        /// <summary>
        /// Built once at type initialisation and keyed by each field's Name ignoring case; two
        /// fields whose names differ only in case would make ToDictionary throw here.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
        {
            new DynamicListConverterField<PersonAppointmentDocumentData, ts_DataProduction, ProductionConverter> ("AllProductions",  GetProductions, GetProductionsConverter,  EqualsProduction ),
            new TravelStepListConverterField<PersonAppointmentDocumentData> ( "Accommodations", Resources.PersonAppointmentDocumentConverter_PersonAppointmentDocumentConverter_Accommodations_Description, AccommodationFunc, null )
        }.ToDictionary ( a => a.Name, StringComparer.OrdinalIgnoreCase );

        #endregion

        #region Methods

        /// <summary>
        /// Keeps only overnight-stay travel steps, the same filter GetAccommodationConverter
        /// applies.
        /// </summary>
        private static IEnumerable<ts_DataTravelStep> AccommodationFunc ( PersonAppointmentDocumentData arg ) { return arg.TravelSteps.Where ( n => n.StepType.IsOvernightStay ); }

        /// <summary>
        /// Filter predicate for the production list: arg2 holds the requested titles and arg1 is
        /// the candidate production.
        /// </summary>
        private static bool EqualsProduction ( ts_DataProduction arg1, string [ ] arg2 )
        {
            // No titles given means no filtering, so every production passes.
            if ( arg2.Length == 0 )
            {
                return true;
            }

            // Example: a requested title "Show A" accepts a production titled "show a".
            return arg2.Contains ( arg1.Title, StringComparer.OrdinalIgnoreCase ); // Contains ist case sensitive!
        }

        /// <summary>
        /// Builds the converter for the filtered production list, using the document's date period
        /// as context.
        /// </summary>
        private static IConverter GetProductionsConverter ( PersonAppointmentDocumentData arg1, IEnumerable<ts_DataProduction> arg2 )
        {
            if ( arg1 == null || arg2 == null )
            {
                return new ProductionConverter ( (ts_DataProduction) null );
            }

            // The sequence is materialised once so that counting it and passing it on do not
            // enumerate the source twice.
            var list = arg2.ToList ( );
            if ( list.Count > 0 )
            {
                return new ProductionConverter ( list, arg1.DatePeriod.DateTimePeriod ( ) );
            }

            return new EmptyConverter ( );
        }

        private static IEnumerable<ts_DataProduction> GetProductions ( PersonAppointmentDocumentData arg ) { return arg?.Productions; }

        private static IConverter GetDocumentConverter ( PersonAppointmentDocumentData arg )
        {
            if ( arg == null )
            {
                return new CommonDocumentDataConverter ( null );
            }

            if ( arg.CommonDocumentData == null )
            {
                return new EmptyConverter ( );
            }

            return new CommonDocumentDataConverter ( arg.CommonDocumentData );
        }

        /// <summary>
        /// Child names are matched ignoring case; each entry is an instance method, so CurrentItem
        /// is read when the child converter is requested, not when this dictionary is built.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter ( ) { return new Dictionary<string, Func<IConverter>>( StringComparer.OrdinalIgnoreCase) { { "AllAppointments", GetAppointmentsConverter }, { "Productions", GetProductionsConverter }, { "DayAppointments", GetDayAppointmentsConverter }, { "LongAppointments", GetLongAppointmentsConverter } }; }

        private IConverter GetLongAppointmentsConverter ( )
        {
            if ( CurrentItem == null )
            {
                return new PersonAppointmentConverter ( (IAppointment) null );
            }

            return new PersonAppointmentConverter ( CurrentItem.LongAppointments );
        }

        private IConverter GetAppointmentsConverter ( )
        {
            if ( CurrentItem == null )
            {
                return new PersonAppointmentConverter ( (IAppointment) null );
            }

            return new PersonAppointmentConverter ( CurrentItem.AllAppointments );
        }

        private IConverter GetProductionsConverter ( )
        {
            if ( CurrentItem == null )
            {
                return new ProductionConverter ( (ts_DataProduction) null );
            }

            // Passes the production sequence of the current item, already reduced to distinct
            // productions, as a list.
            return new ProductionConverter ( CurrentItem.Productions.ToList ( ) );
        }

        private IConverter GetDayAppointmentsConverter ( )
        {
            if ( CurrentItem == null )
            {
                return new PersonAppointmentConverter ( (IAppointment) null );
            }

            return new PersonAppointmentConverter ( CurrentItem.DayAppointments );
        }

        private static IConverter GetPeriodConverter ( PersonAppointmentDocumentData arg )
        {
            if ( arg == null )
            {
                return new EmptyConverter ( );
            }

            // Converts the document's DatePeriod to a DateTimePeriod before handing it to the
            // period converter.
            return new PeriodConverter ( arg.DatePeriod.DateTimePeriod ( ) );
        }

        private static IConverter GetPersonConverter ( PersonAppointmentDocumentData arg )
        {
            if ( arg == null )
            {
                return new ContactConverter ( (ts_DataPerson) null );
            }

            return new ContactConverter ( arg.Person );
        }

        private static IConverter GetAccommodationConverter ( PersonAppointmentDocumentData arg )
        {
            if ( arg == null )
            {
                return new TravelStepConverter ( (ts_DataTravelStep) null );
            }

            // If travel steps exist but none is an overnight stay, the converter still gets an
            // empty sequence rather than EmptyConverter.
            if ( arg.TravelSteps.Any ( ) )
            {
                return new TravelStepConverter ( arg.TravelSteps.Where ( o => o.StepType.IsOvernightStay ) );
            }

            return new EmptyConverter ( );
        }

        private static IConverter GetProjectConverter ( PersonAppointmentDocumentData arg )
        {
            if ( arg == null )
            {
                return new ProductionSetConverter ( (ts_DataProductionSet) null );
            }

            // For each production, takes the first production-set item whose set period overlaps
            // the document period. A production with no overlapping set yields null through ?., so
            // the sequence can hold nulls. Example: two productions, only the first with an
            // overlapping set, give [thatSet, null].
            return new ProductionSetConverter ( arg.Productions.Select ( n => n.ProductionSetItems.FirstOrDefault ( m => m.ProductionSet.Period.OverlapsWith ( arg.DatePeriod.DateTimePeriod ( ) ) )?.ProductionSet ) );
        }

        #endregion

        #region Properties

        public override Dictionary<string, Func<PersonAppointmentDocumentData, IConverter>> SubConverter => SubConverterLookup;

        #endregion

        #region Constructors

        public PersonAppointmentDocumentConverter ( [CanBeNull] PersonAppointmentDocumentData data ) : base ( data ) { }

        public PersonAppointmentDocumentConverter ( [CanBeNull] IList<PersonAppointmentDocumentData> data ) : base ( data ) { }

        public PersonAppointmentDocumentConverter ( [CanBeNull] IEnumerable<PersonAppointmentDocumentData> data ) : base ( data ) { }

        #endregion

        /// <summary>
        /// Field names for this converter start with this prefix, dot included.
        /// </summary>
        public override string FieldNamePrefix => "PersonAppointmentDocument.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
