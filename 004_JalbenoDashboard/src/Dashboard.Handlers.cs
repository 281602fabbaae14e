/*
 * Completes two dashboard handlers by hand. Each Invoke fills a struct state machine, gives it a
 * task builder and starts it. MoveNext sets an Ok result at once, so the returned task is already
 * finished. Update assigns dashboardConfig from the request's renumbered cards, and Get answers
 * with dashboardConfig. EndpointsHandler combines the route handlers with Giraffe's choose.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FsToolkit.ErrorHandling;

namespace Jalbeno.Dashboard
{
    /// <summary>The parts of the dashboard handlers and their state machines that the decompiled file lost.</summary>
    public static partial class Dashboard
    {
        internal partial struct UpdateDashboardStateMachine
        {
            /// <summary>Stores the given cards, numbered 1..n in list order, as the default dashboard.</summary>
            public void MoveNext()
            {
                // MapIndexed hands RenumberCard each card with its zero-based index, so three
                // cards go in with 0, 1 and 2, and the result is a new list.
                dashboardConfig = new DashboardConfig(ListModule.MapIndexed(RenumberCard.Instance, request.Cards));
                // F# represents unit as null, so Ok(null) is Ok ().
                Data.Result = FSharpResult<Unit, string>.NewOk(null);
                Data.MethodBuilder.SetResult(Data.Result);
            }

            /// <summary>
            /// Forwards to the builder, as the IAsyncStateMachine contract requires.
            /// </summary>
            public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
        }

        internal sealed partial class UpdateDefaultDashboardHandler
        {
            public override Task<FSharpResult<Unit, string>> Invoke(HttpContext ctx, DashboardConfig request)
            {
                // The request is copied into the machine before Start because MoveNext reads it
                // from there.
                var sm = new UpdateDashboardStateMachine { request = request };
                sm.Data.MethodBuilder = AsyncTaskMethodBuilder<FSharpResult<Unit, string>>.Create();
                // Start takes the machine by ref and runs MoveNext on this thread, so the task is
                // already complete by the next line.
                sm.Data.MethodBuilder.Start(ref sm);
                return sm.Data.MethodBuilder.Task;
            }
        }

        internal partial struct GetDashboardStateMachine
        {
            /// <summary>Answers the current default dashboard.</summary>
            public void MoveNext()
            {
                Data.Result = FSharpResult<DashboardConfig, string>.NewOk(dashboardConfig);
                Data.MethodBuilder.SetResult(Data.Result);
            }

            public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
        }

        internal sealed partial class GetDefaultDashboardHandler
        {
            public override Task<FSharpResult<DashboardConfig, string>> Invoke(HttpContext ctx, Unit noInput)
            {
                var sm = new GetDashboardStateMachine();
                sm.Data.MethodBuilder = AsyncTaskMethodBuilder<FSharpResult<DashboardConfig, string>>.Create();
                sm.Data.MethodBuilder.Start(ref sm);
                return sm.Data.MethodBuilder.Task;
            }
        }

        internal sealed partial class EndpointsHandler
        {
            /// <summary>Tries the dashboard routes in list order.</summary>
            public override FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next) =>
                global::Giraffe.Core.choose(handlers, next);
        }
    }
}
