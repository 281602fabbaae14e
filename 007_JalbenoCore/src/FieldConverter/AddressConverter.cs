/*
 * Supplies the placeholder fields that a person's address can fill in a document, by handing the
 * generic converter base a fixed set of named value readers and one factory for sub-converters.
 * All instances share the same static tables, so any change to them affects every address
 * converter. Field names are matched without regard to case, the "country." prefix is routed to a
 * country converter, and multi-line address text can have its line breaks swapped for a delimiter
 * taken from the field setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Wandelt Personenadressen in eine IConverter-Struktur, mit denen im Dokument eingeschobene 
    /// Platzhalter ausgefüllt werden.
    /// </summary>
    public class AddressConverter : ConverterBase<ts_DataPersonAddress>
    {
        #region Fields

        /// <summary>
        /// ToDictionary throws if two names collide ignoring case, so every field name must stay
        /// unique; postCode, postalCode and zipCode all read the same PostCode value, with the last
        /// two marked obsolete in favour of postCode.
        /// </summary>
        static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>
        {
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("countryCode", (add, s) => add.Country == null ? string.Empty : add.Country.Code ) { Obsolete = new ObsoleteAttribute("Use country converter") },
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("country", (add, s) => add.CountryName ) { Obsolete = new ObsoleteAttribute("Use country converter") },
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("city", (add, s) => add.City ),
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("street", (add, s) => add.Street ),
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("postCode", (add, s) => add.PostCode ),
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("postalCode", (add, s) => add.PostCode ) { Obsolete = new ObsoleteAttribute("Use postCode") },
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("zipCode", (add, s) => add.PostCode ) { Obsolete = new ObsoleteAttribute("Use postCode") },
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("address", GetFullAddress ),
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("co", (add, s) => add.Co ),
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("c/o", (add, s) => add.Co ) { Obsolete = new ObsoleteAttribute("Use co") },
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("addressee", (add, s) => add.Adresse() ),
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("addressName", (add, s) => add.Name ),
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("name", (add, s) => add.Parent.Fullname ),
            new ConverterFields.DynamicBoolConverterField<ts_DataPersonAddress>("isSecret", add => add.IsSecret ),
            new ConverterFields.DynamicBoolConverterField<ts_DataPersonAddress>("isTaxDomicile", add => add.IsTaxDomicile ),
            new ConverterFields.DynamicBoolConverterField<ts_DataPersonAddress>("isHomeAddress", add => add.IsHomeAddress ),
            new ConverterFields.DynamicConverterField<ts_DataPersonAddress>("note", (add, s) => add.Note )
        }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Maps the "country." prefix to a factory that builds a country converter from the current
        /// address.
        /// </summary>
        static readonly Dictionary<string, Func<ts_DataPersonAddress, IConverter>> SubConverterLookup 
            = new Dictionary<string, Func<ts_DataPersonAddress, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                { "country.", GetContryConverter }
            };



        /// <summary>
        /// Erzeugt den <see cref="ConvertInfo.Converter"/> für Länder-Bestandteile
        /// </summary>
        private static IConverter GetContryConverter(ts_DataPersonAddress address)
        {
            // A null address still yields a CountryConverter (over a null country), while an
            // address without a country yields an EmptyConverter instead.
            if (address == null)
                return new CountryConverter((ts_DataCountry)null);

            if (address.Country == null)
                return new EmptyConverter();

            return new CountryConverter(address.Country);
        }



        #endregion



        #region Methods

        /// <summary>
        /// Trims the whole address text first, so leading or trailing blank lines never reach the
        /// delimiter replacement.
        /// </summary>
        public static string GetFullAddress(ts_DataPersonAddress address, IConverterFieldSetting setting)
        {
            return ReplaceDelimiter(address.Anschrift.Trim(), setting);
        }



        public static string ReplaceDelimiter(string address, IConverterFieldSetting setting)
        {
            // CRLF is the default line break; the address stays unchanged unless the setting gives
            // a non-empty pattern that decodes to something else.
            string delimiter = "\r\n";
            if (!(setting is null) && !string.IsNullOrEmpty(setting.Pattern))
            {
                delimiter = ConverterTools.DecodeWhitespaceCodes(setting.Pattern);
            }

            // Only CRLF pairs are replaced, so a lone "\n" stays as it is; if the decoded pattern
            // were ", ", then "Street 1\r\nTown" would become "Street 1, Town".
            if (delimiter != "\r\n")
            {
                address = address.Replace("\r\n", delimiter);
            }
            return address;
        }
        #endregion



        #region Constructors

        /// <summary>
        /// The address may be null; the base class receives it as it is.
        /// </summary>
        public AddressConverter(
            [CanBeNull] ts_DataPersonAddress address)
            : base(address)
        {
        }


        /// <summary>
        /// Passes the whole list of addresses to the base class.
        /// </summary>
        public AddressConverter(
            IList<ts_DataPersonAddress> addressList)
            : base(addressList)
        {
        }
        #endregion


        #region Properties
        /// <summary>
        /// Standard-Präfix für Felder. Alle "spezifischen" Felder müssen mit diesem Prefix beginnen, 
        /// zB "address.street"
        /// </summary>
        public override string FieldNamePrefix => "address.";


        /// <summary>
        /// Felder, die vom SubConverter zusätzlich gefüllt werden können
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

        /// <summary>
        /// Returns the shared static lookup, so every instance sees the same sub-converter
        /// factories.
        /// </summary>
        public override Dictionary<string, Func<ts_DataPersonAddress, IConverter>> SubConverter => SubConverterLookup;


        #endregion
    }
}
