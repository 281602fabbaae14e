/*
 * Exposes an AvailablePerson to the field-converter framework under the "AvailablePerson." prefix.
 * Four computed fields, looked up by name without regard to case, give the number of overlapping
 * casts and statuses the person has, a star mark, a yes/no flag and a text listing those overlaps.
 * Paths that begin with "person." go to a sub-converter chosen by GetPersonConverter. Both lookup
 * tables are static, so all converter instances share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

using static Jalbeno.Dispo.Plan.MasterPlanActivityModel;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class AvailablePersonConverter : ConverterBase<AvailablePerson>
    {
        /// <summary>
        /// Three fields use OverlappingCasts.Count plus PersStatus.Count. For example, 1 status and
        /// 2 casts give numberOfOverlappings 3 (formatted with N2), overlappingsMark "*" and
        /// hasOverlappings true; 0 and 0 give 0, an empty mark and false. ToDictionary throws on
        /// duplicate names, so each new field needs a name that is distinct ignoring case.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookUp = new IConverterField[]
                                                                                   {
                                                                                       new DynamicNumberConverterField<AvailablePerson>("numberOfOverlappings", "",
                                                                                                                                        data => data.OverlappingCasts.Count + data.PersStatus.Count, "N2"),
                                                                                       new DynamicConverterField<AvailablePerson>("overlappingsMark", "", (data, sett) => data.OverlappingCasts.Count + data.PersStatus.Count > 0 ? "*" : ""),
                                                                                       new DynamicBoolConverterField<AvailablePerson>("hasOverlappings", "",
                                                                                                                                      data => data.OverlappingCasts.Count + data.PersStatus.Count > 0),
                                                                                       new DynamicConverterField<AvailablePerson>("overlappingDescription", "", (data, sett) => GetOverlappingPeriods(data)),
                                                                                   }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The key is matched without regard to case, so "Person." also selects the contact
        /// sub-converter.
        /// </summary>
        private static readonly Dictionary<string, Func<AvailablePerson, IConverter>> SubConverterLookup = new Dictionary<string, Func<AvailablePerson, IConverter>>(StringComparer.OrdinalIgnoreCase)
                                                                                                           {
                                                                                                               { "person.", GetPersonConverter }
                                                                                                           };
        
        /// <summary>
        /// Lists the statuses first, each as its times on the activity's Date2 followed by the
        /// status type name. The casts come next, each as the start and end of PeriodWithOffsets in
        /// short time format ("t") followed by the activity type short name and the formatted
        /// title. Items within each part are joined with ", ", and the two parts are combined
        /// through Add with ",".
        /// </summary>
        private static string GetOverlappingPeriods(AvailablePerson av)
        {
            return av.PersStatus.JoinToString(", ", n => n.GetTimesOnReferenceDate(av.Activity.Date2).AddWithSpace(n.StatusTyp.Name)).Add(av.OverlappingCasts.JoinToString(", ", n => (n.PeriodWithOffsets.Start.ToString("t") + "-" + n.PeriodWithOffsets.End.ToString("t")).AddWithSpace(n.Activity.ActivityType.ShortName.AddWithSpace(n.Activity.TitleFormatted))), ",");
        }

        /// <summary>
        /// A null AvailablePerson still gets a ContactConverter, built with a null ts_DataPerson;
        /// the cast selects that constructor. A person entry without a Person gets an
        /// EmptyConverter instead.
        /// </summary>
        private static IConverter GetPersonConverter(AvailablePerson arg)
        {
            if (arg == null)
            {
                return new ContactConverter((ts_DataPerson) null);
            }
            if (arg.Person == null)
            {
                return new EmptyConverter();
            }
            return new ContactConverter(arg.Person);
        }

        /// <summary>
        /// The three constructors accept a single item, a list or a sequence, each of which may be
        /// null, and pass it to ConverterBase unchanged.
        /// </summary>
        public AvailablePersonConverter([CanBeNullAttribute]AvailablePerson data) : base(data) { }
        public AvailablePersonConverter([CanBeNullAttribute]IList<AvailablePerson> data) : base(data) { }
        public AvailablePersonConverter([CanBeNullAttribute]IEnumerable<AvailablePerson> data) : base(data) { }

        public override string FieldNamePrefix => "AvailablePerson.";
        
        public override Dictionary<string, IConverterField> Fields => FieldsLookUp;

        public override Dictionary<string, Func<AvailablePerson, IConverter>> SubConverter => SubConverterLookup;
    }
}
