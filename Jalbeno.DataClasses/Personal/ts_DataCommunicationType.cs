namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A kind of contact entry, e.g. "Telefon privat" (table CommunicationTypes).</summary>
    [ts_Table("CommunicationTypeId", "CommunicationTypes", "CommunicationType")]
    public class ts_DataCommunicationType : ts_DataBase
    {
        /// <summary>The medium of a contact entry (CommunicationTypes.Medium; the numbers of Jalbeno.DataTypes.Enums.KomTyp).</summary>
        public enum KomTyp
        {
            Phone = 0x00,
            Telefon = Phone,
            Mobil = 0x0A,
            Fax = 0x14,
            Email = 0x32,
            EMail = Email,
            eMail = Email,
            Internet = 0x3C,
            Homepage = Internet,
            WebSite = Internet,
            // Names of the older export versions.
            Telephone = Phone, TELEFON = Phone, Telefon1 = Phone, Fon = Phone, PhoneHome = Phone, PhoneGeschaeftlich = Phone, BUSINESS = Phone,
            INTERNET = Internet, HomePage = Internet, HOMEPAGE = Internet, Website = Internet, WWW = Internet, Web = Internet, WebAdresse = Internet, GV_WebSite = Internet, EmailInternet = Internet,
        }

        public int CommunicationTypeId => Get<int>("CommunicationTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public KomTyp Medium { get => Get<KomTyp>("Medium"); set => Set("Medium", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        /// <summary>A business entry (CommunicationTypes.IsCommercial), otherwise a private one.</summary>
        public bool IsCommercial { get => Get<bool>("IsCommercial"); set => Set("IsCommercial", value); }

        public override string ToString() => Name;
    }
}
