/*
 * Wraps StringBuilder-to-text conversion as F# function values, one taking only the builder and
 * one taking a TS module plus a builder; each exposes a single static Instance with no per-call
 * state.
 */
using System;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Rendering
{
    internal static class ModuleRenderers
    {
        [Serializable]
        internal sealed class BuilderToString : FSharpFunc<StringBuilder, string>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal BuilderToString()
            {
            }

            public override string Invoke(StringBuilder builder)
            {
                // The result is the builder's full accumulated text; a null builder throws
                // NullReferenceException.
                return builder.ToString();
            }

            internal static readonly BuilderToString Instance = new BuilderToString();
        }

        [Serializable]
        internal sealed class ModuleBuilderToString : OptimizedClosures.FSharpFunc<TsGen.TsModule, StringBuilder, string>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ModuleBuilderToString()
            {
            }

            /// <summary>
            /// The module argument is ignored, so the result equals BuilderToString's for the same
            /// builder.
            /// </summary>
            public override string Invoke(TsGen.TsModule tsModule, StringBuilder builder)
            {
                return builder.ToString();
            }

            internal static readonly ModuleBuilderToString Instance = new ModuleBuilderToString();
        }
    }
}
