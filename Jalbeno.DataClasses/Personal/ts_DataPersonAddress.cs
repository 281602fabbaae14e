using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A postal address of a person (table PersonAddresses).</summary>
    [ts_Table("AddressId", "PersonAddresses", "PersonAddress")]
    public class ts_DataPersonAddress : ts_DataBase
    {
        private ts_DataPerson m_parent;

        public int AddressId => Get<int>("AddressId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        /// <summary>The name the address is for; empty for the person's own.</summary>
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Co { get => Get<string>("Co"); set => Set("Co", value); }
        public string Street { get => Get<string>("Street"); set => Set("Street", value); }
        public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
        public string City { get => Get<string>("City"); set => Set("City", value); }
        public int? CountryId { get => Get<int?>("CountryId"); set => Set("CountryId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public bool IsSecret { get => Get<bool>("IsSecret"); set => Set("IsSecret", value); }
        public bool IsHomeAddress { get => Get<bool>("IsHomeAddress"); set => Set("IsHomeAddress", value); }
        public bool IsTaxDomicile { get => Get<bool>("IsTaxDomicile"); set => Set("IsTaxDomicile", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }

        public ts_DataCountry Country => CountryId is int id ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCountry_C, ts_DataCountry>(id) : null;
        public string CountryName => Country?.Name ?? string.Empty;

        /// <summary>The person the address belongs to.</summary>
        public ts_DataPerson Parent
        {
            get => m_parent ??= new ts_DataPerson_C(Connection ?? ts_evt.aktConnection, PersonId).FirstOrDefault();
            internal set => m_parent = value;
        }

        /// <summary>The postal lines: c/o, street, post code and city, country; one per line (CRLF), empty ones left out.</summary>
        public string Anschrift => JoinLines(string.IsNullOrEmpty(Co) ? null : "c/o " + Co, Street,
            string.Join(" ", new[] { PostCode, City }.Where(n => !string.IsNullOrEmpty(n))), CountryName);

        /// <summary>The full address for a letter: the addressee (the address's name, else the person's) above the postal lines.</summary>
        public string Adresse() => JoinLines(string.IsNullOrEmpty(Name) ? Parent?.FullName : Name, Anschrift);

        private static string JoinLines(params string[] lines) => string.Join("\r\n", lines.Where(n => !string.IsNullOrWhiteSpace(n)));

        public override string ToString() => Anschrift;
    }
}
