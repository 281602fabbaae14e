/*
 * Exposes plan endpoints under api/plans, both reachable anonymously. get-available-plans lists
 * plans that their permissions publish on the web, merged per plan, and anonymous callers see only
 * the public ones. export parses start and end as absolute dates or as day offsets from today,
 * takes the user from the request claims and hands off to PlanBuilder, which enforces permissions
 * and returns the file. DocumentFile carries the built stream and its name between them.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Jalbeno.Core.Documents;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Production;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Authentication;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;
using Jalbeno.Web;

namespace Jalbeno.ApiServer.SchedulePlans
{
    public class DocumentFile
    {
        public string FileName { get; set; }

        public MemoryStream FileByteStream { get; set; }
    }

    [ApiController]
    [Route("api/plans")]
    public class PlansController : ControllerBase
    {
        private ILoggerFactory _loggerFactory;

        public PlansController(
            Data.JalbenoContext ctx,
            ILoggerFactory loggerFactory,
            ILogger<PlansController> logger)
        {
            _loggerFactory = loggerFactory;
        }

        [HttpGet("get-available-plans")]
        [AllowAnonymous]
        public async Task<ActionResult<IEnumerable<PlanScheduleDto>>> GetAvailablePlans()
        {
            // Anonymous callers reach this too; GetAuthorisedSchedules treats a null user as
            // anonymous and filters accordingly.
            var userId = HttpContext.User.GetUserId();
            var user = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(userId);

            var schedules = GetAuthorisedSchedules(user);
            var result = schedules.Select(DataTools.ConvertPlanToSchedule);

            return Ok(result);
        }

        [AllowAnonymous]
        [HttpGet("export")]
        public ActionResult Export(int planId, string start, string end, int? productionId, ts_FileTools.FileFormat? format, bool? download)
        {
            // Each bound accepts "yyyy-MM-dd" or a whole number of days relative to today, so
            // start=-7 and end=0 ask for the last seven days through today.
            var startDate = ParseDateOrOffsetString(start);
            var endDate = ParseDateOrOffsetString(end);

            if (!startDate.HasValue || !endDate.HasValue)
            {
                // An unparsable or missing start or end gives an empty result rather than a
                // bad-request error.
                return new EmptyResult();
            }

            var datePeriod = new Data.DateOnlyPeriod(startDate.Value, endDate.Value);
            ts_DataUser? user = null;

            // A request counts as signed in only if it carries a NameIdentifier claim; otherwise
            // the user stays null and PlanBuilder's permission check decides what may be exported.
            var isAnonymous = HttpContext.User.Claims.FirstOrDefault(x => x.Type == ClaimTypes.NameIdentifier) == null;
            if (!isAnonymous)
            {
                user = HttpContext.GetV4User();
            }

            var logger = _loggerFactory.CreateLogger<PlanBuilder>();
            // The builder receives the request's service provider, so scoped services it resolves
            // belong to this request.
            var builder = new PlanBuilder(HttpContext.RequestServices, logger);

            var documentFile = builder.CreateActivityBasedPlanStream(user, planId, datePeriod, productionId, format ?? ts_FileTools.FileFormat.xlsx);
            if (documentFile == null)
            {
                throw new NotFoundException("Document not found");
            }

            // The download flag defaults to true when the query omits it.
            return FileUtils.GetFileContentResult(documentFile.FileByteStream, documentFile.FileName, download ?? true);
        }

        private static DateOnly? ParseDateOrOffsetString(string? value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            // Integers are tried first, so any plain number is an offset: "3" means three days
            // after today by the server's local clock.
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var daysOffset))
            {
                return DateOnly.FromDateTime(DateTime.Today).AddDays(daysOffset);
            }
            // Only the exact day form is accepted; any other layout yields null, which Export
            // turns into an empty result.
            if (DateOnly.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return result;
            }
            return null;
        }

        private IEnumerable<PlanData> GetAuthorisedSchedules(ts_DataUser? user)
        {
            var isAnonymous = user == null;
            // Entries with PublishInWeb NotUsed are dropped, the rest grouped per plan and kept
            // only for types in PlanLayoutTypes; a plan is public if any entry is Public, and its
            // range runs from the earliest start to the latest end, so entries covering days 1–10
            // and 5–20 give 1–20. Anonymous callers then keep only public plans.
            return DataTools.GetPlanPermissionsForUser(user)
                .Where(p => p.PublishInWeb != SharingStatus.NotUsed)
                .GroupBy(p => p.Plan)
                .ToDictionary(gp => gp.Key, gp => gp.ToList())
                .Where(n => DataTools.PlanLayoutTypes.Contains(n.Key.PlanArtId))
                .Select(p =>
                    new PlanData()
                    {
                        Plan = p.Key,
                        IsPublic = p.Value.Any(n => n.PublishInWeb == SharingStatus.Public),
                        Start = DateOnly.FromDateTime(p.Value.Min(n => n.Start)),
                        End = DateOnly.FromDateTime(p.Value.Max(n => n.End)),
                    })
                .Where(t => t.IsPublic || !isAnonymous);
        }
    }
}
