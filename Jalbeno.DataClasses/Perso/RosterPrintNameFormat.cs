namespace Jalbeno.DataClasses.Perso
{
    /// <summary>How a printed roster names a person (the formats of ts_DataPerson.ToString(string)): the full name, or "last name, first name".</summary>
    public enum RosterPrintNameFormat
    {
        N = 0,
        L = 1,
    }
}
