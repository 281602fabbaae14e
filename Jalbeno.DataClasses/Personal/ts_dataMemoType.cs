namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The medium of a contact note (PersonMemoTypes.CommunicationMedium), numbered as the contact-entry media.</summary>
    public enum ts_dataMemoType : short
    {
        Telefon = 0x00,
        Mobil = 0x0A,
        Fax = 0x14,
        EMail = 0x32,
        Internet = 0x3C,
    }
}
