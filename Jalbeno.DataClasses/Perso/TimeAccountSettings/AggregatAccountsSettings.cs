using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The settings of an aggregate account (formula Aggregat): the accounts it sums.</summary>
    [Serializable]
    public class AggregatAccountsSettings
    {
        public List<AggregatAccount> AggregatAccount { get; set; } = new List<AggregatAccount>();

        /// <summary>
        /// What a member's value counts in the aggregate (hours): times its factor; a day account's days are turned into
        /// hours by the contract's working minutes of a day.
        /// </summary>
        public static double GetValue(AggregatAccount item, double workingMinutesPerDay, double value)
        {
            var account = item.Account;
            if (account != null && account.Unit == ts_DataTimeAccount.zkEinheit.Tag)
            {
                value = value * workingMinutesPerDay / 60.0;
            }

            return value * item.Factor;
        }
    }
}
