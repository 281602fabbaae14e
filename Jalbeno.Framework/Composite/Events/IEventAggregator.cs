namespace Jalbeno.Framework.Composite.Events
{
    /// <summary>Hands out one instance per event type, so publishers and subscribers meet.</summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
