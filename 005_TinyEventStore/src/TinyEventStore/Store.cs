/*
 * Rebuilds, extends and reports on event-sourced streams by folding envelopes through a
 * caller-supplied evolve function. RehydrateState builds state from a snapshot or from the
 * earliest event. AppendEvents replays every stored event from a zero state and then adds new
 * envelopes numbered after the highest stored version. BuildCommandResult starts from a state and
 * version the caller already holds and does not replay. create closes zero, evolve and load into a
 * pair of handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace TinyEventStore
{
    public static partial class Store
    {
        /// <summary>
        /// Returns the folded state with the last envelope applied. With a snapshot at version 5
        /// and stored versions 1 to 8, envelopes 6, 7 and 8 are folded onto the snapshot state and
        /// envelope 8 is returned.
        /// </summary>
        internal static Tuple<state, EventEnvelope<id, @event, header>> RehydrateState<id, state, @event, header>(FSharpFunc<EventEnvelope<id, @event, header>, state> create, FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>> evolve, FSharpOption<Tuple<state, uint, DateTimeOffset>> snapshot, Stream<id, @event, header> oldStream)
        {
            Tuple<state, IEnumerable<EventEnvelope<id, @event, header>>> result;
            // This stays default on the snapshot path, because there no envelope goes to create.
            EventEnvelope<id, @event, header> lastFolded = default(EventEnvelope<id, @event, header>);
            if (snapshot != null)
            {
                uint snapshotVersion = snapshot.Value.Item2;
                var snapshotState = snapshot.Value.Item1;
                // The strict comparison keeps the event at the snapshot version from being applied
                // twice; the kept events are not re-sorted and are folded in the order the stream
                // yields them.
                var newerEvents = SeqModule.Filter(FuncConvert.FromFunc((EventEnvelope<id, @event, header> envelope) => envelope.Version > snapshotVersion), oldStream.Events);
                result = new Tuple<state, IEnumerable<EventEnvelope<id, @event, header>>>(snapshotState, newerEvents);
            }
            else
            {
                var events = SeqModule.ToList(SeqModule.SortBy(FuncConvert.FromFunc((EventEnvelope<id, @event, header> envelope) => envelope.Version), oldStream.Events));
                // TailOrNull is null only for the empty list, so this branch runs whenever at
                // least one event is stored.
                if (events.TailOrNull != null)
                {
                    var tail = events.TailOrNull;
                    var head = events.HeadOrDefault;
                    lastFolded = head;
                    // The lowest-version event seeds the state through create, and only the
                    // remaining events go to evolve.
                    result = new Tuple<state, IEnumerable<EventEnvelope<id, @event, header>>>(create.Invoke(head), tail);
                }
                else
                {
                    // A stream with neither a snapshot nor any event cannot produce a state.
                    throw new Exception("not events in stream found");
                }
            }
            var initialState = result.Item1;
            var eventsToEvolve = SeqModule.ToList(result.Item2);
            // The sequence to evolve is empty when a snapshot is already at the newest version, or
            // when the stream holds exactly one event. Then the event passed to create is returned,
            // or the default when there is none.
            var lastEvolved = ListModule.TryLast(eventsToEvolve);
            return new Tuple<state, EventEnvelope<id, @event, header>>(ListModule.Fold(evolve, initialState, eventsToEvolve), lastEvolved != null ? lastEvolved.Value : lastFolded);
        }

        /// <summary>
        /// State is rebuilt from zero over the full sorted history on every call, so the cost grows
        /// with stream length.
        /// </summary>
        internal static AppendEventsResult<id, state, @event, header> AppendEvents<id, state, @event, header>(state zero, FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>> evolve, id streamId, FSharpList<Tuple<@event, header>> events, Stream<id, @event, header> oldStream)
        {
            var storedEvents = SeqModule.ToList(SeqModule.SortBy(FuncConvert.FromFunc((EventEnvelope<id, @event, header> envelope) => envelope.Version), oldStream.Events));
            // The fold keeps only the current element's version, so over the sorted list it yields
            // the highest version, or 0 for an empty stream.
            var lastEventNumber = ListModule.Fold(FuncConvert.FromFunc((uint _, EventEnvelope<id, @event, header> envelope) => envelope.Version), 0u, storedEvents);
            var currentState = ListModule.Fold(evolve, zero, storedEvents);
            var envelopes = ListModule.MapIndexed(FuncConvert.FromFunc((int i, Tuple<@event, header> eventAndHeader) =>
            {
                var evt = eventAndHeader.Item1;
                var eventHeader = eventAndHeader.Item2;
                // The index counts from 0, so with stored versions 1 to 3 two new events get
                // versions 4 and 5.
                return EventEnvelope<id, @event, header>.Create(streamId, evt, eventHeader, (uint)i + lastEventNumber + 1u);
            }), events);
            var newState = ListModule.Fold(evolve, currentState, envelopes);
            // Last throws on an empty list, so at least one new event must be passed.
            var lastEvent = ListModule.Last(envelopes);
            // Stored events in version order come first, followed by the new envelopes.
            var newEvents = new List<EventEnvelope<id, @event, header>>(Operators.op_Append(storedEvents, envelopes));
            // The stream version becomes the last new version, while Created and Modified are
            // carried over unchanged.
            var newStream = new Stream<id, @event, header>(oldStream.Id, lastEvent.Version, oldStream.Created, oldStream.Modified, newEvents);
            return new AppendEventsResult<id, state, @event, header>(newState, newStream, envelopes, currentState, oldStream, storedEvents);
        }

        /// <summary>
        /// Unlike AppendEvents, this trusts the caller's oldState, oldEvents and lastEventNumber to
        /// agree with each other; nothing is replayed or sorted here.
        /// </summary>
        internal static CommandResult<id, state, @event, header, sideEffect> BuildCommandResult<id, state, @event, header, command, commandHeader, sideEffect>(FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>> evolve, CommandEnvelope<id, command, commandHeader> commandEnvelope, Stream<id, @event, header> oldStream, FSharpList<EventEnvelope<id, @event, header>> oldEvents, uint lastEventNumber, state oldState, bool isNew, FSharpList<Tuple<@event, header>> newEvents, FSharpList<sideEffect> sideEffects)
        {
            FSharpFunc<int, FSharpFunc<Tuple<@event, header>, EventEnvelope<id, @event, header>>> createEventEnvelope = FuncConvert.FromFunc((int i, Tuple<@event, header> eventAndHeader) =>
            {
                var evt = eventAndHeader.Item1;
                var eventHeader = eventAndHeader.Item2;
                // Each envelope takes its metadata and correlation id from the command envelope,
                // and is numbered by adding its index to lastEventNumber plus 1 and casting the
                // sum to uint.
                return EventEnvelope<id, @event, header>.createEventMetadata<command, commandHeader>(evt, eventHeader, commandEnvelope, (uint)(i + lastEventNumber + 1), commandEnvelope.CorrelationId);
            });

            var newEnvelopes = ListModule.MapIndexed(createEventEnvelope, newEvents);
            var newState = ListModule.Fold(evolve, oldState, newEnvelopes);
            var maybeLastNewEvent = ListModule.TryLast(newEnvelopes);
            var allEnvelopes = new List<EventEnvelope<id, @event, header>>(
                Operators.op_Append(oldEvents, newEnvelopes));
            // A stream flagged as new gets the current UTC time as its creation time; otherwise
            // the stored creation time is kept.
            var createdAt = isNew ? DateTimeOffset.UtcNow : oldStream.Created;
            var maybeLastNewVersion = OptionModule.Map(FuncConvert.FromFunc((EventEnvelope<id, @event, header> envelope) => envelope.Version), maybeLastNewEvent);
            // With lastEventNumber 7, two new events get versions 8 and 9 and the stream version
            // is 9; if the command produced no events it stays 7.
            uint streamVersion;
            if (maybeLastNewVersion != null)
            {
                streamVersion = maybeLastNewVersion.Value;
            }
            else
            {
                streamVersion = lastEventNumber;
            }

            var stream = new Stream<id, @event, header>(
                oldStream.Id,
                streamVersion,
                createdAt,
                oldStream.Modified,
                allEnvelopes
            );
            // Both the new and the prior state, stream and events are returned, so a caller can
            // compare or persist either.
            return new CommandResult<id, state, @event, header, sideEffect>(newState, stream, newEnvelopes, sideEffects, oldState, oldStream, oldEvents);
        }

        /// <summary>
        /// The append handler takes a tupled stream id and event list, and the command handler
        /// takes a command envelope. Both close over the same zero, evolve and load, and nothing
        /// runs until one of them is invoked.
        /// </summary>
        public static Tuple<FSharpFunc<CommandEnvelope<id, command, commandHeader>, Task<FSharpResult<CommandResult<id, state, @event, header, sideEffect>, string>>>, FSharpFunc<Tuple<id, FSharpList<Tuple<@event, header>>>, Task<FSharpResult<AppendEventsResult<id, state, @event, header>, string>>>> create<id, state, @event, header, command, commandHeader, sideEffect>(state zero, FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>> evolve, FSharpFunc<id, Task<FSharpResult<Stream<id, @event, header>, string>>> load, FSharpFunc<state, FSharpFunc<command, Task<FSharpResult<Tuple<FSharpList<Tuple<@event, header>>, FSharpList<sideEffect>>, string>>>> executeCommand)
        {
            FSharpFunc<Tuple<id, FSharpList<Tuple<@event, header>>>, Task<FSharpResult<AppendEventsResult<id, state, @event, header>, string>>> appendHandler = FuncConvert.FromFunc((Tuple<id, FSharpList<Tuple<@event, header>>> tupledArg) => appendEvents<id, state, @event, header, sideEffect>(zero, evolve, load, tupledArg.Item1, tupledArg.Item2));
            return new Tuple<FSharpFunc<CommandEnvelope<id, command, commandHeader>, Task<FSharpResult<CommandResult<id, state, @event, header, sideEffect>, string>>>, FSharpFunc<Tuple<id, FSharpList<Tuple<@event, header>>>, Task<FSharpResult<AppendEventsResult<id, state, @event, header>, string>>>>(FuncConvert.FromFunc((CommandEnvelope<id, command, commandHeader> e) => makeCommandHandler<id, state, @event, header, command, commandHeader, sideEffect>(zero, evolve, executeCommand, load, e)), appendHandler);
        }
    }
}
