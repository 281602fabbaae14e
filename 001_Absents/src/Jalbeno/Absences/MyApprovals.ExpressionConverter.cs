/*
 * Turns an F# function that yields an untyped LINQ Expression into one that yields a typed
 * predicate expression over t. It calls the wrapped function and casts the result.
 */
namespace Jalbeno.Absences {
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using global::Microsoft.FSharp.Core;

  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class MyApprovals {
    [global::System.Serializable()]
    internal sealed partial class ExpressionConverter<t, v> : FSharpFunc<v, Expression<Func<t, bool>>> {
      /// <summary>
      /// The wrapped builder. Its result must really be an Expression&lt;Func&lt;t, bool&gt;&gt;.
      /// </summary>
      public FSharpFunc<v, Expression> func1;

      [DebuggerNonUserCode()]
      internal ExpressionConverter(FSharpFunc<v, Expression> func1) {
        this.func1 = func1;
      }

      public override Expression<Func<t, bool>> Invoke(v x) {
        // This is an explicit cast, not a conversion: any other expression type throws
        // InvalidCastException, and a null result passes through as null.
        return (Expression<Func<t, bool>>)func1.Invoke(x);
      }
    }
  }
}
