using System;
using Microsoft.AspNetCore.Builder;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;

namespace Jalbeno.Absences.Configure
{
    [Serializable]
    public class ApplicationBuilderExtensions
    {
        public static IApplicationBuilder AddAbsenceEndpoints(IApplicationBuilder builder)
        {
            // Giraffe gets one shared, stateless chooser that wraps the whole endpoint list as a
            // single handler.
            global::Giraffe.Middleware.ApplicationBuilderExtensions.UseGiraffe(builder, global::AbsenceApprovals.AbsenceHandlers.EndpointChooser.Instance);
            return builder;
        }
    }
}

namespace AbsenceApprovals
{
    internal static class AbsenceHandlers
    {
        [Serializable]
        internal sealed class EndpointChooser : Microsoft.FSharp.Core.FSharpFunc<HttpFunc, HttpFunc>
        {
            internal static readonly EndpointChooser Instance = new EndpointChooser();

            internal EndpointChooser()
            {
            }

            public override HttpFunc Invoke(HttpFunc next)
            {
                // Endpoints are tried in list order and the first to handle the request wins. If
                // none does, Giraffe hands the request on to later middleware.
                return global::Giraffe.Core.choose(global::Jalbeno.Absences.AbsenceEndpoints.giraffeEndpoints, next);
            }
        }
    }
}
