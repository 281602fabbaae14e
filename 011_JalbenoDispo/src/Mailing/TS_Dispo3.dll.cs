/*
 * ConfirmationLetter gathers one letter's data: a production, a receiver, a soloist, a period, a
 * note and optional activity, cast and mailing-list collections. ConfirmationLetterConverter
 * exposes this data to the field converter framework under the "letter." prefix. Plain text fields
 * come from a static table. The "receiver.", "production.", "period.", "soloist." and "document."
 * prefixes go to sub-converters built for each letter. The activities, cast and mailing-list
 * collections are offered as child converters created from CurrentItem. A null letter yields
 * converters over null or default data, while a letter missing its receiver, soloist or production
 * yields an empty converter.
 */
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using StringExtensions = Jalbeno.Framework.Extensions.StringExtensions;

namespace Jalbeno.Dispo.Mailing
{
    public class ConfirmationLetter
    {
        public ts_DataProduction Production { get; set; }
        public ts_DataPerson Receiver { get; set; }
        public ts_DataPerson Soloist { get; set; }
        /// <summary>
        /// Uses ==, so the result is false whenever Receiver is null, even if Soloist is null too.
        /// </summary>
        public bool ReceiverIsSoloist => Receiver != null && Receiver == Soloist;
        /// <summary>
        /// Activities, Cast and MailingList may be null; the count fields then report zero.
        /// </summary>
        [CanBeNull] public IList<ts_DataActivity> Activities { get; set; }
        [CanBeNull] public IList<ts_DataCast> Cast { get; set; }
        [CanBeNull] public IList<ts_DataPerson> MailingList { get; set; }
        public Zeitraum Period { get; set; }
        public string Note { get; set; }

        /// <summary>
        /// Yields Receiver first, then each MailingList entry in order, lazily on every
        /// enumeration. Duplicates are kept: a receiver who is also on the mailing list is yielded
        /// twice.
        /// </summary>
        public IEnumerable<ts_DataPerson> LetterReceiver
        {
            get
            {
                if (Receiver != null)
                    yield return Receiver;
                if (MailingList != null)
                    foreach (var m in MailingList)
                        yield return m;
            }
        }

        public IEnumerable<ts_DataOwnerGroup> OwnerGroups { get; set; }
    }

    /// <summary>
    /// The static field table is keyed by field name, and ToDictionary throws at type
    /// initialization if two fields share a name. "receiverissoloist" renders "1" or "0", and the
    /// count fields render "0" for a null collection. "productions" takes the distinct productions
    /// of the cast's activities. It matches items by production title, ignoring case, and never
    /// matches a production with an empty title.
    /// </summary>
    public class ConfirmationLetterConverter : ConverterBase<ConfirmationLetter>
    {
        // Collection of subconverters 
        private static readonly Dictionary<string, Func<ConfirmationLetter, IConverter>> subconverter =
            new Dictionary<string, Func<ConfirmationLetter, IConverter>>
            {
                { "receiver.", GetReceiverConverter},
                { "production.", GetProductionConverter},
                { "period.", GetPeriodConverter},
                { "soloist.", GetSoloistConverter},
                { "document.",GetDocumentConverter}
            };

        // Collection of text converter fields
        private static readonly Dictionary<string, IConverterField> fields = new IConverterField[]
        {
            new DynamicConverterField<ConfirmationLetter>("receiverissoloist",
                (l, s) => l.ReceiverIsSoloist ? "1" : "0"),
            new DynamicConverterField<ConfirmationLetter>("note", (l, s) => l.Note),
            new DynamicConverterField<ConfirmationLetter>("activitiescount",
                (l, s) => (l.Activities?.Count ?? 0).ToString()),
            new DynamicConverterField<ConfirmationLetter>("castcount",
                (l, s) => (l.Cast?.Count ?? 0).ToString()),
            new DynamicConverterField<ConfirmationLetter>("mailinglistentriescount",
                (l, s) => (l.MailingList?.Count ?? 0).ToString()),
            new DynamicListConverterField<ConfirmationLetter, ts_DataProduction, ProductionConverter>("productions", l => l.Cast.Select(c => c.Activity.Production).Distinct(),
                (a, prods) => new ProductionConverter(prods.ToList(), a.Period),
                (prod, items) => !string.IsNullOrEmpty(prod.Title) && StringExtensions.EqualsAnyIC(prod.Title, items))
        }.ToDictionary(f => f.Name);

