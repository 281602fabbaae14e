using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Kontakt
{
    /// <summary>An entry of a mailing list (table MailingListEntries): a person, or an address of its own (EntryValue).</summary>
    [ts_Table("MailingListEntryId", "MailingListEntries", "MailingListEntry")]
    public class ts_DataMailingListEntry : ts_DataBase
    {
        public int MailingListEntryId => Get<int>("MailingListEntryId");
        public int MailingListId { get => Get<int>("MailingListId"); set => Set("MailingListId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        /// <summary>A mail address given in the entry itself (empty when the person's address is meant).</summary>
        public string EntryValue { get => Get<string>("EntryValue"); set => Set("EntryValue", value); }
        public ts_DataPerson Person => PersonId == 0 ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
    }
}
