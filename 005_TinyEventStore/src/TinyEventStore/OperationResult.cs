/*
 * Pairs a new state, stream and event list with the previous ones, as six get-only properties that
 * each implementing type must supply.
 */
using Microsoft.FSharp.Collections;

namespace TinyEventStore;

public interface OperationResult<id, state, @event, header>
{
    public state NewState
    {
        get;
    }

    public Stream<id, @event, header> NewStream
    {
        get;
    }

    /// <summary>
    /// FSharpList is an immutable F# list of envelopes.
    /// </summary>
    public FSharpList<EventEnvelope<id, @event, header>> NewEvents
    {
        get;
    }

    public state PreviousState
    {
        get;
    }

    public Stream<id, @event, header> PreviousStream
    {
        get;
    }

    public FSharpList<EventEnvelope<id, @event, header>> PreviousEvents
    {
        get;
    }
}
