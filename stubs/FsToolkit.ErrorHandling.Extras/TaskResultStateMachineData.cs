// Stands in for FsToolkit.ErrorHandling's TaskResultStateMachineData (the data of a taskResult { } state machine),
// which the served FsToolkit.ErrorHandling 4.3.0 does not contain.
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace FsToolkit.ErrorHandling
{
    public struct TaskResultStateMachineData<T, TError>
    {
        public FSharpResult<T, TError> Result;
        public AsyncTaskMethodBuilder<FSharpResult<T, TError>> MethodBuilder;
    }
}
