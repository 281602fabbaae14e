/*
 * Exposes a letter's data to field lookup under the "letter." prefix by handing almost everything
 * to other converters. Names starting with "sender." or "document." go to the factories in
 * SubConverterLookup. The addressee's contact fields come through the single direct sub converter.
 * Named collections such as contracts, measures, notes or bank accounts are built on demand by
 * GetChildConverter from CurrentItem. Each factory here accepts a missing letter and then builds
 * its converter from null data, and image requests are passed to a converter over the addressee.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using ICast = Jalbeno.DataClasses.Dispo.ICast;

namespace Jalbeno.Core.FieldConverter
{
    public class LetterConverter : ConverterBase<Letter>
    {
        /// <summary>
        /// Keys are field name prefixes compared without regard to case; each factory receives the
        /// letter, which can be null.
        /// </summary>
        private static readonly Dictionary<string, Func<Letter, IConverter>> SubConverterLookup = new Dictionary<string, Func<Letter, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            { "sender.", GetSenderConverter },
            { "document.", GetDocumentConverter }
        };

        /// <summary>
        /// The addressee converter also receives the letter's LetterInfos; with no letter it falls
        /// back to a ContactConverter over a null person.
        /// </summary>
        private static readonly List<Func<DataModel.Letter, IConverter>> DirectSubConverterList = [
            item => item == null ? new ContactConverter((ts_DataPerson)null) : new ContactConverter(item.LetterInfos, item.AddresseeContact)
        ];

        /// <summary>
        /// The letter is used only for the null check: otherwise a fresh CommonDocumentData is
        /// wrapped, so document fields do not depend on the letter's content.
        /// </summary>
        private static IConverter GetDocumentConverter([CanBeNull] Letter data)
        {
            if (data == null)
            {
                return new CommonDocumentDataConverter(null);
            }
            return new CommonDocumentDataConverter(new CommonDocumentData());
        }

        /// <summary>
        /// No letter gives a contact converter over a null person, a letter without sender gives an
        /// EmptyConverter, and otherwise the sender contact itself is wrapped.
        /// </summary>
        private static IConverter GetSenderConverter([CanBeNull] Letter data)
        {
            if (data == null)
            {
                return new ContactConverter((ts_DataPerson)null);
            }
            if (data.SenderContact == null)
            {
                return new EmptyConverter();
            }
            return new ContactConverter(data.SenderContact);
        }

        public LetterConverter(DataModel.Letter letter) : base(letter) { }
        public LetterConverter(IEnumerable<DataModel.Letter> letters) : base(letters) { }
        public LetterConverter(IList<DataModel.Letter> letters) : base(letters) { }

        public override string FieldNamePrefix
        {
            get
            {
                return "letter.";
            }
        }

        /// <summary>
        /// Returns null, so no field table of the letter's own is supplied here.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields
        {
            get
            {
                return null;
            }
        }

        protected override List<Func<Letter, IConverter>> DirectSubConverter { get { return DirectSubConverterList; } }

        public override Dictionary<string, Func<Letter, IConverter>> SubConverter { get { return SubConverterLookup; } }

        /// <summary>
        /// A new dictionary is built on each call, and each entry reads CurrentItem only when
        /// invoked, so a child converter reflects whichever letter is current at that moment; with
        /// no current letter each child is built over a null element.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                { "ResourceObjects", () => CurrentItem == null ? new ResourceObjectConverter((ts_DataResourceObject)null) : new ResourceObjectConverter(CurrentItem.AddresseeContact.ResourceObjects) },
                { "AllContracts", GetAllContractsConverter },
                { "CurrentContracts", GetCurrentContractsConverter },
                { "CurrentAndFutureContracts", GetCurrentAndFutureContractsConverter },
                { "ComEntries", GetComEntriesConverter },
                { "CurrentMeasures", GetMeasureConverter },
                { "AllMeasures", GetAllMeasuresConverter },
                { "PersonNotes", GetPersonNotesConverter },
                { "BankAccounts", GetAllBankaccountConverter }
            };
        }

        /// <summary>
        /// Only the addressee's image is served; without a letter or addressee the out stream is
        /// null and false is returned.
        /// </summary>
        protected override bool InternalGetImageStream(Letter data, string fieldName, out Stream imageStream, string pattern, object parameters, IConverterContext converterContext)
        {
            ts_DataPerson contact = data?.AddresseeContact;
            if (contact != null)
            {
                ContactConverter contactConverter = new ContactConverter(contact);
                // Advances the new converter onto its contact before delegating the lookup to it.
                contactConverter.MoveNext();
                return contactConverter.GetImageStream(fieldName, out imageStream, pattern, parameters, converterContext);
            }
            imageStream = null;
            return false;
        }

        private IConverter GetAllBankaccountConverter()
        {
            if (CurrentItem == null)
            {
                return new BankAccountConverter((ts_DataBankAccount)null);
            }
            return new BankAccountConverter(CurrentItem.AddresseeContact.BankAccounts);
        }

        private IConverter GetPersonNotesConverter()
        {
            if (CurrentItem == null)
            {
                return new PersonNoteConverter((ts_DataPersonMemo)null);
            }
            return new PersonNoteConverter(CurrentItem.AddresseeContact.Kontaktnotizen);
        }

        private IConverter GetAllMeasuresConverter()
        {
            if (CurrentItem == null)
            {
                return new BodyMeasureConverter((IMeasure)null);
            }
            return new BodyMeasureConverter(GetAllMeasures(CurrentItem.AddresseeContact));
        }

        /// <summary>
        /// Yields one entry per pair of measurement and applicable master measure, grouped by
        /// measurement in master order. Example: 2 measurements and 5 applicable master measures
        /// give 10 entries, with placeholders where a measurement has no value for a measure.
        /// </summary>
        private IList<IMeasure> GetAllMeasures(ts_DataPerson person)
        {
            if (person.BodyMeasurements.Count == 0)
            {
                return new List<IMeasure>();
            }

            // measureMaster stays a lazy query, so the filtering and sorting below run again for
            // each measurement in the outer loop.
            IEnumerable<ts_DataBodyMeasure> measureMaster = DataClasses.Global.ts_evt.DataCache.GetMasterDataList<ts_DataBodyMeasure_C, ts_DataBodyMeasure>();
            List<IMeasure> returnVal = new List<IMeasure>();

            // Women skip male-only measures and use the female sort order, men the reverse; any
            // other salutation keeps the master list unfiltered and unsorted.
            if (person.DataAnrede.SalutationType == SalutationType.Frau)
            {
                measureMaster = measureMaster.Where(m => m.GenderFilter != ts_DataBodyMeasure.tsGender.Male).OrderBy(m => m.SortFemale);
            }
            else if (person.DataAnrede.SalutationType == SalutationType.Mann)
            {
                measureMaster = measureMaster.Where(m => m.GenderFilter != ts_DataBodyMeasure.tsGender.Female).OrderBy(m => m.SortMale);
            }

            foreach (ts_DataBodyMeasurement measurement in person.BodyMeasurements)
            {
                foreach (ts_DataBodyMeasure measure in measureMaster)
                {
                    AddMeasureData(measurement, measure, returnVal);
                }
            }

            return returnVal;
        }

        /// <summary>
        /// Takes the first data item of the measurement whose BodyMeasure equals the master
        /// measure; if there is none, a MeasurePlaceholder fills the slot so every measurement
        /// lists the same measures.
        /// </summary>
        private static void AddMeasureData(ts_DataBodyMeasurement measurement, ts_DataBodyMeasure measure, List<IMeasure> returnVal)
        {
            ts_DataBodyMeasurementData dataItemFromMeasurement = measurement.Data.FirstOrDefault(a => a.BodyMeasure == measure);
            if (dataItemFromMeasurement != null)
            {
                returnVal.Add(dataItemFromMeasurement);
                return;
            }
            returnVal.Add(new MeasurePlaceholder() { BodyMeasure = measure, BodyMeasurement = measurement });
        }

        private IConverter GetMeasureConverter()
        {
            if (CurrentItem == null)
            {
                return new BodyMeasureConverter((IMeasure)null);
            }
            // Unlike AllMeasures, the choice of current measures is left to
            // ContactConverter.GetMeasures.
            return new BodyMeasureConverter(ContactConverter.GetMeasures(CurrentItem.AddresseeContact));
        }

        private IConverter GetComEntriesConverter()
        {
            if (CurrentItem == null)
            {
                return new ComEntryConverter((ts_DataKom)null);
            }
            return new ComEntryConverter(CurrentItem.AddresseeContact.ComEntries);
        }

        /// <summary>
        /// Keeps contracts whose period contains now or begins later. Example: a contract starting
        /// next month is included here but not under CurrentContracts, while one that ended last
        /// year is in neither.
        /// </summary>
        private IConverter GetCurrentAndFutureContractsConverter()
        {
            if (CurrentItem != null)
            {
                return new ContractConverter((from c in CurrentItem.AddresseeContact.Contracts
                                              where c.Period.ContainsDate(DateTime.Now) ||
                                              c.Period.Start > DateTime.Now
                                              select c).ToList());
            }
            return new ContractConverter((ts_DataContract)null);
        }

        private IConverter GetCurrentContractsConverter()
        {
            if (CurrentItem != null)
            {
                return new ContractConverter((from c in CurrentItem.AddresseeContact.Contracts
                                              where c.Period.ContainsDate(DateTime.Now)
                                              select c).ToList());
            }
            return new ContractConverter((ts_DataContract)null);
        }

        private IConverter GetAllContractsConverter()
        {
            if (CurrentItem != null)
            {
                return new ContractConverter(CurrentItem.AddresseeContact.Contracts);
            }
            return new ContractConverter((ts_DataContract)null);
        }
    }
}
