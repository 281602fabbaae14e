/*
 * Rewrites the API explorer's descriptions so that each [FromForm] IFormFile parameter appears as
 * one required form-file parameter. For every description it collects the distinct controller
 * descriptors of that kind. It then removes every entry that points at one of them and inserts a
 * replacement where the first such entry stood.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Jalbeno.AppServer.Startup;

/// <summary>
/// Swashbuckle refuses to describe an upload parameter written as <c>[FromForm] IFormFile</c>, which the
/// attachment controllers use (the API explorer lists it as the file's properties); it is described
/// as the one multipart file field it is.
/// </summary>
public class FormFileApiDescriptionProvider : IApiDescriptionProvider
{
    private readonly IModelMetadataProvider _metadataProvider;

    public FormFileApiDescriptionProvider(IModelMetadataProvider metadataProvider) => _metadataProvider = metadataProvider;

    /// <summary>
    /// Providers run OnProvidersExecuting in ascending Order, and 0 comes after the framework's
    /// default provider, so the default provider's entries already exist here to be rewritten.
    /// </summary>
    public int Order => 0;

    public void OnProvidersExecuting(ApiDescriptionProviderContext context)
    {
        foreach (var description in context.Results)
        {
            // Distinct is needed because several entries can share one descriptor.
            var files = description.ParameterDescriptions
                .Select(parameter => parameter.ParameterDescriptor)
                .OfType<ControllerParameterDescriptor>()
                .Where(d => d.ParameterType == typeof(IFormFile) && d.ParameterInfo.IsDefined(typeof(FromFormAttribute), false))
                .Distinct().ToList();
            foreach (var file in files)
            {
                var parameters = description.ParameterDescriptions;
                // The index is taken before removal. With [id, Name, Length, comment] and the file
                // at 1, removing two entries leaves [id, comment], and inserting at 1 puts the
                // file back in its place.
                var index = parameters.ToList().FindIndex(parameter => parameter.ParameterDescriptor == file);
                // ToList copies the matches, so removing them does not change the sequence being
                // enumerated.
                foreach (var parameter in parameters.Where(parameter => parameter.ParameterDescriptor == file).ToList())
                    parameters.Remove(parameter);
                parameters.Insert(index, new ApiParameterDescription
                {
                    Name = file.Name, Type = typeof(IFormFile), Source = BindingSource.FormFile, IsRequired = true,
                    ModelMetadata = _metadataProvider.GetMetadataForType(typeof(IFormFile)),
                    ParameterDescriptor = new ParameterDescriptor { Name = file.Name, ParameterType = typeof(IFormFile), BindingInfo = file.BindingInfo },
                });
            }
        }
    }

    public void OnProvidersExecuted(ApiDescriptionProviderContext context)
    {
    }
}
