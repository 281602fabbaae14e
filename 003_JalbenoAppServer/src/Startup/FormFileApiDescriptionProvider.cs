using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.Controllers;

namespace Jalbeno.AppServer.Startup;

/// <summary>
/// Swashbuckle refuses to describe an upload parameter written as <c>[FromForm] IFormFile</c>, which the
/// attachment controllers use; it is handed on without its attribute, as the multipart form field it is.
/// </summary>
public class FormFileApiDescriptionProvider : IApiDescriptionProvider
{
    public int Order => 0;

    public void OnProvidersExecuting(ApiDescriptionProviderContext context)
    {
        foreach (var parameter in context.Results.SelectMany(description => description.ParameterDescriptions))
        {
            if (parameter.ParameterDescriptor is ControllerParameterDescriptor descriptor && descriptor.ParameterType == typeof(IFormFile)
                && descriptor.ParameterInfo.IsDefined(typeof(FromFormAttribute), false))
                parameter.ParameterDescriptor = new ParameterDescriptor
                    { Name = descriptor.Name, ParameterType = descriptor.ParameterType, BindingInfo = descriptor.BindingInfo };
        }
    }

    public void OnProvidersExecuted(ApiDescriptionProviderContext context)
    {
    }
}
