/*
 * Builds the converters for records related to a contact, plus the measurement list used by the
 * measure converter. The static Get…Converter methods take the person and letter-data tuple and
 * pick one related record: a dependent hotel or agency contact, the current contract, the owner
 * group or the contact person. Each returns a converter over it, or an EmptyConverter when nothing
 * matches. SubConverter exposes one of two lookup tables, chosen by m_includeDefaultCostCenter.
 * GetChildConverter maps child names to instance factories, which read CurrentItem only when
 * invoked. GetMeasures lines up the person's latest measurement against the master list of body
 * measures.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Konvertiert Kontakt-Felder.
    /// </summary>
    public partial class ContactConverter : ConverterBase<Tuple<ts_DataPerson, ZusatzDatenBrief>>
    {
        /// <summary>
        /// Liefert einen Converter für 'Hotel'. 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static IConverter GetHotelConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            // A null tuple still yields a typed ContactConverter over null, marked SuggestKeyOnly,
            // instead of an EmptyConverter, so a missing input is handled differently from an
            // input with no matching hotel.
            if (data == null)
            {
                return new ContactConverter((ts_DataPerson)null) { SuggestKeyOnly = true };
            }

            // A null Item1 makes the whole chain null and falls through to EmptyConverter. OrderBy
            // is stable, so equal Sort values keep collection order. For example, an inactive
            // hotel with Sort 1 and an active dependent hotel with Sort 2 give the Sort 2 entry.
            var hotel = data.Item1
                ?.ChildKontakte.OrderBy(b => b.Sort)
                .FirstOrDefault(a => !a.IsInactive 
                    && a.ArtOfRelation == ts_DataPersonChild.PersonRelationType.IsInAbhangigkeitVon 
                    && a.ChildPers.ContainsPersonCategoryType(ts_DataContactCategory.ralviVianCategoryType.Hotel));

            if (hotel != null)
            {
                return new ContactConverter(hotel.ChildPers) { SuggestKeyOnly = true };
            }

            // Reached when the person is missing or no active dependent child carries the hotel
            // category.
            return new EmptyConverter();
        }

        /// <summary>
        /// Liefert einen Converter für 'AgencyAgent'. 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static IConverter GetAgencyAgentConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new ContactConverter((ts_DataPerson)null) { SuggestKeyOnly = true };
            }

            // Agencies are matched by the child's single ContactCategory.PersonCategoryType, not
            // by ContainsPersonCategoryType as for hotels.
            var hotel = data.Item1
                ?.ChildKontakte.OrderBy(b => b.Sort)
                .FirstOrDefault(a => !a.IsInactive && a.ArtOfRelation == ts_DataPersonChild.PersonRelationType.IsInAbhangigkeitVon && a.ChildPers.ContactCategory.PersonCategoryType == ts_DataContactCategory.ralviVianCategoryType.Agency);

            if (hotel != null)
            {
                // Unlike GetAgencyConverter, this goes through the match's ContactPersonConnection
                // and wraps that connection's ChildPers, not the agency contact itself.
                return new ContactConverter(hotel.ContactPersonConnection.ChildPers) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }

        /// <summary>
        /// Liefert einen Converter für 'Agency'. 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static IConverter GetAgencyConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new ContactConverter((ts_DataPerson)null) { SuggestKeyOnly = true };
            }

            // Uses the same selection as GetAgencyAgentConverter, but wraps the matched agency
            // contact directly.
            var hotel = data.Item1
                ?.ChildKontakte.OrderBy(b => b.Sort)
                .FirstOrDefault(a => !a.IsInactive && a.ArtOfRelation == ts_DataPersonChild.PersonRelationType.IsInAbhangigkeitVon && a.ChildPers.ContactCategory.PersonCategoryType == ts_DataContactCategory.ralviVianCategoryType.Agency);

            if (hotel != null)
            {
                return new ContactConverter(hotel.ChildPers) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }

        /// <summary>
        /// Liefert einen Converter für 'CurrentContract'. 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static IConverter GetCurrentContractConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new ContractConverter((ts_DataContract)null) { SuggestKeyOnly = true };
            }

            // Looks up the contract through GetContract with a Zeitraum starting today and the
            // flag true. The converter below is then given a Zeitraum built from today alone.
            var contract = data.Item1?.GetContract(new Zeitraum(DateTime.Today, 1), true);
            if (contract != null)
            {
                return new ContractConverter(contract, new Zeitraum(DateTime.Today)) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }

        /// <summary>
        /// Liefert einen Converter für 'Owner'. 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static IConverter GetOwnerConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new OwnerGroupConverter((ts_DataOwnerGroup)null) { SuggestKeyOnly = true };
            }

            // The null-conditional guards a null person as well as a missing owner group, so both
            // end in EmptyConverter.
            if (data.Item1?.BesitzerGruppe != null)
            {
                return new OwnerGroupConverter(data.Item1.BesitzerGruppe) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }

        /// <summary>
        /// Liefert einen Converter für 'ContactPerson'. 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static IConverter GetContactPersonConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new ContactConverter((ts_DataPerson)null) { SuggestKeyOnly = true };
            }

            // Which contact GetContactPerson returns is up to ts_DataPerson. Only a null result
            // leads to EmptyConverter.
            var person = data.Item1?.GetContactPerson();
            if (person != null)
            {
                return new ContactConverter(person) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }

        /// <summary>
        /// Ermöglicht der abgeleiteten Klasse, einen andere Prefix für child converter zu nutzen
        /// </summary>
        public override string FieldNamePrefix => "person.";

        /// <summary>
        /// Liste der kompl. unterstützen Felder
        /// Neue Felder vorher mit dem Layouter absprechen.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <summary>
        /// Liste der unterstützten Sub Konverter.
        /// </summary>
        public override Dictionary<string, Func<Tuple<ts_DataPerson, ZusatzDatenBrief>, IConverter>> SubConverter => m_includeDefaultCostCenter ? SubConverterLookup : SubConverterLookupWithoutDefaultCostCenter;

        /// <summary>
        /// Hands the shared DirectSubConverters list to the base class unchanged.
        /// </summary>
        protected override List<Func<Tuple<ts_DataPerson, ZusatzDatenBrief>, IConverter>> DirectSubConverter => DirectSubConverters;

        /// <summary>
        /// Liefert die Liste der definierten Child-Elemente
        /// </summary>
        /// <returns></returns>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            // A new dictionary is built on each call. OrdinalIgnoreCase lets "contract" and
            // "Contract" reach the same factory.
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                { "ResourceObjects", GetResourceObjectConverter },
                { "Measures", GetMeasureConverter },
                { "Contract", GetAllContractsConverter },
                { "PersonNotes", GetAllPersonNotesConverter },
                { "BankAccounts", GetAllBankAccountsConverter }
            };
        }

        /// <summary>
        /// Liefert den Kontonummer Konverter der Person.
        /// </summary>
        /// <returns></returns>
        private IConverter GetAllBankAccountsConverter()
        {
            // With no current item, each child factory returns a converter over a single null
            // record instead of throwing. The cast selects the single-record constructor.
            if (this.CurrentItem == null)
            {
                return new BankAccountConverter((ts_DataBankAccount)null);
            }

            // Wraps the whole BankAccounts collection of the current person, not one entry.
            return new BankAccountConverter(this.CurrentItem.Item1.BankAccounts);
        }

        /// <summary>
        /// Liefert den Notiz Konverter der Person.
        /// </summary>
        /// <returns></returns>
        private IConverter GetAllPersonNotesConverter()
        {
            if (this.CurrentItem == null)
            {
                return new PersonNoteConverter((ts_DataPersonMemo)null);
            }

            return new PersonNoteConverter(this.CurrentItem.Item1.Kontaktnotizen);
        }

        /// <summary>
        /// Liefert den Ressource Konverter der Person.
        /// </summary>
        /// <returns></returns>
        private IConverter GetResourceObjectConverter()
        {
            if (this.CurrentItem == null)
            {
                return new ResourceObjectConverter((ts_DataResourceObject)null);
            }

            return new ResourceObjectConverter(this.CurrentItem.Item1.ResourceObjects);
        }

        /// <summary>
        /// Liefert alle Verträge der Person.
        /// </summary>
        /// <returns></returns>
        private IConverter GetAllContractsConverter()
        {
            if (this.CurrentItem == null)
            {
                return new ContractConverter((ts_DataContract)null);
            }

            return new ContractConverter(this.CurrentItem.Item1.Contracts);
        }

        /// <summary>
        /// Liefert die Maße der Person.
        /// </summary>
        /// <returns></returns>
        private IConverter GetMeasureConverter()
        {
            if (this.CurrentItem == null)
            {
                return new BodyMeasureConverter((IMeasure)null);
            }

            // The list passed in comes from GetMeasures, so it may contain placeholders for
            // measures that were never recorded.
            return new BodyMeasureConverter(GetMeasures(this.CurrentItem.Item1));
        }

        /// <summary>
        /// Liefert die Maße der letzten Messung der Person, nach Geschlecht gefiltert und sortiert.
        /// </summary>
        /// <param name="person"></param>
        /// <returns></returns>
        public static IList<IMeasure> GetMeasures(ts_DataPerson person)
        {
            // Only the last entry in BodyMeasurements' own order is used; no sort by date happens
            // here. With no measurements the result is an empty list, not placeholders.
            var lastmeasurement = person.BodyMeasurements.LastOrDefault();
            if (lastmeasurement == null)
            {
                return new List<IMeasure>();
            }

            // Starts from the cached master list of all body measures, so the output has one entry
            // for each master measure that passes the gender filter.
            IEnumerable<ts_DataBodyMeasure> list = ts_evt.DataCache.GetMasterDataList<ts_DataBodyMeasure_C, ts_DataBodyMeasure>();

            List<IMeasure> result = new List<IMeasure>();

            // A male person drops female-only measures and uses SortMale; a female person drops
            // male-only ones and uses SortFemale. Anyone else keeps every measure in the master
            // list's order.
            if (ts_DataSalutation.IsPersonMale(person))
            {
                list = list.Where(m => m.GenderFilter != ts_DataBodyMeasure.tsGender.Female).OrderBy(m => m.SortMale);
            }
            else if (ts_DataSalutation.IsPersonFemale(person))
            {
                list = list.Where(m => m.GenderFilter != ts_DataBodyMeasure.tsGender.Male).OrderBy(m => m.SortFemale);
            }

            foreach (var measure in list)
            {
                // Measures are matched by reference equality of BodyMeasure unless that type
                // overrides ==. The first matching data row wins.
                var data = lastmeasurement.Data.FirstOrDefault(a => a.BodyMeasure == measure);
                if (data != null)
                {
                    result.Add(data);
                }
                else
                {
                    // A measure missing from the last measurement still gets an entry, tied to
                    // that measurement, so the output keeps its full length and order. For
                    // example, three filtered measures with one recorded value give one data row
                    // and two placeholders.
                    result.Add(new MeasurePlaceholder { BodyMeasure = measure, BodyMeasurement = lastmeasurement });
                }
            }

            return result;
        }
    }
}
