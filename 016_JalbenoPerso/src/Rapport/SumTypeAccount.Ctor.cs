using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.Rapport
{
    public partial class SumTypeAccount
    {
        /// <summary>The sum row of a time account.</summary>
        public SumTypeAccount(ts_DataTimeAccount timeAccount)
        {
            TimeAccount = timeAccount;
            Name = timeAccount.Name;
        }
    }
}
