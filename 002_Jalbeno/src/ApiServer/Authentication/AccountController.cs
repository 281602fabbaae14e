/*
 * Serves the account endpoints under api/account: cookie sign-in by password, by a validated JWT
 * in the TsToken header, or as a configured fake user, plus sign-out, password changes, a reset
 * flow and product licenses. Every sign-in path ends the same way: it resolves a user id, loads
 * that user's claims from the authentication manager and passes them to SignInAsync, which issues
 * the "Cookies" scheme cookie. Fake login reads the FakeAuthentication configuration section again
 * on each request. The injected database context is used directly for password, license and reset
 * lookups.
 */
using System.DirectoryServices.AccountManagement;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Absents;
using Absents.App.Handlers;
using Giraffe;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.FSharp.Core;
using Jalbeno.Core.Security;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Authentication;
using Jalbeno.Security;
using Jalbeno.Shared.Contracts;
using Jalbeno.Shared.Contracts.AuthenticationService;

namespace Jalbeno.ApiServer.Authentication;

[ApiController]
[Route("api/account")]
public class AccountController : ControllerBase
{
    /// <summary>
    /// Body of the admin password change; UserId selects the Users row whose PasswordHash is
    /// overwritten.
    /// </summary>
    public record ChangePasswordAdminRequest(int UserId, string NewPassword);

    private WebAuthenticationManager authenticationManager;

    private readonly ILogger<AccountController> logger;
    private readonly JalbenoContext ctx;
    private readonly IWebHostEnvironment env;
    private readonly UserPermissions permissions;

    public AccountController(WebAuthenticationManager authenticationManager, ILogger<AccountController> logger,
        JalbenoContext ctx, IWebHostEnvironment env, UserPermissions permissions)
    {
        this.authenticationManager = authenticationManager;
        this.logger = logger;
        this.ctx = ctx;
        this.env = env;
        this.permissions = permissions;
    }

    /// <summary>
    /// Throws rather than returning a status, so a caller without the "db_securityadmin" rule gets
    /// an exception before any read or write happens.
    /// </summary>
    private void CheckPermission()
    {
        if (!permissions.ContainsRule("db_securityadmin")) throw new Exception("Not in group 'db_securityAdmin'");
    }

    [HttpPost("logout")]
    public async Task<ActionResult<Unit>> Logout()
    {
        // Passing false lets the lookup yield null, which is checked next; with no user, only the
        // cookie sign-out runs.
        var user = HttpContext.GetV4User(false);
        if (user != null)
        {
            logger.LogWarning("no user found");
            authenticationManager.Logout(user.UserID);
        }

        await HttpContext.SignOutAsync("Cookies");
        await HttpContext.SignOutAsync("Cookies");
        return Ok(null);
    }

    /// <summary>
    /// The identity's authentication type and the sign-in scheme are both "Cookies", so the issued
    /// cookie carries exactly the claims passed in.
    /// </summary>
    private async Task SignInAsync(List<Claim> claims)
    {
        var claimsIdentity = new ClaimsIdentity(claims, "Cookies");
        var userPrincipal = new ClaimsPrincipal(claimsIdentity);
        await HttpContext.SignInAsync("Cookies", userPrincipal);
    }

    [HttpPost("login")]
    [AllowAnonymous]
    public async Task<ActionResult<Unit>> Login([FromBody] LoginRequest request)
    {
        // credentials from web form
        try
        {
            // A failed Authenticate surfaces as an exception, which the catch turns into a 400
            // carrying the exception message; on success, claims are loaded by the returned user's
            // id.
            var user = authenticationManager.Authenticate(request.UserName, request.Password);
            var claims = await authenticationManager.GetClaimsForUser(user.UserID);
            await SignInAsync(claims);
            return Ok(null);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error during login");
            return BadRequest(ex.Message);
        }
    }

    [HttpGet("userId")]
    public async Task<ActionResult<int>> GetUserId()
    {
        try
        {
            // Any exception from resolving the current user id becomes a Problem response, which
            // is a 500.
            return Ok(HttpContext.GetCurrentUserId());
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error getting UserId");
            return Problem(ex.Message);
        }
    }


