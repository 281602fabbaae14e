namespace Jalbeno.DataClasses.Kontakt
{
    /// <summary>A mailing list (table MailingLists): a named selection of persons.</summary>
    [ts_Table("MailingListId", "MailingLists", "MailingList")]
    public class ts_DataMailingList : ts_DataBase
    {
        public int MailingListId => Get<int>("MailingListId");
        public string Verteilername { get => Get<string>("Name"); set => Set("Name", value); }

        /// <summary>The list's entries, read on each use.</summary>
        public System.Collections.Generic.IList<ts_DataMailingListEntry> Entries => IsNew ? new System.Collections.Generic.List<ts_DataMailingListEntry>()
            : new ts_DataMailingListEntry_C(Connection ?? Global.ts_evt.aktConnection, this);
        /// <summary>The list's rules by supplementary person data, read on each use.</summary>
        public System.Collections.Generic.IList<ts_DataMailingListAdditionalDataRule> Traits => IsNew ? new System.Collections.Generic.List<ts_DataMailingListAdditionalDataRule>()
            : new ts_DataMailingListAdditionalDataRule_C(Connection ?? Global.ts_evt.aktConnection, this);

        public override string ToString() => Verteilername;
    }
}
