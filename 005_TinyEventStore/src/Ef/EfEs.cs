using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TinyEventStore.Ef.Storables;

namespace TinyEventStore
{
    /// <summary>The event store over an EF Core context whose model was mapped with <see cref="Ef.DbContext.configureEventStore"/>.</summary>
    public static class EfEs
    {
        /// <summary>A store that replays a stream from <paramref name="zero"/> with <paramref name="evolve"/> and lets <paramref name="decide"/> answer commands.</summary>
        public static EfStore<id, state, command, commandHeader, @event, header, sideEffect, db> efCreate<id, state, @event, header, command, commandHeader, sideEffect, db>(
            state zero, FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>> evolve,
            FSharpFunc<state, FSharpFunc<CommandEnvelope<id, command, commandHeader>, FSharpResult<Tuple<FSharpList<Tuple<@event, header>>, FSharpList<sideEffect>>, string>>> decide)
            where db : DbContext =>
            new(zero, evolve, decide);
    }

    public sealed class EfStore<id, state, command, commandHeader, @event, header, sideEffect, db> where db : DbContext
    {
        public state Zero { get; }
        public FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>> Evolve { get; }
        public FSharpFunc<state, FSharpFunc<CommandEnvelope<id, command, commandHeader>, FSharpResult<Tuple<FSharpList<Tuple<@event, header>>, FSharpList<sideEffect>>, string>>> Decide { get; }

        public EfStore(state zero, FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>> evolve,
            FSharpFunc<state, FSharpFunc<CommandEnvelope<id, command, commandHeader>, FSharpResult<Tuple<FSharpList<Tuple<@event, header>>, FSharpList<sideEffect>>, string>>> decide)
        {
            Zero = zero;
            Evolve = evolve;
            Decide = decide;
        }

        private static async Task<StorableStream<id, @event, header>> FindStream(db ctx, id streamId)
        {
            var stream = await ctx.Set<StorableStream<id, @event, header>>().FindAsync(streamId);
            if (stream != null) await ctx.Entry(stream).Collection(s => s.Children).LoadAsync();
            return stream;
        }

        /// <summary>The stream with its events; a stream never written is empty at version 0.</summary>
        public async Task<Stream<id, @event, header>> LoadStream(db ctx, id streamId)
        {
            var stream = await FindStream(ctx, streamId);
            return stream == null
                ? new Stream<id, @event, header>(streamId, 0u, DateTimeOffset.UtcNow, DateTimeOffset.UtcNow, new System.Collections.Generic.List<EventEnvelope<id, @event, header>>())
                : Storable.toStream(stream);
        }

        /// <summary>The state of the stream replayed from its events.</summary>
        public async Task<state> LoadState(db ctx, id streamId) =>
            ListModule.Fold(Evolve, Zero, ListModule.OfSeq((await LoadStream(ctx, streamId)).Events));

        /// <summary>
        /// Decides the command on the stream's current state and adds the new events (and a new stream) to the context;
        /// the caller saves the context, together with its projections, once.
        /// </summary>
        public async Task<FSharpResult<CommandResult<id, state, @event, header, sideEffect>, string>> HandleCommand(db ctx, CommandEnvelope<id, command, commandHeader> envelope)
        {
            var storable = await FindStream(ctx, envelope.StreamId);
            var load = FuncConvert.FromFunc((id streamId) => Task.FromResult(FSharpResult<Stream<id, @event, header>, string>.NewOk(
                storable == null
                    ? new Stream<id, @event, header>(streamId, 0u, DateTimeOffset.UtcNow, DateTimeOffset.UtcNow, new System.Collections.Generic.List<EventEnvelope<id, @event, header>>())
                    : Storable.toStream(storable))));
            var execute = FuncConvert.FromFunc((state s, command _) => Task.FromResult(Decide.Invoke(s).Invoke(envelope)));
            var result = await Store.makeCommandHandler(Zero, Evolve, execute, load, envelope);
            if (result.IsError) return result;
            var commandResult = result.ResultValue;
            if (commandResult.NewEvents.IsEmpty) return result;
            if (storable == null)
            {
                storable = new StorableStream<id, @event, header> { Id = envelope.StreamId, Created = commandResult.NewStream.Created };
                ctx.Add(storable);
            }
            storable.Version = (int)commandResult.NewStream.Version;
            storable.Modified = DateTimeOffset.UtcNow;
            foreach (var e in commandResult.NewEvents) storable.Children.Add(Storable.fromEvent(e));
            return result;
        }

        /// <summary>All stored events of this stream type, in the order they were written.</summary>
        public async Task<FSharpList<EventEnvelope<id, @event, header>>> GetAllEvents(db ctx) =>
            ListModule.OfSeq((await ctx.Set<StorableEvent<id, @event, header>>().OrderBy(e => e.SequenceId).ToListAsync()).Select(Storable.toEvent));
    }
}
