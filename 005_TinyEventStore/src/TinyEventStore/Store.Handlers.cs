/*
 * Holds the two async handlers of the store. Both first load the stream through the given load
 * function and return a load error unchanged. appendEvents hands the loaded stream and the new
 * events to AppendEvents. makeCommandHandler sorts the stored events, checks the expected version
 * and folds the events into the current state. It then asks executeCommand for a decision and
 * builds the result with BuildCommandResult, passing decision errors through.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace TinyEventStore
{
    /// <summary>The two handlers that <see cref="create"/> hands out, written as plain async code.</summary>
    public static partial class Store
    {
        internal static async Task<FSharpResult<AppendEventsResult<id, state, @event, header>, string>> appendEvents<id, state, @event, header, sideEffect>(
            state zero, FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>> evolve,
            FSharpFunc<id, Task<FSharpResult<Stream<id, @event, header>, string>>> load, id streamId, FSharpList<Tuple<@event, header>> events)
        {
            var loaded = await load.Invoke(streamId);
            return loaded.IsOk
                ? FSharpResult<AppendEventsResult<id, state, @event, header>, string>.NewOk(AppendEvents(zero, evolve, streamId, events, loaded.ResultValue))
                : FSharpResult<AppendEventsResult<id, state, @event, header>, string>.NewError(loaded.ErrorValue);
        }

        /// <summary>
        /// Loads the command's stream, replays it from zero, refuses the command when it expects another version, and
        /// otherwise lets executeCommand decide; the decided events are numbered after the last stored one.
        /// </summary>
        internal static async Task<FSharpResult<CommandResult<id, state, @event, header, sideEffect>, string>> makeCommandHandler<id, state, @event, header, command, commandHeader, sideEffect>(
            state zero, FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>> evolve,
            FSharpFunc<state, FSharpFunc<command, Task<FSharpResult<Tuple<FSharpList<Tuple<@event, header>>, FSharpList<sideEffect>>, string>>>> executeCommand,
            FSharpFunc<id, Task<FSharpResult<Stream<id, @event, header>, string>>> load, CommandEnvelope<id, command, commandHeader> e)
        {
            var loaded = await load.Invoke(e.StreamId);
            if (loaded.IsError) return FSharpResult<CommandResult<id, state, @event, header, sideEffect>, string>.NewError(loaded.ErrorValue);
            var stream = loaded.ResultValue;
            // A null event list counts as empty, and sorting by Version keeps the fold and the
            // last version right whatever order load returned.
            var oldEvents = ListModule.OfSeq((stream.Events ?? Array.Empty<EventEnvelope<id, @event, header>>()).OrderBy(x => x.Version));
            // Versions 1, 2, 3 give 3; an empty stream gives 0.
            var lastEventNumber = oldEvents.IsEmpty ? 0u : oldEvents.Last().Version;
            // Checked before any state is built, so a stale command costs no replay.
            if (e.ExpectedVersion != null && e.ExpectedVersion.Value != lastEventNumber)
                return FSharpResult<CommandResult<id, state, @event, header, sideEffect>, string>.NewError(
                    $"Expected version {e.ExpectedVersion.Value} of stream {e.StreamId}, but it is at version {lastEventNumber}");
            // Fold applies evolve left to right from zero, oldest event first.
            var oldState = ListModule.Fold(evolve, zero, oldEvents);
            // Only the bare command reaches executeCommand; the envelope's header and ids don't.
            var decided = await executeCommand.Invoke(oldState).Invoke(e.Command);
            if (decided.IsError) return FSharpResult<CommandResult<id, state, @event, header, sideEffect>, string>.NewError(decided.ErrorValue);
            // oldEvents.IsEmpty tells BuildCommandResult whether the stream had no events before
            // this command.
            return FSharpResult<CommandResult<id, state, @event, header, sideEffect>, string>.NewOk(BuildCommandResult(
                evolve, e, stream, oldEvents, lastEventNumber, oldState, oldEvents.IsEmpty, decided.ResultValue.Item1, decided.ResultValue.Item2));
        }
    }
}
