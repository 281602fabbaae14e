namespace Jalbeno.DataClasses.Kontakt
{
    /// <summary>How a mailing list entry receives a mail; an entry given as a plain e-mail address receives it as To.</summary>
    public enum MailingListEntryType
    {
        To = 0,
        CC = 1,
        BCC = 2,
        Email = To,
    }
}
