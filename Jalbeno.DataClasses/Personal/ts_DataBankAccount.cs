/*
 * Maps one row of BankAccounts onto properties that read and write the named columns through
 * Get/Set. Two values are derived: the holder falls back to the owning person's full name from the
 * data cache, and the address is assembled from its non-empty parts.
 */
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A bank account of a person (table BankAccounts).</summary>
    [ts_Table("BankAccountId", "BankAccounts", "BankAccount")]
    public class ts_DataBankAccount : ts_DataBase
    {
        /// <summary>
        /// Read-only here: the key comes from the row and has no setter.
        /// </summary>
        public int BankAccountID => Get<int>("BankAccountId");
        /// <summary>
        /// EffectiveAccountHolder looks this person up in the data cache when AccountHolder is
        /// empty, and yields null if no person has this key.
        /// </summary>
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public string BankName { get => Get<string>("BankName"); set => Set("BankName", value); }
        /// <summary>
        /// Street, PostCode and City feed GetAddressString. Empty parts are dropped and post code
        /// and city share one line, so a street and a post code with no city and no bank name give
        /// just two lines.
        /// </summary>
        public string Street { get => Get<string>("Street"); set => Set("Street", value); }
        public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
        public string City { get => Get<string>("City"); set => Set("City", value); }
        public string CountryCode { get => Get<string>("CountryCode"); set => Set("CountryCode", value); }
        public string SWIFTNumber { get => Get<string>("SWIFTNumber"); set => Set("SWIFTNumber", value); }
        public string Iban { get => Get<string>("Iban"); set => Set("Iban", value); }
        public string BankCode { get => Get<string>("BankCode"); set => Set("BankCode", value); }
        public string AccountNumber { get => Get<string>("AccountNumber"); set => Set("AccountNumber", value); }
        public string AccountHolder { get => Get<string>("AccountHolder"); set => Set("AccountHolder", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        /// <summary>The account holder; the person owning the account when none is entered.</summary>
        public string EffectiveAccountHolder => string.IsNullOrEmpty(AccountHolder)
            ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId)?.FullName
            : AccountHolder;

        /// <summary>The bank's address in lines (CRLF): optionally the bank's name, the street, post code and city.</summary>
        public string GetAddressString(bool withBankName)
            => string.Join("\r\n", new[] { withBankName ? BankName : null, Street, string.Join(" ", new[] { PostCode, City }.Where(n => !string.IsNullOrEmpty(n))) }
                .Where(n => !string.IsNullOrEmpty(n)));

        /// <summary>
        /// Read and written like the other columns; nothing in this class filters on it.
        /// </summary>
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }
    }
}
