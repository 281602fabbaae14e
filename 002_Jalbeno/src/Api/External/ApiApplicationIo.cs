/*
 * Serves person data over HTTP under _api/v2/persons. The search action passes the query-bound
 * PersonsSearchRequest to ExternalPersonApiService. The profile-picture action loads the person
 * with their attachments through the EF context and picks the public profile picture. It then
 * streams either the stored file or a portrait thumbnail from FilesAndAttachmentsService. Missing
 * ids, persons or pictures surface as KeyNotFoundException.
 */
namespace Jalbeno.Api.External;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.ApiServer;
using Jalbeno.AppServer.Authentication;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Framework.ExchangeWebService.Authentication;




[AllowAnonymous]
[BasicAuthenticationFilter]
[Route("_api/v2/persons")]
[ApiController]
public class PersonController : ControllerBase
{
    JalbenoContext ctx;
    ExternalPersonApiService personApiService;
    FilesAndAttachmentsService m_fileService;

    public PersonController(
        JalbenoContext ctx,
        ExternalPersonApiService personApiService,
        FilesAndAttachmentsService fileService
    )
    {
        this.ctx = ctx;
        this.personApiService = personApiService;
        this.m_fileService = fileService;
    }


    /// <summary>
    ///     Gets people. 
    /// </summary>
    [HttpGet]
    public async Task<ActionResult<List<Person>>> Index([FromQuery] PersonsSearchRequest filter)
    {
        // When query binding yields no request object, an empty one is passed, so SearchContacts
        // gets a non-null filter whose Include flags are all false.
        return await personApiService.SearchContacts(filter ?? new());
    }


    /// <summary>
    /// Eagerly loads PersonAttachments and each of their Attachment rows, so the returned person
    /// carries its attachment graph in memory. FirstOrDefaultAsync returns null when no row
    /// matches. The null-forgiving operator only silences the compiler, so callers still need their
    /// own null check, as GetProfilePictureThumbnail does.
    /// </summary>
    async Task<Jalbeno.Data.Models.Person> GetPerson(int personId)
    {
        Jalbeno.Data.Models.Person? person = await ctx.Persons
            .Include(n => n.PersonAttachments)
            .ThenInclude(n => n.Attachment)
            .FirstOrDefaultAsync(n => n.PersonId == personId)
            ;

        return person!;
    }


    /// <summary>
    ///     Gets the profile picture from the available Person attachments.
    ///     Optionally, scales it to the given thumbnail size.
    /// </summary>
    /// <param name="thumbnailSize">Optional. If a positive integer, a thumbnail of that size is returned instead of the original file.</param>
    [HttpGet("{personId}/profile-picture")]
    [ProducesResponseType<FileStreamResult>(StatusCodes.Status200OK)]
    public async Task<FileStreamResult> GetProfilePictureThumbnail(int personId, [FromQuery] int? thumbnailSize = null)
    {
        // Get Person
        if (personId == 0) {
            // Id 0 is rejected before any database query is made.
            throw new KeyNotFoundException("personId 0");
        }

        var person = await GetPerson(personId);
        if (person is null) {
            throw new KeyNotFoundException($"Person {personId} not found");
        }

        var pic = person.GetPublicProfilePicture();
        if (pic is null) {
            throw new KeyNotFoundException($"Profile picture for person {personId} not found");
        }

        // The chosen picture's Attachment supplies the id or thumbnail source, and its original
        // file name sets both the content type and the download name.
        var statement = pic.Attachment;

        // Make thumbnail, maybe
        Stream stream;
        // A null, zero or negative size returns the original file, while for example
        // thumbnailSize=128 takes the thumbnail branch. The null-forgiving Value is reached only
        // when the size is positive, and so only when it is non-null.
        if ((thumbnailSize ?? 0) > 0) {
            stream = await m_fileService.GetAttachmentThumbnail(statement, thumbnailSize!.Value, bPortrait: true);
        }
        else {
            stream = await m_fileService.GetFileStreamForAttachmentId(statement.AttachmentId);
        }

        // Return result
        return base.File(stream, FileUtils.GetFileMetaData(statement.OriginalFileName)!, statement.OriginalFileName);
    }
}


/// <summary>
/// Bound from the query string. Every filter is optional and every Include flag defaults to false.
/// </summary>
public class PersonsSearchRequest
{
    public int? PersonId { get; set; }

    public string? PersonalNumber { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }

    public int[]? DepartmentIds { get; set; }

    public DateOnly? ContractStart { get; set; }
    public DateOnly? ContractEnd { get; set; }

    public int[]? ContactCategoryIds { get; set; }

    public string[]? TraitTypeCodes { get; set; }
    public int[]? TraitTypeIds { get; set; }

    public bool IncludeContractData { get; set; }
    public string[]? IncludePersonFields { get; set; }

    public string[]? PersonFieldCodes { get; set; }

    public bool IncludeTraitData { get; set; }

    public bool IncludeProfilePictureData { get; set; }

    public bool IncludeContactData { get; set; }

    public bool IncludeQualificationsData { get; set; }

}
