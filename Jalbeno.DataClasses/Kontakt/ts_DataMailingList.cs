namespace Jalbeno.DataClasses.Kontakt
{
    /// <summary>A mailing list (table MailingLists): a named selection of persons.</summary>
    [ts_Table("MailingListId", "MailingLists", "MailingList")]
    public class ts_DataMailingList : ts_DataBase
    {
        public int MailingListId => Get<int>("MailingListId");
        public string Verteilername { get => Get<string>("Name"); set => Set("Name", value); }

        public override string ToString() => Verteilername;
    }
}
