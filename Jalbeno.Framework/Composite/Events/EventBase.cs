namespace Jalbeno.Framework.Composite.Events
{
    /// <summary>Base of the events an <see cref="IEventAggregator"/> hands out.</summary>
    public abstract class EventBase
    {
    }
}
