/*
 * Both Authenticate overloads run the same FindUser check against the context; one returns the
 * cached legacy user record, the other the database user after logging the sign-in. Claims come
 * from the user alone, or, when looked up by id, with a licence claim for each product that both
 * the user and a valid licence entry hold. Passwords change either with the current password or
 * with a random token that GeneratePasswordResetTokenAndSendMail stores and mails as a link and
 * ChangePasswordByToken consumes and clears.
 */
using System.Security.Claims;
using System.Security.Cryptography;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Core.AppServer;
using Jalbeno.Core.License;
using Jalbeno.Core.Security;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework;
using Jalbeno.Mailing;

namespace Jalbeno.Security;

/// <summary>
/// Signs users of the web and the external API in against the Users table (name and password hash) and
/// makes the claims the cookie carries: the user id, the name and the licences of the user that the
/// verified licence holds.
/// </summary>
public class WebAuthenticationManager
{
    private readonly JalbenoContext _ctx;
    private readonly LicenseData _license;
    private readonly MailingService _mailing;
    private readonly AppServerCoreSettingsService _appSettings;
    private readonly ILogger<WebAuthenticationManager> _logger;

    public WebAuthenticationManager(JalbenoContext ctx, LicenseData license, MailingService mailing,
        AppServerCoreSettingsService appSettings, ILogger<WebAuthenticationManager> logger)
    {
        _ctx = ctx;
        _license = license;
        _mailing = mailing;
        _appSettings = appSettings;
        _logger = logger;
    }

    /// <summary>The legacy user of a valid name and password; throws when they are refused.</summary>
    public ts_DataUser Authenticate(string userName, string password)
    {
        // FindUser throws on a refused name or password, so the cache is consulted only for an
        // accepted user.
        var user = FindUser(userName, password);
        return ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(user.UserId)
               ?? throw new UnauthorizedAccessException($"{userName}: user not found");
    }

    public Task<User> Authenticate(string userName, string password, string ipAddress)
    {
        // Runs synchronously and hands back a completed task; the IP address serves only the log
        // entry.
        var user = FindUser(userName, password);
        _logger.LogInformation("{UserName} signed in from {IpAddress}", userName, ipAddress);
        return Task.FromResult(user);
    }

    /// <summary>
    /// Also used by the API key handler, which signs callers in with just these two claims and no
    /// licence claims.
    /// </summary>
    public static List<Claim> GetClaimsForUser(User user) =>
    [
        new Claim(ClaimTypes.NameIdentifier, user.UserId.ToString()),
        new Claim(ClaimTypes.Name, user.UserName),
    ];

    public async Task<List<Claim>> GetClaimsForUser(int userId)
    {
        // SingleAsync throws when no user has this id; the licences are loaded for the product
        // check below.
        var user = await _ctx.Users.Include(u => u.UserLicenses).SingleAsync(u => u.UserId == userId);
        var claims = GetClaimsForUser(user);
        // A missing licence list counts as empty, and expired or unknown products are dropped.
        var licensed = (_license.ProductLicenses ?? []).Where(l => !l.IsExpired && !l.IsUnknownProduct).Select(l => l.Product).ToHashSet();
        // Example: with product A valid and B expired in the licence, a user holding A twice and B
        // once gets one licence claim, for A.
        foreach (var product in user.UserLicenses.Select(l => l.Product).Distinct().Where(licensed.Contains))
            claims.AddLicense(product);
        return claims;
    }

    /// <summary>
    /// Only writes a log entry; nothing else happens on sign-out here.
    /// </summary>
    public void Logout(int userId)
    {
        _logger.LogInformation("User {UserId} signed out", userId);
    }

    public async Task<bool> ChangePassword(ts_DataUser user, string userName, string currentPassword, string newPassword)
    {
        // The user must match both the legacy record's id and the given name, or the change is
        // refused.
        var dbUser = await _ctx.Users.SingleOrDefaultAsync(u => u.UserId == user.UserID && u.UserName == userName);
        // Every refusal returns false instead of throwing, so the caller cannot tell which check
        // failed.
        if (dbUser == null || string.IsNullOrEmpty(newPassword) || !PasswordHash.ValidatePassword(currentPassword, dbUser.PasswordHash))
            return false;
        dbUser.PasswordHash = PasswordHash.CreateHash(newPassword);
        await _ctx.SaveChangesAsync();
        return true;
    }

    /// <summary>Stores a one-time token with the user and mails the link that sets a password with it.</summary>
    public async Task<OperationResult> GeneratePasswordResetTokenAndSendMail(JalbenoContext ctx, User user, string email, bool newUser)
    {
        // Without a base URL no token is stored and no mail is sent.
        var baseUrl = _appSettings.GetBaseUrlOrNull();
        if (baseUrl == null)
            return OperationResult.Failed("Die Basis-URL (Web/BaseUrl) ist nicht eingestellt.");

        // 32 random bytes give a 64-character uppercase hex token.
        user.ResetPasswordToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
        // Saved through the passed context, which must be the one tracking the user; the token is
        // stored before sending, so it stays valid when the mail fails.
        await ctx.SaveChangesAsync();

        // A trailing slash on the base URL is trimmed to avoid a double slash; new users get the
        // initial-password page, others the reset page.
        var link = $"{baseUrl.TrimEnd('/')}/{(newUser ? "set-initial-password" : "reset-password")}?token={user.ResetPasswordToken}";
        var subject = newUser ? "Ihr Zugang zu Jalbeno" : "Passwort zurücksetzen";
        var body = $"Hallo {user.UserName},<br/><br/>über diesen Link setzen Sie Ihr Passwort: <a href=\"{link}\">{link}</a>";
        try
        {
            await _mailing.SendEmail(email, subject, body);
            return OperationResult.Succeeded();
        }
        catch (Exception e)
        {
            // The failure is logged and returned rather than thrown.
            _logger.LogError(e, "Sending the password mail to {UserName} failed", user.UserName);
            return OperationResult.Failed(e);
        }
    }

    public async Task<bool> ChangePasswordByToken(string token, string password)
    {
        // Empty input is refused before the lookup, so a cleared null token can never be matched.
        if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(password)) return false;
        // SingleOrDefault throws if two users hold the same token.
        var user = await _ctx.Users.SingleOrDefaultAsync(u => u.ResetPasswordToken == token);
        if (user == null) return false;
        user.PasswordHash = PasswordHash.CreateHash(password);
        // Clearing the token lets each mailed link set a password only once.
        user.ResetPasswordToken = null;
        await _ctx.SaveChangesAsync();
        return true;
    }

    /// <summary>An active user (not a group or role) whose password matches; Windows accounts sign in elsewhere.</summary>
    private User FindUser(string userName, string password)
    {
        // SingleOrDefault throws if two users share the name.
        var user = _ctx.Users.SingleOrDefault(u => u.UserName == userName);
        // Every refusal gives the same message, so it does not reveal whether the name exists; a
        // null password is checked as empty.
        if (user == null || user.IsInactive || user.IsUserGroup || user.IsDatabaseRole || user.IsIntegratedSecurity
            || string.IsNullOrEmpty(user.PasswordHash) || !PasswordHash.ValidatePassword(password ?? string.Empty, user.PasswordHash))
            throw new UnauthorizedAccessException("Benutzername oder Passwort ist falsch.");
        return user;
    }
}
