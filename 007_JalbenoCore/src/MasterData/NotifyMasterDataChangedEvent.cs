using System;
using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.MasterData
{
    /// <summary>
    /// An event to notify the application that a master data cache list was changed
    /// </summary>
    public class NotifyMasterDataChangedEvent : CompositeEvent<Type>
    {
    }
}
