/*
 * Exposes a tour inventory list to template field lookups. It offers two case-insensitive number
 * fields with the summed resource value of the list, a "tour." sub-converter for the owning tour,
 * and two child converters that group the list's items by contract or by case. Both value fields
 * go through GetTotalMonetaryValue, which merges item objects with their cases so that repeated
 * objects count once. The child converters are built on demand from the base class's CurrentItem.
 * Each wraps its groups in a DynamicConverter with a name prefix, a sub-converter for the group
 * key, a value sum and a filtered instrument list.
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Properties;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Localization;
using Resources = Jalbeno.DataClasses.Properties.Resources;

namespace Jalbeno.Core.FieldConverter.Converter.Tours
{
    /// <summary>Converter für <see cref="TourInventoryList"/>.</summary>
    /// <since>03.12.2019</since>
    /// <version>1.0.01</version>
    [UsedImplicitly]
    public class TourInventoryConverter : ConverterBase<TourInventoryList>
    {
        #region Felder

        /// <summary>
        /// The list is turned into a dictionary keyed by field name with OrdinalIgnoreCase, so a
        /// template may write "TotalMonetaryValue" in any casing; two fields with the same name
        /// would make ToDictionary throw at type initialisation.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDictionary = new List<IConverterField>
        {
            new DynamicNumberConverterField<TourInventoryList>("totalmonetaryvalue", TourInventoryList =>
             {
                 // Passing false counts every item in the list, together with the cases the items
                 // sit in.
                 return GetTotalMonetaryValue(TourInventoryList, false);
             }, defaultNumberFormat: "N2"),

            new DynamicNumberConverterField<TourInventoryList>("totalmonetaryvaluewithouthandbaggage", TourInventoryList =>
             {
                 // Passing true keeps only items that sit in a case or are a case themselves, so
                 // loose objects outside any case are left out of the sum.
                 return GetTotalMonetaryValue(TourInventoryList, true);
             }, defaultNumberFormat: "N2")

        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <inheritdoc />
        /// <since>04.12.2019</since>
        /// <version>1.0.0</version>
        public override Dictionary<string, IConverterField> Fields => FieldsDictionary;

        // Ermittelt den aktuellen Gesamtwert der enthaltenen Instrumente und Koffer
        private static double GetTotalMonetaryValue(TourInventoryList tourInventoryList, bool ignoreHandBaggage)
        {
            // Alle Items
            var items = tourInventoryList.Select(i => i);

            // Inklusive Koffer?
            if (ignoreHandBaggage)
            {
                // The filter is kept as a deferred query, and the ToList below evaluates it once,
                // so the Union that follows works on a fixed snapshot.
                items = tourInventoryList.Where(i => i.CaseResourceObjectId != null || i.ResourceObject is ts_DataCaseResourceObject); // Nur Talbo-Objekte, bzw. Koffer.
            }

            // Items materialisieren um bereits physikalisch doppelte Objekte zu erkennen
            var tourInventoryItems = items.ToList();

            // Summe aller TalboResourceObjects
            double talboResourceObjectSum = tourInventoryItems.Select(i => i.ResourceObject).Union(tourInventoryItems.Where(i => i.CaseResourceObjectId != null).Select(i => i.CaseResourceObject)).Sum(o => o.ResourceValue);

            // Union drops objects that repeat under their default equality, so a case listed as an
            // item and also referenced by its contents is counted once; for example, instruments
            // worth 100 and 50 in a case worth 30, with the case also listed as an item, give 180,
            // not 240. An empty list sums to 0.
            return talboResourceObjectSum;
        }

        #endregion

        #region SubConverter

        /// <inheritdoc />
        /// <since>03.12.2019</since>
        /// <version>1.0.01</version>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            //ATTENTION: assuming a new dictionary here since the items are unmodifiable in the dictionary in ConverterBase
            return new Dictionary<string, Func<IConverter>>
            {
                // We need all converter since user select it in WordMerge
                {"InstrumentsGroupedbyCase", GetInstrumentsGroupedByCaseConverter},
                {"instrumentsgroupedbycontract", GetInstrumentsGroupedByContractConverter}
            };
        }

        /// <summary>Methode erstellt den Sub-Converter für die Instrumente gruppiert nach den Arrangementverträgen</summary>
        /// <since>25.02.2020</since>
        /// <version>1.0.0</version>
        private IConverter GetInstrumentsGroupedByContractConverter()
        {
            // Prefix under which the DynamicConverter resolves the fields of each contract group.
            const String groupedByContractTemplateFormat = "InstrumentsGroupedByContract.";
            // Items with no contract form one group with a null key, which gets a ContactConverter
            // over a null person rather than failing on a.Key.Person.
            var groupedByContractSubConverter = new Dictionary<string, Func<IGrouping<ts_DataContract, ts_DataTourInventoryItem>, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "Person.", (a => a.Key == null
                                    ? new ContactConverter((ts_DataPerson)null)
                                    : new ContactConverter(a.Key.Person))
                }
            };

            // Gruppierte Instrumente
            var instruments = new List<IConverterField>
            {
                new DynamicNumberConverterField<IGrouping<ts_DataContract, ts_DataTourInventoryItem>>("ValueSum",   Resources.TourInventoryConverter_GetInstrumentsGroupedByContractConverter, a => a.Sum(i => (double?)i.ResourceObject.CurrentMonetaryValue.MonetaryValue), defaultNumberFormat: "N2"),
                new DynamicListConverterField<IGrouping<ts_DataContract, ts_DataTourInventoryItem>, ts_DataResourceObject, ResourceObjectConverter>("PersonTourInstrumentlist", a => a.Select(i => i.ResourceObject as ts_DataInstrumentResourceObject).Where(j => j != null), (objects, enumerable) =>
                 {
                     // A value that is already an IList is reused as is, so the sequence is not
                     // enumerated a second time.
                     var list = enumerable as IList<ts_DataResourceObject> ?? enumerable.ToList();
                     // An empty group yields a converter over a null object, not over an empty
                     // list. The last argument matches an object when its resource name is among
                     // the given strings, ignoring case.
                     return list.Count > 0
                         ? new ResourceObjectConverter( list)
                         : new ResourceObjectConverter((ts_DataResourceObject)null);
                 }, (o, strings) => strings.Contains(o.Resource.Name, StringComparer.OrdinalIgnoreCase))
            };
            // If CurrentItem is null, the DynamicConverter gets null instead of groups. Otherwise
            // GroupBy keeps the contracts in the order they first appear in the list.
            return new DynamicConverter<IGrouping<ts_DataContract, ts_DataTourInventoryItem>>(CurrentItem?.GroupBy(item => item.Contract, item => item), groupedByContractTemplateFormat, groupedByContractSubConverter, instruments);
        }

        /// <summary>Methode erstellt den Sub-Converter für die Instrumente gruppiert nach dem Koffer - Für die Instrumente, die nicht im Koffer sind, wird ein "Dummy-Koffer" erzeugt</summary>
        /// <since>03.12.2019</since>
        /// <version>1.0.2</version>
        private IConverter GetInstrumentsGroupedByCaseConverter()
        {
            // Prefix under which the DynamicConverter resolves the fields of each case group.
            const String groupedByCaseTemplateFormat = "InstrumentsGroupedByCase.";
            // Items outside any case share the null-key group, which maps to a case converter over
            // null. For other groups, the case object is looked up again in CurrentItem by
            // ResourceObjectId, so any item's case instance with the same id is used, not only the
            // grouping key itself.
            var groupedByCaseSubConverter = new Dictionary<string, Func<IGrouping<ts_DataCaseResourceObject, ts_DataTourInventoryItem>, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "case.", (a => a.Key == null
                                   ? new CaseResourceObjectConverter((ts_DataCaseResourceObject)null)
                                   : new CaseResourceObjectConverter(CurrentItem.Select(i => i.CaseResourceObject).FirstOrDefault(j => j != null && j.ResourceObjectId == a.Key.ResourceObjectId)))
                }
            };

            // Gruppierte Instrumente
            var instruments = new List<IConverterField>
            {
                new DynamicNumberConverterField<IGrouping<ts_DataCaseResourceObject, ts_DataTourInventoryItem>>("ValueSum",   Resources.TourInventoryConverter_GetInstrumentsGroupedByContractConverter, a => a.Sum(i => (double?)i.ResourceObject.CurrentMonetaryValue.MonetaryValue), defaultNumberFormat: "N2"),
                new DynamicListConverterField<IGrouping<ts_DataCaseResourceObject, ts_DataTourInventoryItem>, ts_DataResourceObject, ResourceObjectConverter>("CaseTourInstrumentlist", a => a.Select(i => i.ResourceObject as ts_DataInstrumentResourceObject).Where(j => j != null), (objects, enumerable) =>
                 {
                     // A value that is already an IList is reused as is, so the sequence is not
                     // enumerated a second time.
                     var list = enumerable as IList<ts_DataResourceObject> ?? enumerable.ToList();
                     // As in the contract grouping, an empty instrument set yields a converter
                     // over a null object.
                     return list.Count > 0
                         ? new ResourceObjectConverter( list)
                         : new ResourceObjectConverter((ts_DataResourceObject)null);
                 }, (o, strings) => strings.Contains(o.Resource.Name, StringComparer.OrdinalIgnoreCase))
            };
            // These two entries work on the whole list, not on one group: "Instruments" gives all
            // instrument objects and "Cases" gives all case objects found as items.
            var subConverter = new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"Instruments", () =>
                     {
                     // The null check is evaluated each time the entry is invoked, so it reflects
                     // the CurrentItem of that moment rather than the one at build time.
                     if(CurrentItem != null)
                     return new ResourceObjectConverter(CurrentItem.ToList().Select(i => i.ResourceObject as ts_DataInstrumentResourceObject).Where( j => j!= null));
                     // With no current list, a converter over a null object is returned so that
                     // its fields still resolve.
                     return new ResourceObjectConverter((ts_DataResourceObject)null);
                }},
                {"Cases", () =>
                     {
                         // Only items whose own ResourceObject is a case are included; cases that
                         // are known only through an item's CaseResourceObject are not listed
                         // here.
                         if(CurrentItem != null)
                             return new ResourceObjectConverter(CurrentItem.ToList().Select(i => i.ResourceObject as ts_DataCaseResourceObject).Where( j => j!= null));
                         // Same null fallback as for "Instruments".
                         return new ResourceObjectConverter((ts_DataResourceObject)null);
                     }}
            };

            // The fifth argument is null, and the whole-list converters above go in as the sixth
            // argument next to the per-group ones.
            return new DynamicConverter<IGrouping<ts_DataCaseResourceObject, ts_DataTourInventoryItem>>(CurrentItem?.GroupBy(item => item.CaseResourceObject, item => item), groupedByCaseTemplateFormat, groupedByCaseSubConverter, instruments, null, subConverter);
        }

        #endregion

        #region CustomConverter

        /// <summary>Methode erstellt den Sub-Converter für die Tour der Inventarliste</summary>
        /// <since>20-12-01</since>
        /// <version>1.0.0</version>
        private static IConverter GetTourConverter([CanBeNull] TourInventoryList tourInventoryList)
        {
            // A null list still yields a TourConverter, built over a null tour, so "tour." fields
            // resolve without throwing.
            if (tourInventoryList == null)
                return new TourConverter((ts_DataTour)null, true);
            // The tour is taken from the list's Parent.
            return new TourConverter(tourInventoryList.Parent, true);
        }

        /// <summary>
        /// Instanz des Fieldconverters für <see cref="TourInventoryList"/> erzzeugen
        /// </summary>
        /// <param name="data"></param>
        public TourInventoryConverter([CanBeNull] TourInventoryList data)
            : base(data)
        {
        }

        /// <summary>
        /// Instanz des Fieldconverters für <see cref="TourInventoryList"/> erzzeugen
        /// </summary>
        /// <param name="data"></param>
        public TourInventoryConverter([CanBeNull] IList<TourInventoryList> data)
            : base(data)
        {
        }

        /// <summary>
        /// Instanz des Fieldconverters für <see cref="TourInventoryList"/> erzzeugen
        /// </summary>
        /// <param name="data"></param>
        public TourInventoryConverter([CanBeNull] IEnumerable<TourInventoryList> data) : base(data)
        {
        }

        /// <summary>
        /// Prefix under which this converter's own fields and its "tour." sub-converter are
        /// addressed.
        /// </summary>
        public override string FieldNamePrefix => "TourInventoryList.";

        /// <inheritdoc />
        /// <since>12-05-14</since>
        /// <version>1.0.0</version>
        public override Dictionary<string, Func<TourInventoryList, IConverter>> SubConverter => SubConverterDictionary;

        /// <summary>Subconverter for <see cref="TourInventoryList"/>.</summary>
        /// <since>20-12-01</since>
        /// <version>1.0.0</version>
        private static readonly Dictionary<string, Func<TourInventoryList, IConverter>> SubConverterDictionary = new Dictionary<string, Func<TourInventoryList, IConverter>>()
        {
            {"tour.", GetTourConverter},
        };

        #endregion
    }
}
