/*
 * Builds a fixed default dashboard of seven rich-text cards and the API endpoint values that
 * expose dashboard settings over HTTP. Each endpoint is a tuple of a TsGen.ApiEndpoint description
 * and a Giraffe handler, which takes the next HttpFunc and returns a new one. Both the cards and
 * the endpoints are held in immutable F# lists.
 */
using DashboardModule = Jalbeno.Dashboard.Dashboard;

namespace Jalbeno.Dashboard.Startup {
  using Microsoft.AspNetCore.Http;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using System;
  using System.Threading.Tasks;
  
  /// <summary>
  /// Holds only static fields, set up by their initialisers before the class is first used.
  /// </summary>
  internal static class Dashboard {
    /// <summary>
    /// The list is built by nesting Cons calls that end in Empty, so the outermost call is the head
    /// and the cards come out in order 1 through 7. Passing null for an option argument is how F#
    /// None is written from C#, so cards 2, 4 and 5 have no colour and card 7 has no icon. The
    /// field is not readonly, so it can be reassigned at run time.
    /// </summary>
    internal static DashboardModule.DashboardConfig defaultDashboardConfig = new DashboardModule.DashboardConfig(
      FSharpList<DashboardModule.DashboardCard>.Cons(new DashboardModule.DashboardCard(FSharpOption<string>.Some("Card 1"), 1, FSharpOption<string>.Some("Icon12Hours"), DashboardModule.CardContent.NewRichText("Content 1"), FSharpOption<string>.Some("blue")),
      FSharpList<DashboardModule.DashboardCard>.Cons(new DashboardModule.DashboardCard(FSharpOption<string>.Some("Card 2"), 2, FSharpOption<string>.Some("Icon360"), DashboardModule.CardContent.NewRichText("<b>Content 2</b>"), null),
      FSharpList<DashboardModule.DashboardCard>.Cons(new DashboardModule.DashboardCard(FSharpOption<string>.Some("Card 2"), 3, FSharpOption<string>.Some("Icon360"), DashboardModule.CardContent.NewRichText("<b>Content 2</b>"), FSharpOption<string>.Some("teal")),
      FSharpList<DashboardModule.DashboardCard>.Cons(new DashboardModule.DashboardCard(FSharpOption<string>.Some("Card 4"), 4, FSharpOption<string>.Some("Icon12Hours"), DashboardModule.CardContent.NewRichText("Content 1"), null),
      FSharpList<DashboardModule.DashboardCard>.Cons(new DashboardModule.DashboardCard(FSharpOption<string>.Some("Card 5"), 5, FSharpOption<string>.Some("Icon360"), DashboardModule.CardContent.NewRichText("<b>Content 2</b>"), null),
      FSharpList<DashboardModule.DashboardCard>.Cons(new DashboardModule.DashboardCard(FSharpOption<string>.Some("Card 6"), 6, FSharpOption<string>.Some("Icon360"), DashboardModule.CardContent.NewRichText("<b>Content 2</b>"), FSharpOption<string>.Some("green")),
      FSharpList<DashboardModule.DashboardCard>.Cons(new DashboardModule.DashboardCard(FSharpOption<string>.Some("Card 7"), 7, null, DashboardModule.CardContent.NewRichText("<b>Content 2</b>"), FSharpOption<string>.Some("yellow")),
      FSharpList<DashboardModule.DashboardCard>.Empty))))))));

    /// <summary>
    /// Binds the update path to UpdateDefaultDashboardHandler through the mutation helper, with
    /// type arguments DashboardConfig, Unit and string. The result has the same tuple shape as the
    /// query endpoint below, so both can share one list type.
    /// </summary>
    internal static readonly Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> updateDefaultDashboardEndpoint = TinyTypeGen.Giraffe.mutationEndpoint<DashboardModule.DashboardConfig, Unit, string>("/api/dashboard/update-default-dashboard", DashboardModule.UpdateDefaultDashboardHandler.Instance);
    
    /// <summary>
    /// Binds a query endpoint that takes no input to GetDefaultDashboardHandler, with type
    /// arguments DashboardConfig and string.
    /// </summary>
    internal static readonly Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> getDefaultDashboardEndpoint = TinyTypeGen.Giraffe.queryEndpointWithoutInput<DashboardModule.DashboardConfig, string>("/api/dashboard/get-default-dashboard-config", DashboardModule.GetDefaultDashboardHandler.Instance);
    
    /// <summary>
    /// A two-element list built in the same nested-Cons way, with update first and get second. Its
    /// elements are DashboardModule.updateDefaultDashboard and DashboardModule.getDefaultDashboard.
    /// </summary>
    internal static readonly FSharpList<Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>>> endpointList = FSharpList<Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>>>.Cons(DashboardModule.updateDefaultDashboard, FSharpList<Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>>>.Cons(DashboardModule.getDefaultDashboard, FSharpList<Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>>>.Empty));
    
    /// <summary>
    /// ListModule.Map applies ToGiraffeEndpoint to each item of DashboardModule.endpoints in order,
    /// giving one handler per endpoint. An empty source list gives an empty handler list.
    /// </summary>
    internal static readonly FSharpList<FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> endpointHandlers = ListModule.Map(DashboardModule.ToGiraffeEndpoint.Instance, DashboardModule.endpoints);
  }
}
