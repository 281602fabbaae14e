/*
 * Awaits the controller's work and turns its result into an HTTP response: 204 with no body for
 * null or Void, otherwise 200 with the result.
 */
using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.ApiServer;
public static partial class ControllerBaseExtension {
    public static async Task<ActionResult<T>> HandleRequestAsync<T>(this ControllerBase controller, Func<Task<T>> function, ILogger<ControllerBase> logger = null) {
        var result = await function();
        if (result is null or Void) {
            return controller.StatusCode(204);
        }
        return controller.StatusCode(200, result);
    }
}
