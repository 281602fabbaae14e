/*
 * Loads the rules of mailing lists as a collection over ts_DataBase_C; the list constructor
 * narrows the rows by the MailingListId column to one list, which is how ts_DataMailingList.Traits
 * reads them.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Kontakt
{
    public class ts_DataMailingListAdditionalDataRule_C : ts_DataBase_C<ts_DataMailingListAdditionalDataRule>
    {
        public ts_DataMailingListAdditionalDataRule_C(TsDBA connection) : base(connection) { }
        public ts_DataMailingListAdditionalDataRule_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The rules of the mailing list.</summary>
        public ts_DataMailingListAdditionalDataRule_C(TsDBA connection, ts_DataMailingList list) : base(connection, new ByColumn("MailingListId", list.MailingListId), null) { }
    }
}
