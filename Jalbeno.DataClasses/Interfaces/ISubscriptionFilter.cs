using System.Collections.Generic;

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>Filter settings by subscriptions (their names) and free sale.</summary>
    public interface ISubscriptionFilter
    {
        List<string> Subscriptions { get; set; }
        bool WithFreeSale { get; set; }
    }
}