        /// <summary>
        /// A non-null letter always gets a new, empty CommonDocumentData. Its content does not
        /// depend on the letter.
        /// </summary>
        private static IConverter GetDocumentConverter(ConfirmationLetter letter)
        {
            if (letter == null)
                return new CommonDocumentDataConverter(null);
            return new CommonDocumentDataConverter(new CommonDocumentData());
        }

        // Constructors
        public ConfirmationLetterConverter(ConfirmationLetter data) : base(data)
        {
        }

        /// <summary>
        /// Takes several letters. The child converters read CurrentItem rather than a fixed letter.
        /// </summary>
        public ConfirmationLetterConverter(IEnumerable<ConfirmationLetter> data) : base(data)
        {
        }

        /// <summary>
        /// A null letter maps to default(Zeitraum); any other letter passes its own Period, even an
        /// unset one.
        /// </summary>
        private static IConverter GetPeriodConverter(ConfirmationLetter letter)
        {
            if (letter == null)
                return new PeriodConverter(default(Zeitraum));
            return new PeriodConverter(letter.Period);
        }

        /// <summary>
        /// A null letter gives a ProductionConverter over null with the base date period. A letter
        /// without a production gives an EmptyConverter instead.
        /// </summary>
        private static IConverter GetProductionConverter(ConfirmationLetter letter)
        {
            if (letter == null)
                return new ProductionConverter((ts_DataProduction)null, ts_DateTime.BaseDatePeriod);

            if (letter.Production == null)
                return new EmptyConverter(string.Empty);

            return new ProductionConverter(letter.Production, letter.Period);
        }

        /// <summary>
        /// Follows the same pattern as the production case: a null letter gives a ContactConverter
        /// over null, and a letter without a receiver gives an EmptyConverter.
        /// </summary>
        private static IConverter GetReceiverConverter(ConfirmationLetter letter)
        {
            if (letter == null)
                return new ContactConverter((ts_DataPerson)null);

            if (letter.Receiver == null)
                return new EmptyConverter(string.Empty);

            return new ContactConverter(letter.Receiver);
        }

        /// <summary>
        /// Same pattern as the receiver, applied to Soloist.
        /// </summary>
        private static IConverter GetSoloistConverter(ConfirmationLetter letter)
        {
            if (letter == null)
                return new ContactConverter((ts_DataPerson)null);

            if (letter.Soloist == null)
                return new EmptyConverter(string.Empty);

            return new ContactConverter(letter.Soloist);
        }

        /// <summary>
        /// Keys are case-insensitive, so "Cast" and "cast" select the same entry. Each factory
        /// reads CurrentItem only when it is invoked, not when the dictionary is built. When
        /// CurrentItem is null, the single-item null overload is used.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
                   {
                       {
                           "activities", () => CurrentItem == null
                                                   ? new ActivityConverter((ts_DataActivity)null)
                                                   : new ActivityConverter(CurrentItem.Activities)
                       },
                       {
                           "cast", () => CurrentItem == null
                                             ? new CastConverter((ts_DataCast)null)
                                             : new CastConverter(CurrentItem.Cast)
                       },
                       {
                           "mailinglistentries", () => CurrentItem == null
                                                           ? new ContactConverter((ts_DataPerson)null)
                                                           : new ContactConverter(CurrentItem.MailingList)
                       }
                   };
        }

        public override string FieldNamePrefix => "letter.";

        /// <summary>
        /// Returns the shared static table, so every instance sees the same field set.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => fields;

        // Subconverter (overriden)
        public override Dictionary<string, Func<ConfirmationLetter, IConverter>> SubConverter => subconverter;
    }
}
