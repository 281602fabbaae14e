/*
 * An immutable record of three async store functions. decide turns a state and a command into
 * events with headers and side effects, or into an error message. append writes one event envelope
 * and reports success or an error. rehydrate takes a starting state and an evolve function and
 * rebuilds a state from a stream. The constructor only stores the three; each is read back through
 * a property over its internal field.
 */
namespace TinyEventStore
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using System.Diagnostics.CodeAnalysis;

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ImpureStore<id, state, command, @event, header, sideEffect>
    {
        /// <summary>
        /// Hidden from the debugger, so debugger views show only the matching property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<state, FSharpFunc<command, Task<FSharpResult<Tuple<FSharpList<Tuple<@event, header>>, FSharpList<sideEffect>>, string>>>> decideFn;

        /// <summary>
        /// Returns Unit on success; a failure comes back as an error string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<EventEnvelope<id, @event, header>, Task<FSharpResult<Unit, string>>> appendFn;

        /// <summary>
        /// Curried: the starting state, then evolve, then the stream to replay.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<state, FSharpFunc<FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>>, FSharpFunc<Stream<id, @event, header>, state>>> rehydrateFn;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpFunc<state, FSharpFunc<command, Task<FSharpResult<Tuple<FSharpList<Tuple<@event, header>>, FSharpList<sideEffect>>, string>>>> decide
        {
            [DebuggerNonUserCode]
            get
            {
                return decideFn;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpFunc<EventEnvelope<id, @event, header>, Task<FSharpResult<Unit, string>>> append
        {
            [DebuggerNonUserCode]
            get
            {
                return appendFn;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpFunc<state, FSharpFunc<FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>>, FSharpFunc<Stream<id, @event, header>, state>>> rehydrate
        {
            [DebuggerNonUserCode]
            get
            {
                return rehydrateFn;
            }
        }

        /// <summary>
        /// Keeps the type's fields and properties when the constructor survives trimming, so
        /// reflection over them, such as the %+A printing in ToString, still finds them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ImpureStore<, , , , , >))]
        public ImpureStore(FSharpFunc<state, FSharpFunc<command, Task<FSharpResult<Tuple<FSharpList<Tuple<@event, header>>, FSharpList<sideEffect>>, string>>>> decide, FSharpFunc<EventEnvelope<id, @event, header>, Task<FSharpResult<Unit, string>>> append, FSharpFunc<state, FSharpFunc<FSharpFunc<state, FSharpFunc<EventEnvelope<id, @event, header>, state>>, FSharpFunc<Stream<id, @event, header>, state>>> rehydrate)
        {
            decideFn = decide;
            appendFn = append;
            rehydrateFn = rehydrate;
        }

        public override string ToString()
        {
            // %+A prints the record with its field names through F# formatting.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ImpureStore<id, state, command, @event, header, sideEffect>, string>, Unit, string, string, ImpureStore<id, state, command, @event, header, sideEffect>>("%+A")).Invoke(this);
        }
    }
}
