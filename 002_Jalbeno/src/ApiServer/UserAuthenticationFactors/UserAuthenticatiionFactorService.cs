/*
 * Manages each user's second-factor records through the EF context: listing, creating them with a
 * random Base32 secret, setting an inactive date, confirming and deleting. The allowed factor
 * types are read from global settings on every call, and they gate listings, creation and code
 * validation. Authenticator apps are enrolled through an otpauth URI built from the stored secret,
 * while email factors are sent a code with a 300-second step. A factor starts unconfirmed, and its
 * first successful ValidateCodeAsync call sets ConfirmedAt, so it then appears in default listings
 * and no longer yields a URI.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using OtpNet;
using Jalbeno.ApiServer.Properties;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Mailing;
using Jalbeno.Shared.Contracts.Settings;

namespace Jalbeno.ApiServer.UserAuthenticationFactors; 

public class UserAuthenticatiionFactorService
{
    private readonly JalbenoContext _context;
    private readonly MailingService _smtpMailingService;
    private readonly ISettingsService _settingsService;
    /// <summary>
    /// Step in seconds for email codes, fixed at 300 in the constructor, so the mail body reports
    /// 300 / 60 = 5 minutes.
    /// </summary>
    private readonly int _emailTimeStep;

    public UserAuthenticatiionFactorService(
        JalbenoContext ctx,
        MailingService smtpMailingService,
        ISettingsService settingsService)
    {
        _context = ctx;
        _smtpMailingService = smtpMailingService;
        _settingsService = settingsService;
        _emailTimeStep = 300;
    }

    /// <summary>
    /// Reads the stored AuthenticationFactorSettings, or a new default, and keeps only the types
    /// flagged true; a map with Email true and another type false yields just Email.
    /// </summary>
    public List<AuthenticationFactorType> GetAllowedAuthenticationFactorTypes()
    {
        return _settingsService
            .GetGlobalSettingOrNew<AuthenticationFactorSettings>()
            .AllowedAuthenticationFactors
            .Where(v => v.Value)
            .Select(v => v.Key)
            .ToList();
    }

    public async Task<List<UserAuthenticationFactorDto>> GetUserAuthenticationFactorsAsync(
        int userId,
        bool includeInactive = false,
        bool includeUnvalidated = false,
        bool includeNotALlowedAuthenticationTypes = false)
    {
        var allowedAuthTypes = GetAllowedAuthenticationFactorTypes();

        // By default a factor must belong to the user, be of an allowed type, have no inactive
        // date or one still in the future, and be confirmed; each flag lifts one of these
        // conditions.
        var query = _context.UserAuthenticationFactors
            .Where(v =>
                (v.UserId == userId) &&
                (includeNotALlowedAuthenticationTypes || allowedAuthTypes.Contains(v.AuthenticationFactorType)) &&
                (includeInactive || !v.InactiveDate.HasValue || v.InactiveDate > DateTime.Now) &&
                (includeUnvalidated || v.ConfirmedAt.HasValue));


        return await MapUserAuthenticationFactorToDto(query).ToListAsync();
    }

    /// <summary>
    /// Applies no user, type or activity filter, and FirstAsync throws when no factor has this id.
    /// </summary>
    public async Task<UserAuthenticationFactorDto> GetUserAuthenticationFactorDtoAsync(int userAuthenticationFactorId)
    {
        var query = _context.UserAuthenticationFactors;


        return await MapUserAuthenticationFactorToDto(query)
            .FirstAsync(v => v.UserAuthenticationFactorId == userAuthenticationFactorId);
    }

    /// <summary>
    /// FindAsync returns an entity the context already tracks before querying the database, and
    /// null when no row matches.
    /// </summary>
    private async Task<UserAuthenticationFactor> GetUserAuthenticationFactorAsync(int userAuthenticationFactorId)
    {
        return await _context
            .UserAuthenticationFactors
            .FindAsync(userAuthenticationFactorId);
    }

    /// <summary>
    /// The projection runs inside the query, so only these columns are read; SecretKey is not part
    /// of it and does not leave through the DTOs.
    /// </summary>
    private IQueryable<UserAuthenticationFactorDto> MapUserAuthenticationFactorToDto(
        IQueryable<UserAuthenticationFactor> query)
    {
        return query.Select(v => new UserAuthenticationFactorDto
        {
            UserAuthenticationFactorId = v.UserAuthenticationFactorId,
            UserId = v.UserId,
            AuthenticationFactorType = v.AuthenticationFactorType,
            Name = v.Name,
            ContactValue = v.ContactValue,
            ConfirmedAt = v.ConfirmedAt,
            InactiveDate = v.InactiveDate,
        });
    }

    /// <summary>
    /// New factors have no ConfirmedAt, so they count as unvalidated until a code is verified;
    /// email factors take their address as display name, and the generated id is available only
    /// after SaveChangesAsync.
    /// </summary>
    public async Task<int> CreateUserAuthenticationFactorAsync(UserAuthenticationFactorDto dto)
    {
        var allowedAuthTypes = GetAllowedAuthenticationFactorTypes();
        if (!allowedAuthTypes.Contains(dto.AuthenticationFactorType))
        {
            throw new BadRequestException("AuthenticationType not allowed");
        }

        var userAuthenticationFactor = new UserAuthenticationFactor
        {
            UserId = dto.UserId,
            AuthenticationFactorType = dto.AuthenticationFactorType,
            Name = dto.AuthenticationFactorType == AuthenticationFactorType.Email
                ? dto.ContactValue
                : dto.Name,
            ContactValue = dto.ContactValue,
            SecretKey = GenerateSecretKey(),
        };

        _context.Add(userAuthenticationFactor);

        await _context.SaveChangesAsync();

        return userAuthenticationFactor.UserAuthenticationFactorId;
    }

    /// <summary>
    /// Null clears the date and reactivates the factor, and a future date keeps it active until
    /// that moment, matching the listing filter.
    /// </summary>
    public async Task SetUserAutehnticationFactorInactivDateAsync(int userAuthenticationFactorId, DateTime? dateTime)
    {
        var uaf = await GetUserAuthenticationFactorAsync(userAuthenticationFactorId);

        uaf.InactiveDate = dateTime;
        _context.Update(uaf);
        await _context.SaveChangesAsync();
    }

    /// <summary>
    /// The entity is tracked after FindAsync, so SaveChangesAsync persists ConfirmedAt without an
    /// explicit Update.
    /// </summary>
    private async Task SetUserAuthenticationFactorValidatedAsync(int userAuthenticationFactorId)
    {
        var uaf = await GetUserAuthenticationFactorAsync(userAuthenticationFactorId);

        uaf.ConfirmedAt = DateTime.Now;

        await _context.SaveChangesAsync();
    }

    private string GenerateSecretKey()
    {
        // 160 bit size
        return Base32Encoding.ToString(KeyGeneration.GenerateRandomKey(20));
    }

    /// <summary>
    /// The label is "issuer-name:userName" with each part escaped; the Base32 secret needs no
    /// escaping.
    /// </summary>
    public async Task<string> GenerateAuthenticatorAppUriAsync(int userAuthenticationFactorId, string userName, string issuer)
    {
        var userAuthenticationFactor = await GetUserAuthenticationFactorAsync(userAuthenticationFactorId);
        // After confirmation the secret is no longer handed out.
        if (userAuthenticationFactor.ConfirmedAt.HasValue)
        {
            throw new BadRequestException("Der Faktor wurde bereits registriert");
        }
        return $"otpauth://totp/{Uri.EscapeDataString(issuer + "-" + userAuthenticationFactor.Name)}:{Uri.EscapeDataString(userName)}?secret={userAuthenticationFactor.SecretKey}&issuer={Uri.EscapeDataString(issuer)}";
    }
    
    public async Task<bool> ValidateCodeAsync(int userAuthenticationFactorId, string code)
    {
        var uaf = await GetUserAuthenticationFactorAsync(userAuthenticationFactorId);

        var allowedAuthTypes = GetAllowedAuthenticationFactorTypes();
        if (!allowedAuthTypes.Contains(uaf.AuthenticationFactorType))
        {
            throw new BadRequestException("AuthenticationType not allowed");
        }

        // A null InactiveDate makes this comparison false, so factors without a date pass.
        if (uaf.InactiveDate < DateTime.Now)
        {
            throw new BadRequestException("Der Faktor ist deaktiviert");
        }
        
        var bytes = Base32Encoding.ToBytes(uaf.SecretKey);

        // Email codes use the 300-second step, matching SendTotpCodeAsync; other types use the
        // Otp.NET default step.
        var totp = uaf.AuthenticationFactorType == AuthenticationFactorType.Email
            ? new Totp(bytes, _emailTimeStep)
            : new Totp(bytes);

        var verified = totp.VerifyTotp(code, out long timeStepMatched);

        // Only the first success stamps ConfirmedAt, so later logins keep the original
        // confirmation time.
        if (verified && !uaf.ConfirmedAt.HasValue)
            await SetUserAuthenticationFactorValidatedAsync(userAuthenticationFactorId);
        return verified;
    }


    public async Task<bool> AnyUserAuthenticationFactorIsConfiguredAsync(int userId)
    {
        // Uses the default filters, so only active, confirmed factors of allowed types count.
        var factors = await GetUserAuthenticationFactorsAsync(userId);
        return factors.Count > 0;
    }

    public async Task SendTotpCodeAsync(int userAuthenticationFactorId, string language)
    {
        var uaf = await GetUserAuthenticationFactorAsync(userAuthenticationFactorId);
        // Resources.Culture is static, so this choice applies to every later resource lookup, not
        // only this mail.
        Resources.Culture = new CultureInfo(language);
        switch (uaf.AuthenticationFactorType)
        {
            case AuthenticationFactorType.Email:
                // The code is computed now with the same 300-second step that ValidateCodeAsync
                // uses, so it verifies until the current time window ends.
                await _smtpMailingService.SendEmail(
                    uaf.ContactValue,
                    Resources.UserAuthenticationService_SendTotpCode_MailSubject,
                    string.Format(
                        Resources.UserAuthenticationService_SendTotpCode_MailBody,
                        GenerateTotpCode(uaf.SecretKey, _emailTimeStep), _emailTimeStep / 60));
                break;
            // Only email factors can be sent a code; any other type is rejected.
            default:
                throw new BadRequestException($"Für den Faktor {uaf.AuthenticationFactorType} kann kein Code versendet werden");
        }
    }

    /// <summary>
    /// The step must equal the one used when verifying, or the computed code falls in a different
    /// time window.
    /// </summary>
    private string GenerateTotpCode(string secretKey, int step)
    {
        var bytes = Base32Encoding.ToBytes(secretKey);

        var totp = new Totp(bytes, step);
        return totp.ComputeTotp(DateTime.UtcNow);
    }


    public async Task DeleteUserAuthenticationFactorAsync(int userAuthenticationFactorId)
    {
        var entity = await GetUserAuthenticationFactorAsync(userAuthenticationFactorId);
        // The row is removed outright rather than marked inactive.
        _context.Remove(entity);
        await _context.SaveChangesAsync();
    }
}
