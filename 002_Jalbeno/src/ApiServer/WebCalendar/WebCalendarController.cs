/*
 * Serves the web calendar endpoints: it lists shared and personal calendar profiles, manages the
 * current user's personal profiles, and exports a profile's appointments as an iCalendar file.
 * Profile rows are loaded and saved through the data cache or the IWebCalendarService taken from
 * the request services. Personal profiles store their provider settings as an XML string, which
 * GetProfiles deserializes and the add and update actions rewrite. Export goes through
 * GetCalendarFile and GetCachedCalendarData. There, the bytes of profiles with no owning user are
 * kept in the shared IAppCache for five minutes, and personal profiles are rendered again on every
 * request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Absents;
using Absents.App.Handlers;
using LazyCache;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Core;
using Serilog.Context;
using Jalbeno.Core;
using Jalbeno.Core.Calendar;
using Jalbeno.Core.Export;
using Jalbeno.Data;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.WebCalendar;
using Jalbeno.Dispo.WebCalendar;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Shared.Contracts.WebCalendar;
using Giraffe;
using PersonalAppointmentsWebCalendarSettings = Jalbeno.Shared.Contracts.WebCalendar.PersonalAppointmentsWebCalendarSettings;
using WebCalendarProfile = Jalbeno.Shared.Contracts.WebCalendar.WebCalendarProfile;

namespace Jalbeno.ApiServer.WebCalendar
{
    /// <summary>
    /// Both route prefixes reach the same actions, so each action is reachable under
    /// api/web-calendar and under {lang}/WebCalendar.
    /// </summary>
    [Route("api/web-calendar")]
    [Route("{lang}/WebCalendar")]
    [ApiController]
    public class WebCalendarController : ControllerBase
    {
        /// <summary>
        /// These header names are dropped before request headers are logged; the case-insensitive
        /// comparer also matches spellings such as "cookie" or "AUTHORIZATION".
        /// </summary>
        private static readonly HashSet<string> SensitiveHeaders =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Authorization", "Cookie", "Proxy-Authorization" };

        private readonly ILogger<WebCalendarController> _logger;
        private readonly IConfiguration m_configuration;
        private readonly UserPermissions m_userPermissions;
        /// <summary>
        /// Holds rendered calendar bytes under keys built from profile id and calendar method;
        /// GetCachedCalendarData only adds entries for profiles without an owning user.
        /// </summary>
        private readonly IAppCache m_memoryCache;

        public WebCalendarController(ILogger<WebCalendarController> logger, IConfiguration configuration, UserPermissions userPermissions, IAppCache memoryCache)
        {
            _logger = logger;
            m_configuration = configuration;
            m_userPermissions = userPermissions;
            m_memoryCache = memoryCache;
        }


        /// <summary>
        /// Anonymous callers can reach this endpoint, but IsPersonalProfileEnabled answers false
        /// for any unauthenticated request.
        /// </summary>
        [HttpGet("can-add-personal-web-calendar-profile")]
        [AllowAnonymous]
        public async Task<ActionResult<bool>> CanAddPersonalCalender()
        {
            return IsPersonalProfileEnabled();
        }

        /// <summary>
        /// Returns true only when all four checks pass: the request is authenticated, a user
        /// resolves, that user has a person object, and a license exists for UserProducts.
        /// </summary>
        private bool IsPersonalProfileEnabled()
        {
            if (!HttpContext.User.Identity.IsAuthenticated)
                return false;

            var user = HttpContext.GetV4User();

            return user != null && user.PersObject != null &&
                   m_userPermissions.HasLicenseForProduct(JalbenoProductInfo.UserProducts);
        }

        [HttpGet("get-profiles")]
        [AllowAnonymous]
        public async Task<ActionResult<GetProfilesResponse>> GetProfiles()
        {
            var service = HttpContext.GetService<IWebCalendarService>();

            var currentUserId = HttpContext.TryGetCurrentUserId();
            // For an anonymous caller currentUserId is null, so owningUser stays null; it is only
            // used when personal profiles are enabled, which needs an authenticated user.
            var owningUser = currentUserId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(currentUserId.Value.Val);

            var linkBuilder = new LinkBuilder(Request, Url);
            // The WebCalendar configuration section is bound on each call and passed to the link
            // builder to produce every profile's links.
            var webCalendarSettings = m_configuration.GetSection("WebCalendar").Get<WebCalendarSettings>();

            // Settings are deserialized only when the provider id is
            // "PersonalAppointmentsWebCalendarProvider"; any other provider gets null Settings.
            // Deserialized values are copied field by field into the contract settings type.
            Func<ts_DataWebCalendarProfile, (WebCalendarProfile Profile, PersonalAppointmentsWebCalendarSettings Settings)> projectToProfiles = p =>
            {
                var settings = p.WebCalendarDataProvider == "PersonalAppointmentsWebCalendarProvider"
                    ? ts_Serialization.DeserializeFromXmlString<Jalbeno.Dispo.WebCalendar.PersonalAppointmentsWebCalendarSettings>(p.WebCalendarDataProviderSettings)
                    : null;

                var profile = new WebCalendarProfile
                {
                    Id = p.PublicProfileId,
                    Name = p.Name,
                    Description = p.Description,
                    WebCalendarProfileDataProviderId = p.WebCalendarDataProvider
                };

                var profileSettings = settings is null
                    ? null
                    : new PersonalAppointmentsWebCalendarSettings
                    {
                        IncludeAbsenceAppointments = settings.IncludeAbsenceAppointments,
                        IncludeCastAppointments = settings.IncludeCastAppointments,
                        IncludeTravelAppointments = settings.IncludeTravelAppointments,
                        IncludeDutyRosterAppointments = settings.IncludeDutyRosterAppointments,
                        DaysOffsetInFuture = settings.DaysOffsetInFuture,
                        DaysOffsetInPast = settings.DaysOffsetInPast
                    };

                return (profile, profileSettings);
            };

            // Each DTO gets its webcal, webcals, external and internal links from the link
            // builder. AllowEditAndDelete is set to true for every DTO, shared ones included.
            Func<(WebCalendarProfile Profile, PersonalAppointmentsWebCalendarSettings Settings), WebCalendarProfileDto> projectToDtos = p =>
            {
                var linkData = linkBuilder.GetWebCalendarLinkData(p.Profile, webCalendarSettings);
                return new WebCalendarProfileDto
                {
                    Id = p.Profile.Id,
                    Name = p.Profile.Name,
                    Description = p.Profile.Description,
                    AllowEditAndDelete = true,
                    WebcalLink = linkData.WebcalLink,
                    WebcalsLink = linkData.WebcalsLink,
                    ExternalLink = linkData.ExternalLink,
                    InternalLink = linkData.InternalLink,
                    Settings = p.Settings
                };
            };

            var response = new GetProfilesResponse
            {
                SharedProfiles = service.GetPublicProfiles().Select(projectToProfiles).Select(projectToDtos).ToList()
            };

            // Personal profiles are loaded only when IsPersonalProfileEnabled holds; otherwise the
            // response carries an empty sequence rather than null.
            response.PersonalProfiles = IsPersonalProfileEnabled()
                ? service.GetPersonalProfiles(owningUser).Select(projectToProfiles).Select(projectToDtos).ToList()
                : Enumerable.Empty<WebCalendarProfileDto>();

            return response;
        }

        /// <summary>
        /// Only registered providers flagged IsPersonal are returned, mapped to the contract type
        /// with id, name, description and version.
        /// </summary>
        [HttpGet("get-profile-data-providers")]
        public WebCalendarProfileDataProvider[] GetPersonalWebCalendarProfileDataProviders()
        {
            var providerManager = HttpContext.GetService<WebCalendarDataProviderManager>();

            var webCalendarProviders = providerManager.GetRegisteredProviders();
            var personalWebCalendarProfileDataProviders = webCalendarProviders.Where(p => p.IsPersonal);

            var result = personalWebCalendarProfileDataProviders.Select(p => new WebCalendarProfileDataProvider()
            {
                Id = p.Id, Name = p.Name, Description = p.Description, Version = p.Version
            }).ToArray();

            return result;
        }

        /// <summary>
        /// Never returns null. When no bytes come back, for example for an unknown profile id, an
        /// empty stream is returned, so Export still sends a calendar file with zero bytes.
        /// </summary>
        private Stream GetCalendarFile(Guid profileId, CalendarMethod calendarMethod, bool forceRefresh = false)
        {
            var cachedCalendarData = GetCachedCalendarData(profileId, calendarMethod, forceRefresh);

            if (cachedCalendarData != null)
            { 
                _logger.LogInformation("Web-Cal: Returned {profileGuid} ({resultLength} bytes)", profileId, cachedCalendarData.Length);
                return new MemoryStream(cachedCalendarData);
            }
            else
            {
                _logger.LogWarning("Web-Cal: {profileGuid} is empty", profileId);
                return new MemoryStream();
            }
        }

        /// <summary>
        /// Open to anonymous callers; the profile GUID in the URL is the only key. The optional
        /// name segment only sets the download file name.
        /// </summary>
        [HttpGet("export/{id}")]
        [HttpGet("export/{id}/{name}")]
        [AllowAnonymous]
        public ActionResult Export(string id, string? name = null, bool forceRefresh = false)
        {
            // An id that does not parse as a GUID ends in an empty result. The warning is logged
            // with the request headers, minus the sensitive ones.
            if (!Guid.TryParse(id, out var profileId))
            {
                using (LogContext.PushProperty("Headers", GetLoggableHeaders()))
                {
                    _logger.LogWarning("Web-Cal: {id} is a invalid Guid ", id);
                }

                return new EmptyResult();
            }

            // The Headers property is pushed onto the Serilog log context only for the scope of
            // this debug entry.
            using (LogContext.PushProperty("Headers", GetLoggableHeaders()))
            {
                _logger.LogDebug("Web-Cal:Handle Id {id}, name {name}, forceRefresh {forceRefresh}", id, name, forceRefresh);
            }
            
            // Export always asks for CalendarMethod.Unknown, so every exported file shares the
            // same cache key suffix.
            var stream = GetCalendarFile(profileId, CalendarMethod.Unknown, forceRefresh);

            // Without a name the file is called "basic.ics"; a supplied name is passed through
            // GetSafeFileName first.
            name = string.IsNullOrEmpty(name) ? "basic.ics" : ts_FileTools.GetSafeFileName(name);

            return File(stream, "text/calendar; charset=UTF-8", name);
        }

        [HttpGet("add-personal-web-calendar-profile-defaults")]
        public AddCalendarProfile GetDefault()
        {
            var user = HttpContext.GetV4User();

            if (user.PersObject == null)
                return null;

            var person = user.PersObject;

            // Only contracts whose period contains today count. Example: a person whose current
            // contract is owned by a Dienstplan-module group gets duty roster on and absences and
            // casts off, unless another current contract is artistic, which turns absences and
            // casts back on.
            var isDutyRosterContract = person.Contracts.Any(n =>
                n.Period.ContainsDate(DateTime.Today) && n.OwnerGroup.Modul == ts_Module.Dienstplan);
            // A person with no current duty roster contract gets absences and casts on whether or
            // not they are artistic; travel is always off in the defaults.
            var isArtisticContract = person.Contracts.Any(n => n.Period.ContainsDate(DateTime.Today) && n.OwnerGroup.IsArtistic);

            return new AddCalendarProfile
            {
                Profile = new WebCalendarProfile() { Id = Guid.Empty,
                    Description = "", WebCalendarProfileDataProviderId = "", Name = "Termine von " + person.ToString("N") },
                Settings = new PersonalAppointmentsWebCalendarSettings()
                {
                    IncludeDutyRosterAppointments = isDutyRosterContract,
                    IncludeTravelAppointments =  false,
                    IncludeAbsenceAppointments = !isDutyRosterContract | isArtisticContract,
                    IncludeCastAppointments = !isDutyRosterContract | isArtisticContract
                    
                }
            };
        }

        /// <summary>
        /// Creates a new personal profile owned by the current user and returns its newly generated
        /// public id.
        /// </summary>
        [HttpPost("add-personal-web-calendar-profile")]
        public ActionResult<Guid> AddPersonalWebCalendarProfile(AddCalendarProfile webCalendarProfile)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            var user = HttpContext.GetV4User();

            var wcprofile = webCalendarProfile.Profile;
            var wcsettings = webCalendarProfile.Settings;

            var profile = ts_evt.DataCache.GetDataNew<ts_DataWebCalendarProfile_C, ts_DataWebCalendarProfile>();

            // An empty description is built from the included appointment types in fixed order.
            // Example: absences and travel give "Abwesenheiten, Reisen"; no types give an empty
            // string.
            if (string.IsNullOrEmpty(wcprofile.Description))
            {
                var descriptionSegments = new List<string>();

                if (wcsettings.IncludeAbsenceAppointments)
                    descriptionSegments.Add("Abwesenheiten");
                if (wcsettings.IncludeCastAppointments)
                    descriptionSegments.Add("Besetzungen");
                if (wcsettings.IncludeDutyRosterAppointments)
                    descriptionSegments.Add("Dienstplan");
                if (wcsettings.IncludeTravelAppointments)
                    descriptionSegments.Add("Reisen");
                    
                profile.Description = string.Join(", ", descriptionSegments);
            }
            else
            {
                profile.Description = wcprofile.Description;
            }

            profile.Name = wcprofile.Name;
            // The returned public id is the value later used by Export and by the delete and
            // update actions to find this profile.
            profile.PublicProfileId = Guid.NewGuid();
            profile.OwningUser = user;
            // The fixed provider id is what makes GetProfiles deserialize this profile's settings.
            profile.WebCalendarDataProvider = "PersonalAppointmentsWebCalendarProvider";

            var settings =
                new PersonalAppointmentsWebCalendarSettings()
                {
                    DaysOffsetInFuture = wcsettings.DaysOffsetInFuture,
                    DaysOffsetInPast = wcsettings.DaysOffsetInPast,
                    IncludeAbsenceAppointments = wcsettings.IncludeAbsenceAppointments,
                    IncludeCastAppointments = wcsettings.IncludeCastAppointments,
                    IncludeDutyRosterAppointments = wcsettings.IncludeDutyRosterAppointments,
                    IncludeTravelAppointments = wcsettings.IncludeTravelAppointments
                };

            // Settings are stored as an XML string on the profile row, the same format GetProfiles
            // reads back.
            profile.WebCalendarDataProviderSettings = ts_Serialization.SerializeToXmlString(settings);

            profile.Save();

            return profile.PublicProfileId;
        }

        [HttpPost("delete-personal-web-calendar-profile")]
        public ActionResult DeletePersonalWebCalendarProfile([FromBody] Guid id)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            _logger.LogInformation("Delete profile {id}", id);
            var user = HttpContext.GetV4User();

            var service = GetService();

            var profile = service.GetProfile(id);

            // A profile owned by another user is answered with the same "not found" exception as a
            // missing one.
            if (profile == null || profile.OwningUser != user)
                throw new Exception("Webkalender konnte nicht gefunden werden.");

            if (profile.OwningUser != user)
                throw new Exception("Du bist nicht Owner dieses Profils.");
            
            service.DeleteProfile(profile);

            return Ok(null);
        }

        /// <summary>
        /// Rewrites name, description and settings of an existing profile owned by the caller; the
        /// provider id and public id stay unchanged.
        /// </summary>
        [HttpPost("update-personal-web-calendar-profile")]
        public void UpdatePersonalWebCalendarProfile([FromBody] UpdateCalendarProfile request)
        {
            var wcprofiletocheck = request.Profile;
            var wcprofile = request.Profile;
            var wcsettings = request.Settings;
            var user = HttpContext.GetV4User();

            var service = GetService();
            var profile = service.GetProfile(wcprofiletocheck.Id);

            if (profile == null)
                throw new Exception("Unbekannter Webkalender oder kein Zugriff.");
            if (profile.OwningUser != user)
                throw new Exception("Nicht erlaubt.");

            profile.Name = wcprofile.Name;
            profile.Description = wcprofile.Description;

            // The stored settings are replaced as a whole from the request, not merged with the
            // previous values.
            var settings =
                new PersonalAppointmentsWebCalendarSettings()
                {
                    DaysOffsetInFuture = wcsettings.DaysOffsetInFuture,
                    DaysOffsetInPast = wcsettings.DaysOffsetInPast,
                    IncludeAbsenceAppointments = wcsettings.IncludeAbsenceAppointments,
                    IncludeCastAppointments = wcsettings.IncludeCastAppointments,
                    IncludeDutyRosterAppointments = wcsettings.IncludeDutyRosterAppointments,
                    IncludeTravelAppointments = wcsettings.IncludeTravelAppointments
                };

            profile.WebCalendarDataProviderSettings = ts_Serialization.SerializeToXmlString(settings);

            service.SaveProfile(profile);
        }

        /// <summary>
        /// Returns the calendar bytes from the cache or freshly rendered, or null when the profile
        /// id is not in the database.
        /// </summary>
        [CanBeNull]
        private byte[] GetCachedCalendarData(Guid profileId, CalendarMethod calendarMethod, bool forceRefresh = false)
        {
            // The G format yields the enum member name, so an export call produces a key of the
            // form "<profile guid>_Unknown".
            var cacheKey = $"{profileId}_{calendarMethod:G}";
            // With forceRefresh the cached entry is removed and the cache lookup skipped, so the
            // data is rendered again below; for personal profiles this only removes the entry.
            if (forceRefresh)
            {
                m_memoryCache.Remove(cacheKey);
            }
            else
            {
                var calendarDataFromCache = m_memoryCache.Get<byte[]>(cacheKey);

                if (calendarDataFromCache != null)
                {
                    _logger.LogDebug("Web-Cal:{cacheKey} was found in cache", cacheKey);
                    return calendarDataFromCache;
                }
            }

            var calendarService = GetService();
            var profile = calendarService.GetProfile(profileId);

            if (profile == null)
            {
                _logger.LogWarning("Web-Cal: ProfileId {profileId} not found in database", profileId);
                return null;
            }

            // Rendering is wrapped in a delegate so the cache can run it only on a miss, while the
            // personal path runs it directly.
            var factory = new Func<byte[]>((
                () => CreateCalendarFile(calendarService, profile, calendarMethod)
                ));

            // Profiles without an owning user are shared, so their bytes are cached with an
            // absolute expiry five minutes from now. Personal profiles skip the cache and are
            // exported on every request.
            if (!profile.OwningUserId.HasValue)
            {
                _logger.LogInformation("Web-Cal: Use 'GetOrAdd' from cache. Profile {profileName}, cacheKey {cacheKey}",
                    profile.Name, cacheKey);
                m_memoryCache.GetOrAdd(cacheKey, factory, DateTime.Now.AddMinutes(5));
                return m_memoryCache.GetOrAdd(cacheKey, factory, DateTime.Now.AddMinutes(5));
            }
            else
            {
                _logger.LogInformation("Web-Cal: Invoke userProfile {profileName} direct (userId {owningUserId})",
                    profile.Name, profile.OwningUserId);
            }
            
            return factory();

        }

        /// <summary>
        /// The service writes the export into a memory stream, and ToArray copies its contents out
        /// before the stream is disposed.
        /// </summary>
        [CanBeNull]
        private byte[] CreateCalendarFile(IWebCalendarService calendarService, ts_DataWebCalendarProfile profile, CalendarMethod calendarMethod)
        {
            using (var stream = new MemoryStream())
            {
                calendarService.ExportAppointments(profile, stream, calendarMethod);

                var result = stream.ToArray();
                _logger.LogInformation("Web-Cal: Created Profile {profileName}, Id {profileId}, {resultLength} bytes", profile.Name,
                    profile.PublicProfileId, result.Length);
                return result;
            }
        }

        private IWebCalendarService GetService()
        {
            return HttpContext.GetService<IWebCalendarService>();
        }

        /// <summary>
        /// Values of a header that occurs more than once are joined by StringValues.ToString into
        /// one comma-separated string per header name.
        /// </summary>
        private Dictionary<string, string> GetLoggableHeaders()
        {
            return Request.Headers
                .Where(h => !SensitiveHeaders.Contains(h.Key))
                .ToDictionary(h => h.Key, h => h.Value.ToString());
        }
    }
}
