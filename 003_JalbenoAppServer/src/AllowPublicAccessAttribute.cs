/*
 * An MVC authorization filter used as an attribute. Built with true, it sets
 * HttpContext.Items["SkipAuthorization"] and lets the request through. Built with false, it ends
 * every request with 401 Unauthorized.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Jalbeno.AppServer;

public class AllowPublicAccessAttribute : Attribute, IAuthorizationFilter {
    private readonly bool _allowAnonymous;

    public AllowPublicAccessAttribute(bool allowAnonymous) {
        _allowAnonymous = allowAnonymous;
    }

    public void OnAuthorization(AuthorizationFilterContext context) {
        // Skip further authorization and just allow the request
        if (_allowAnonymous) {
            context.HttpContext.Items["SkipAuthorization"] = true;
            return;
        }
        context.Result = new UnauthorizedResult();
    }
}
