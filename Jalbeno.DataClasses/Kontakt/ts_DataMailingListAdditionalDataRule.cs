using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Kontakt
{
    /// <summary>A rule of a mailing list (table MailingListAdditionalDataRules): persons with a supplementary datum of
    /// the type receive the mails as To, CC or BCC (EntryType).</summary>
    [ts_Table("MailingListAdditionalDataRuleId", "MailingListAdditionalDataRules", "MailingListAdditionalDataRule")]
    public class ts_DataMailingListAdditionalDataRule : ts_DataBase
    {
        public int MailingListAdditionalDataRuleId => Get<int>("MailingListAdditionalDataRuleId");
        public int MailingListId { get => Get<int>("MailingListId"); set => Set("MailingListId", value); }
        public int PersonAdditionalDataTypeId { get => Get<int>("PersonAdditionalDataTypeId"); set => Set("PersonAdditionalDataTypeId", value); }
        public MailingListEntryType EntryType { get => Get<MailingListEntryType>("EntryType"); set => Set("EntryType", (short)value); }
        public ts_DataPersonAdditionalDataType PersonAdditionalDataType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPersonAdditionalDataType_C, ts_DataPersonAdditionalDataType>(PersonAdditionalDataTypeId);
    }
}
