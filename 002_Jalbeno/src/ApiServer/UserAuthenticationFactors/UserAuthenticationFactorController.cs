/*
 * Exposes HTTP actions for a user's second authentication factors: creating, listing, reading,
 * activating, deactivating and deleting them, sending and checking one-time codes, and producing
 * an authenticator app URI. Most actions first load the factor through the service to learn its
 * owning user id. They then compare that id with the caller's id before delegating to the service.
 * The class allows anonymous requests, so each action does its own caller check. A correct code
 * reissues the caller's cookie with an added MfaStatus claim.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.ApiServer.Users;
using Jalbeno.Data.Permissions;
using Jalbeno.Framework.Authentication;
using Jalbeno.Framework.Guard;
using Jalbeno.DataTypes;
using Jalbeno.DataTypes.Enums;
using Jalbeno.DataTypes.Exceptions;

namespace Jalbeno.ApiServer.UserAuthenticationFactors
{
    [AllowAnonymous]
    [ApiController]
    [Route("api/user-authentication-factors")]    
    public class UserAuthenticationFactorController: ControllerBase
    {
        /// <summary>
        /// Every action, including the allowed-types lookup, goes through this service.
        /// </summary>
        private UserAuthenticatiionFactorService _authenticationFactorService;
        /// <summary>
        /// Used only by the owner-or-other helper at the bottom to look up a different user.
        /// </summary>
        private UserService _userService;
        public UserAuthenticationFactorController(
            UserAuthenticatiionFactorService svc, 
            UserPermissions permissions,
            UserService userService)
        {
            _authenticationFactorService = svc;
            _userService = userService;
        }

        /// <summary>
        /// Only the factor's owner may validate. A wrong code throws BadRequestException rather
        /// than returning a status, and a correct one upgrades the sign-in cookie before returning
        /// 200.
        /// </summary>
        [HttpPost("validate-code")]
        public async Task<ActionResult> ValidateCodeAsync(
            ValidateTotpRequest request)
        {
            var userAuthFactor = await _authenticationFactorService.GetUserAuthenticationFactorDtoAsync(request.UserAuthenticationFactorId);
            if (User.Identity.GetUserId() != userAuthFactor.UserId)
            {
                throw new ForbiddenException("Not allowed to validate authentication factor for other users");
            }

            if (await _authenticationFactorService.ValidateCodeAsync(request.UserAuthenticationFactorId, request.Code))
            {
                await AddMfaStatusValidatedClaimAsync();
                return this.Ok();
            }
            throw new BadRequestException("Invalid Code");
        }

        /// <summary>
        /// Rebuilds the current principal with an extra MfaStatus=validated claim and reissues the
        /// Cookies sign-in. It reuses the existing authentication properties, such as persistence
        /// and expiry, so only the claims change.
        /// </summary>
        private async Task AddMfaStatusValidatedClaimAsync()
        {
             ClaimsPrincipal principal = User;
            // Authenticates against the default scheme only to get the current ticket's properties
            // for the new sign-in.
            var authenticateResult = await HttpContext.AuthenticateAsync();

            var claim = new Claim("MfaStatus", "validated");

            // Add the new claim
            var claimsIdentity = new ClaimsIdentity(principal.Identity); // Get the identity from the principal
            // The copied identity keeps the caller's claims and authentication type, so the
            // original principal is left untouched. AddClaim does not replace, so a second
            // successful validation adds a second MfaStatus claim.
            claimsIdentity.AddClaim(claim);

            // Create a new principal with the updated identity
            principal = new(claimsIdentity);

            // Signing out drops the old cookie, then signing in writes one that carries the new
            // principal.
            await HttpContext.SignOutAsync("Cookies");
            await HttpContext.SignInAsync("Cookies", principal, authenticateResult.Properties);
        }

        [HttpGet("get-authenticator-app-uri")]
        public async Task<ActionResult<string>> GetAuthenticatorAppUriAsync(int userAuthenticationFactorId)
        {
            // Owner-only. The caller's name and a fixed string are passed to the service along
            // with the factor id.
            var userAuthFactor = await _authenticationFactorService.GetUserAuthenticationFactorDtoAsync(userAuthenticationFactorId);
            if (User.Identity.GetUserId() != userAuthFactor.UserId)
            {
                throw new ForbiddenException("Not allowed to get authenticator app uri for other users");
            }
            var appAuthenticatorUri = await _authenticationFactorService.GenerateAuthenticatorAppUriAsync(userAuthenticationFactorId, User.Identity.Name, "Jalbeno");

            return appAuthenticatorUri;
        }

        /// <summary>
        /// The caller's id must equal the UserId in the body, so users can only add factors for
        /// themselves. The action returns the int produced by the service.
        /// </summary>
        [HttpPost("create-user-authentication-factor")]
        public async Task<ActionResult<int>> CreateUserAuthenticationFactorAsync(
            UserAuthenticationFactorDto request)
        {
            var userId = User.Identity.GetUserId();

            if(request.UserId != userId)
            {
                throw new ForbiddenException("Not allowed to create authentication factor for other user");
            }

            return await _authenticationFactorService.CreateUserAuthenticationFactorAsync(request);
        }

        [HttpGet("get-user-authentication-factor")]
        public async Task<ActionResult<UserAuthenticationFactorDto>> GetUserAuthenticationFactorAsync(
            int userAuthenticationFactorId)
        {
            // The factor is loaded first because its owner id is needed for the access check; the
            // DTO is then returned unchanged.
            var authenticationFactor = await _authenticationFactorService.GetUserAuthenticationFactorDtoAsync(userAuthenticationFactorId);
            await ValidateIfUserIsRequestUserOrSecurityAdminAsync(authenticationFactor.UserId);
            return authenticationFactor;
        }

        [HttpGet("get-user-authentication-factors")]
        public async Task<ActionResult<List<UserAuthenticationFactorDto>>> GetUserAuthenticationFactorsAsync(
             int userId,
             bool includeInactive,
             bool includeUnvalidated,
             bool includeNotAllowedAuthenticationTypes)

        {
            // The userId query value is checked before any data is read; the three flags pass
            // straight to the service.
            await ValidateIfUserIsRequestUserOrSecurityAdminAsync(userId);

            return await _authenticationFactorService.GetUserAuthenticationFactorsAsync(
                userId,
                includeInactive,
                includeUnvalidated,
                includeNotAllowedAuthenticationTypes);
        }

        [HttpPost("send-code")]
        public async Task<ActionResult> SendCodeAsync(SendTotpcodeRequest request)
        {
            // Owner-only; the code goes out in the language named in the request.
            var userAuthFactor = await _authenticationFactorService.GetUserAuthenticationFactorDtoAsync(request.UserAuthenticationFactorId);
            
            if(User.Identity.GetUserId() != userAuthFactor.UserId)
            {
                throw new ForbiddenException("Not allowed to send codes for other users authentication factor");
            }

            await _authenticationFactorService.SendTotpCodeAsync(request.UserAuthenticationFactorId, request.Language);

            return Ok();
        }

        [HttpPost("deactivate-user-authentication-factor")]
        public async Task<ActionResult> DeactivateUserAuthenticationFactorAsync(DeactivateUserAuthenticationFactorRequest request)
        {
            var userAuthFactor = await _authenticationFactorService.GetUserAuthenticationFactorDtoAsync(request.UserAuthenticationFactorId);
            await ValidateIfUserIsRequestUserOrSecurityAdminAsync(userAuthFactor.UserId);
            
            // Deactivation stamps the current local time (DateTime.Now) as the inactive date,
            // after the owner check.
            await _authenticationFactorService.SetUserAutehnticationFactorInactivDateAsync(request.UserAuthenticationFactorId, DateTime.Now);

            return Ok();
        }

        [HttpPost("activate-user-authentication-factor")]
        public async Task<ActionResult> ActivateUserAuthenticationFactorAsync(ActivateUserAuthenticationFactorRequest request)
        {
            var userAuthFactor = await _authenticationFactorService.GetUserAuthenticationFactorDtoAsync(request.UserAuthenticationFactorId);
            await ValidateIfUserIsRequestUserOrSecurityAdminAsync(userAuthFactor.UserId);
            
            // Activation reverses deactivation by passing null for the same inactive date.
            await _authenticationFactorService.SetUserAutehnticationFactorInactivDateAsync(request.UserAuthenticationFactorId, null);

            return Ok();
        }

        [HttpPost("delete-user-authentication-factor")]
        public async Task<ActionResult> DeleteUserAuthenticationFactorAsync(DeleteUserAuthenticationFactorRequest request)
        {
            // Same check-then-act order as activate and deactivate: ownership is resolved before
            // the delete runs.
            var userAuthFactor = await _authenticationFactorService.GetUserAuthenticationFactorDtoAsync(request.UserAuthenticationFactorId);
            await ValidateIfUserIsRequestUserOrSecurityAdminAsync(userAuthFactor.UserId);
            await _authenticationFactorService.DeleteUserAuthenticationFactorAsync(request.UserAuthenticationFactorId);

            return Ok();
        }


        [HttpGet("get-allowed-authentication-factor-types")]
        public async Task<ActionResult<List<AuthenticationFactorType>>> GetAuthenticationFactorTypeAsync()
        {
            // Needed because the controller allows anonymous requests. This action requires only a
            // signed-in caller, and the service call takes no user argument.
            if(!User.Identity.IsAuthenticated)
            {
                throw new ForbiddenException("User is not authenticated");
            }

            return _authenticationFactorService.GetAllowedAuthenticationFactorTypes();
        }

        #region private
        /// <summary>
        /// When the id is the caller's own, nothing further happens. Otherwise GetUserAsync(userId,
        /// false) is the only gate, so any refusal for another user's data must come from that call
        /// throwing. Its result is discarded.
        /// </summary>
        private async Task ValidateIfUserIsRequestUserOrSecurityAdminAsync(int userId)
        {
            if(userId != User.Identity.GetUserId())
            {
                await _userService.GetUserAsync(userId, false);
            }
        }
        #endregion
    }
}
