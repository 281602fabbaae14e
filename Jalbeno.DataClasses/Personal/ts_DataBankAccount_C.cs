/*
 * Loads bank accounts either by key or as all rows whose PersonId is that of the given person.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataBankAccount_C : ts_DataBase_C<ts_DataBankAccount>
    {
        public ts_DataBankAccount_C(TsDBA connection, int bankAccountId) : base(connection, bankAccountId) { }

        public ts_DataBankAccount_C(TsDBA connection, ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }
    }
}
