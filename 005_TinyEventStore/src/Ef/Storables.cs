using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace TinyEventStore.Ef.Storables
{
    /// <summary>Row of the events table; the concrete event type is told apart by the discriminator column "Type".</summary>
    public abstract class AbstractStorableEvent<TId>
    {
        public long SequenceId { get; set; }
        public Guid EventId { get; set; }
        public DateTimeOffset Timestamp { get; set; }
        public int Version { get; set; }
    }

    public class StorableEvent<TId, TEvent, THeader> : AbstractStorableEvent<TId>
    {
        public TId StreamId { get; set; }
        public StorableStream<TId, TEvent, THeader> Stream { get; set; }
        /// <summary>The event as JSON.</summary>
        public string Data { get; set; }
        /// <summary>The event's header as JSON.</summary>
        public string Header { get; set; }
    }

    /// <summary>Row of the streams table; the concrete stream type is told apart by the discriminator column "Type".</summary>
    public abstract class AbstractStorableStream<TId>
    {
        public TId Id { get; set; }
        public int Version { get; set; }
        public DateTimeOffset Created { get; set; }
        public DateTimeOffset Modified { get; set; }
    }

    public class StorableStream<TId, TEvent, THeader> : AbstractStorableStream<TId>
    {
        public ICollection<StorableEvent<TId, TEvent, THeader>> Children { get; set; } = new List<StorableEvent<TId, TEvent, THeader>>();
    }

    /// <summary>Conversions between the rows and the store's envelopes and streams.</summary>
    public static class Storable
    {
        public static EventEnvelope<TId, TEvent, THeader> toEvent<TId, TEvent, THeader>(StorableEvent<TId, TEvent, THeader> e) =>
            new(1u, e.StreamId, Json.deserialize<TEvent>(e.Data), EventId.FromRawValue(e.EventId), null, null, (uint)e.Version, e.Timestamp,
                e.Header == null ? default : Json.deserialize<THeader>(e.Header));

        public static StorableEvent<TId, TEvent, THeader> fromEvent<TId, TEvent, THeader>(EventEnvelope<TId, TEvent, THeader> e) =>
            new()
            {
                StreamId = e.StreamId,
                EventId = EventId.ToRawValue(e.EventId),
                Timestamp = e.Timestamp,
                Version = (int)e.Version,
                Data = Json.serialize(e.Payload),
                Header = Json.serialize(e.Header),
            };

        public static Stream<TId, TEvent, THeader> toStream<TId, TEvent, THeader>(StorableStream<TId, TEvent, THeader> s) =>
            new(s.Id, (uint)s.Version, s.Created, s.Modified, s.Children.OrderBy(c => c.Version).Select(toEvent).ToList());
    }
}
