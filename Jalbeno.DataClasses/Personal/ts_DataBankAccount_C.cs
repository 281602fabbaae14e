using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataBankAccount_C : ts_DataBase_C<ts_DataBankAccount>
    {
        public ts_DataBankAccount_C(TsDBA connection, int bankAccountId) : base(connection, bankAccountId) { }
    }
}
