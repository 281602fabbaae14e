/*
 * Exposes a bank account's properties as named, prefixed text fields, so that templates can ask
 * for values such as "bankaccount.iban". A static constructor builds one shared, case-insensitive
 * table that maps each field name to a getter on ts_DataBankAccount. The instance constructors
 * only hand the single record, list or array to ConverterBase, and Fields returns that same shared
 * table for every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Aspose;

namespace Jalbeno.Core.FieldConverter
{
    public class BankAccountConverter : ConverterBase<ts_DataBankAccount>
    {
        /// <summary>
        /// Built once in the static constructor and never changed after that, so every instance
        /// reads the same lookup.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fieldsLookup;


        /// <summary>
        /// Field names are looked up after this prefix, so "bankaccount.city" resolves to the
        /// "city" entry.
        /// </summary>
        public override string FieldNamePrefix => "bankaccount.";

        public BankAccountConverter([CanBeNull] ts_DataBankAccount data) : base(data)
        {
        }

        public BankAccountConverter(IList<ts_DataBankAccount> data) : base(data)
        {
        }

        public BankAccountConverter(ts_DataBankAccount[] data) : base(data)
        {
        }

        static BankAccountConverter()
        {
            // ToDictionary uses OrdinalIgnoreCase, so "IBAN" and "iban" hit the same field. Two
            // names that differ only by case would make it throw while the type initializes. The
            // names "postalCode" and "zipCode" are kept as obsolete aliases that read PostCode.
            // The name "bic" reads the same SWIFTNumber as "swiftNumber". The "address" field
            // passes its parameter string to AddressConverter.ReplaceDelimiter. The "sort" field
            // prints Sort plus one, so a stored 0 comes out as "1".
            m_fieldsLookup = new List<IConverterField>
                {
                    new DynamicStringConverterField<ts_DataBankAccount>("name", Resources.BankAccountConverter_BankAccountConverter_name_Description, ba => ba.BankName),
                    new DynamicStringConverterField<ts_DataBankAccount>("city", Resources.BankAccountConverter_BankAccountConverter_city_Description, ba => ba.City),
                    new DynamicStringConverterField<ts_DataBankAccount>("postCode", Resources.BankAccountConverter_BankAccountConverter_zip_Description, ba => ba.PostCode),
                    new DynamicStringConverterField<ts_DataBankAccount>("postalCode", Resources.BankAccountConverter_BankAccountConverter_zip_Description, ba => ba.PostCode) { Obsolete = new ObsoleteAttribute("postcode") },
                    new DynamicStringConverterField<ts_DataBankAccount>("zipCode", Resources.BankAccountConverter_BankAccountConverter_zip_Description, ba => ba.PostCode) { Obsolete = new ObsoleteAttribute("postcode") },
                    new DynamicStringConverterField<ts_DataBankAccount>("countryCode", Resources.BankAccountConverter_BankAccountConverter_Countrycode_Description, ba => ba.CountryCode),
                    new DynamicStringConverterField<ts_DataBankAccount>("street", string.Empty, ba => ba.Street),
                    new DynamicConverterField<ts_DataBankAccount>("address", Resources.ContactConverter_AddressDescription, (ba,s) =>AddressConverter.ReplaceDelimiter(ba.GetAddressString(false),s), typeof (FieldConverterParameters)),
                    new DynamicStringConverterField<ts_DataBankAccount>("swiftNumber", string.Empty, ba => ba.SWIFTNumber),
                    new DynamicStringConverterField<ts_DataBankAccount>("bic", string.Empty, ba => ba.SWIFTNumber),
                    new DynamicStringConverterField<ts_DataBankAccount>("iban", string.Empty, ba => ba.Iban),
                    new DynamicStringConverterField<ts_DataBankAccount>("bankCode", Resources.BankAccountConverter_BankAccountConverter_BankCode_Description, ba => ba.BankCode),
                    new DynamicStringConverterField<ts_DataBankAccount>("accountNumber", Resources.BankAccountConverter_BankAccountConverter_AccountNumber_Description, ba => ba.AccountNumber),
                    new DynamicStringConverterField<ts_DataBankAccount>("accountHolder", Resources.BankAccountConverter_BankAccountConverter_Accountholder_Description, ba => ba.EffectiveAccountHolder),
                    new DynamicStringConverterField<ts_DataBankAccount>("note", Resources.BankAccountConverter_BankAccountConverter_Note_Description, ba => ba.Note),
                    new DynamicConverterField<ts_DataBankAccount>("sort", (ba,s) => (ba.Sort + 1).ToString()) ,
                    new DynamicConverterField<ts_DataBankAccount>("internalBankAccountid", (ba,s) => ba.BankAccountID.ToString()) ,
                }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Returns the shared static dictionary, not a copy, so any change made through it affects
        /// every converter.
        /// </summary>
        [CanBeNull]
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;
    }
}
