using System;
using Microsoft.AspNetCore.Builder;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;

namespace Jalbeno.Absences.Configure
{
    [Serializable]
    public static class ApplicationBuilderExtensions
    {
        public static IApplicationBuilder AddAbsenceEndpoints(this IApplicationBuilder builder)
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
                // none does, Giraffe hands the request on to later middleware. The default
                // dashboard's routes come first, ahead of the absence list's "/api/" catch-all, and
                // pass through the same sign-in check as the absence routes.
                return global::Giraffe.Core.choose(
                    global::Microsoft.FSharp.Collections.ListModule.Append(
                        global::Microsoft.FSharp.Collections.ListModule.Map(global::Jalbeno.Absences.AbsenceEndpoints.GiraffeEndpointConverter.Instance,
                            global::Microsoft.FSharp.Collections.ListModule.Map(global::Jalbeno.Absences.AbsenceEndpoints.EndpointAuthenticationMapper.Instance, global::Jalbeno.Dashboard.Dashboard.endpoints)),
                        global::Jalbeno.Absences.AbsenceEndpoints.giraffeEndpoints),
                    next);
            }
        }
    }
}