    [HttpPost("login-by-token")]
    [AllowAnonymous]
    public async Task<ActionResult<Unit>> LoginByToken()
    {
        try
        {
            // The indexer yields an empty StringValues when the header is absent, hence the Count
            // check; if the header repeats, only its first value is used.
            var tsToken = HttpContext.Request.Headers["TsToken"];
            if (tsToken.Count == 0)
            {
                logger.LogError("TsToken required");
                return BadRequest("TsToken required");
            }

            var tokenApp = tsToken[0];

            // The signature, issuer and lifetime are checked before the token is parsed for its
            // claims; ValidateToken also returns false when validation throws.
            if (!ValidateToken(tokenApp))
            {
                logger.LogError("Invalid TsToken");
                return BadRequest("Invalid TsToken");
            }

            var handler = new JwtSecurityTokenHandler();
            // ReadToken parses without validating; if the result is not a JwtSecurityToken, the
            // cast gives null and the next access throws, ending in the 400 from the catch.
            var token = handler.ReadToken(tokenApp) as JwtSecurityToken;

            var claimstoken = token.Claims;
            var neededClaims = new List<string> { JwtRegisteredClaimNames.Iss, JwtRegisteredClaimNames.Jti, JwtRegisteredClaimNames.Nbf, JwtRegisteredClaimNames.Exp, JwtRegisteredClaimNames.Iat, JwtRegisteredClaimNames.Aud, JwtRegisteredClaimNames.Sub };

            // The sub claim must hold an integer user id, for example sub "42" loads the claims of
            // user 42; a missing sub or a non-numeric value throws and becomes a 400.
            var userIdenitifier = Int32.Parse(claimstoken.Where(v => v.Type == JwtRegisteredClaimNames.Sub).FirstOrDefault().Value);

            var claims = await authenticationManager.GetClaimsForUser(userIdenitifier);
            await SignInAsync(claims);

            return Ok(null);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error during login");
            return BadRequest(ex.Message);
        }
    }

    /// <summary>
    /// Fake login is off only in Production with Enabled false; any other environment allows it
    /// whatever the configuration says, for example Development with Enabled false returns true.
    /// </summary>
    private bool IsFakeLoginEnabled()
    {
        var options = GetFakeAuthenticationOptions();
        if (env.IsProduction() && !options.Enabled) return false;
        return true;
    }

    [HttpPost("fake-login")]
    [AllowAnonymous]
    public async Task<ActionResult<Unit>> FakeLogin([FromBody] FakeAuthentication.FakeUser request)
    {
        if (!IsFakeLoginEnabled()) return NotFound();
        var fakeOptions = GetFakeAuthenticationOptions();
        // First throws if no configured fake user has the requested name, and SingleAsync throws
        // unless exactly one database user has that name; neither is caught here.
        var user = fakeOptions.Users.First(v => v.UserName == request.UserName);

        var realUser = await ctx.Users.Include(v=>v.Person).SingleAsync(x => x.UserName == user.UserName);
        var claims = await authenticationManager.GetClaimsForUser(realUser.UserId);
        await SignInAsync(claims);

        return Ok(null);
    }

    /// <summary>
    /// A new options object is bound on each call, so the values follow the current configuration.
    /// </summary>
    private FakeAuthentication.FakeAuthenticationOptions GetFakeAuthenticationOptions()
    {
        var options = new FakeAuthentication.FakeAuthenticationOptions();
        HttpContext.GetService<IConfiguration>().GetSection("FakeAuthentication").Bind(options);
        return options;
    }

    [HttpGet("fake-users")]
    [AllowAnonymous]
    public ActionResult<IEnumerable<FakeAuthentication.FakeUser>> GetFakeUsers()
    {
        if (!IsFakeLoginEnabled()) return NotFound();
        var fakeOptions = GetFakeAuthenticationOptions();
        // If no Users are configured, the response body is null.
        return Ok(fakeOptions.Users?.ToList());
    }

    [AllowAnonymous]
    [HttpGet("service-info")]
    public GetServiceInfoResponse GetServiceInfo()
    {
        return new GetServiceInfoResponse();
    }

    [HttpPost("change-password")]
    public async Task<IActionResult> ChangePassword([FromBody] ChangePasswordRequest request)
    {
        var user = HttpContext.GetV4User(false);
        // SSPI (Windows) accounts are rejected with 400; for others, a false result from
        // ChangePassword becomes a 500 Problem.
        if (user.IsWindowsUser)
        {
            logger.LogError($"{user} SSPI-Users are not supported.");
            return BadRequest($"{user} SSPI-Users are not supported.");
        }

        if (await authenticationManager.ChangePassword(user, user.UserName, request.CurrentPassword,
              request.NewPassword)) return Ok();
        return Problem();
    }

    /// <summary>
    /// Called by other Services/Apps when we need to change to password under administrative rights.
    /// </summary>
    [HttpPost("change-password-admin")]
    public async Task<ActionResult> ChangePasswordAdmin([FromBody] ChangePasswordAdminRequest request)
    {
        // The permission check runs first; an unknown UserId gives 404, otherwise the new password
        // is hashed with PasswordHash.CreateHash and saved.
        CheckPermission();
        var userModel = ctx.Users.FirstOrDefault(u => u.UserId == request.UserId);
        if (userModel == null) return NotFound();
        userModel.PasswordHash = PasswordHash.CreateHash(request.NewPassword);
        await ctx.SaveChangesAsync();
        return Ok();
    }

