namespace Jalbeno.Framework.Composite.Events
{
    /// <summary>On which thread a subscriber is called when its event is published.</summary>
    public enum ThreadOption
    {
        PublisherThread,
        BackgroundThread
    }
}
