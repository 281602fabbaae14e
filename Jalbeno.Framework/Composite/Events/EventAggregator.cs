using System;
using System.Collections.Concurrent;

namespace Jalbeno.Framework.Composite.Events
{
    public class EventAggregator : IEventAggregator
    {
        private readonly ConcurrentDictionary<Type, EventBase> m_events = new ConcurrentDictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            // One instance per event type for the aggregator's lifetime; concurrent first calls
            // still get the same instance.
            return (TEventType)m_events.GetOrAdd(typeof(TEventType), _ => new TEventType());
        }
    }
}
