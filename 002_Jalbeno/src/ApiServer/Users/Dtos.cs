/*
 * Request and response records for user endpoints: group membership changes, an email limited to
 * 200 characters, external API users and API key renewal.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Jalbeno.ApiServer.Users;

public record UpdateGroupMembershipsRequest(List<int> RemoveGroupIds, List<int> AddGroupIds, int UserId); 

public record AddOrUpdateEmailRequest([StringLength(200)] string Email); 

public record CreateExternalApiUserRequest(string UserName); 

public record CreateExternalApiUserResponse(string ApiKey); 

public record UpdateApiKeyRequest(int UserId); 

public record UpdateApiKeyResponse(string ApiKey); 