    private bool ValidateToken(string token)
    {
        try
        {
            // The audience is not checked, while the issuer and lifetime are; a null validation
            // result counts as invalid.
            var dataServiceOptionsConfiguration = new JalbenoDataServiceOptionsConfiguration();
            dataServiceOptionsConfiguration.ValidateAudience = false;
            dataServiceOptionsConfiguration.ValidateIssuer = true;
            dataServiceOptionsConfiguration.ValidateLifetime = true;
            dataServiceOptionsConfiguration.ForwardUserCredentials = true;

            var validator = new JalbenoDataServiceTokenValidator(new JalbenoDataServiceOptions(dataServiceOptionsConfiguration));
            var validationResult = validator.ValidateToken(token);
            return validationResult != null;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Validating token failed.");
            return false;
        }
    }

    [AllowAnonymous]
    [HttpPost("request-password-reset-token")]
    public async Task<IActionResult> GeneratePasswordResetTokenAndSendMail(
        [FromBody] GeneratePasswordResetCodeAndSendMailRequest request)
    {
        // Only contact data whose medium is mail is loaded, so GetPrimaryEmail chooses among mail
        // entries; a missing user, person or address returns the same Ok as a successful send.
        var user = await ctx.Users.Include(n => n.Person).ThenInclude(n => n.PersonContactData.Where(n => n.CommunicationType.Medium == DataTypes.Enums.KomTyp.kMail))
            .FirstOrDefaultAsync(n => n.UserName == request.UserName);
        if (user == null || user.Person == null || user.Person.GetPrimaryEmail() == null) return Ok();
        var email = user.Person.GetPrimaryEmail()?.DataValue;
        if (string.IsNullOrEmpty(email)) return Ok();

        // A failed result returns 400 with the manager's message.
        var result = await authenticationManager.GeneratePasswordResetTokenAndSendMail(ctx, user, email, false);
        if (result.Success) return Ok();
        return BadRequest(result.Message);
    }

    [AllowAnonymous]
    [HttpPost("change-password-with-token")]
    public async Task<IActionResult> SetPasswordByToken([FromBody] SetPasswordByTokenResponseRequest request)
    {
        // Both values must be non-empty; a false result from ChangePasswordByToken returns 400
        // without a message.
        if (string.IsNullOrEmpty(request.Token)) return BadRequest("Kein Token angegeben!");
        if (string.IsNullOrEmpty(request.Password)) return BadRequest("Kein Passwort angegeben!");
        if (await authenticationManager.ChangePasswordByToken(request.Token, request.Password)) return Ok();
        return BadRequest();
    }

    [HttpPost("add-license")]
    public async Task<ActionResult> AddLicense([FromBody] JalbenoProduct product)
    {
        var userId = HttpContext.GetCurrentUserId();

        // Each call adds one V4Extended license row for the product to the current user, using the
        // id's Val.
        ctx.UserLicenses.Add(new UserLicense { UserId = userId.Val, Product = product, LicenseType = JalbenoLicenseType.V4Extended });
        await ctx.SaveChangesAsync();
        return Ok(null);
    }

    [HttpPost("remove-license")]
    public async Task<ActionResult> RemoveLicense([FromBody] JalbenoProduct product)
    {
        if (!ModelState.IsValid) return BadRequest(ModelState);
        // None is rejected by throwing rather than by a 400.
        if (product == JalbenoProduct.None) throw new Exception("Invalid jalbeno product id");
        var userId = HttpContext.GetCurrentUserId();

        // SingleAsync throws if the current user's row is missing; only the first license with the
        // matching product is removed, and if none matches, the save has no changes and the
        // response is still 200.
        var userLicense = (await ctx.Users.Include(v=>v.Person).Include(v=>v.UserLicenses).SingleAsync(x => x.UserId == userId.Val)).UserLicenses.FirstOrDefault(v=>v.Product == product);
        if (userLicense != null) ctx.Remove(userLicense);
        await ctx.SaveChangesAsync();
        return Ok(null);
    }

    private bool ValidateWindowsCredentials(string username, string password)
    {
        var dest = username.Split('\\');
        if (dest.Length != 2)
        {
            logger.LogError("Windows User '{0}' is not in format domain\\user", username);
            return false;
        }

        try
        {
            using var tmpContext = new PrincipalContext(ContextType.Domain, dest[0]);
            if (!tmpContext.ValidateCredentials(dest[1], password))
            {
                logger.LogWarning(
                    "ValidateCredentials for Windows User '{0}' failed. (Invalid Username/Password)",
                    username);
                return false;
            }
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "ValidateCredentials for Windows User '{0}' failed with an error.",
                username);
            return false;
        }

        return true;
    }
}
