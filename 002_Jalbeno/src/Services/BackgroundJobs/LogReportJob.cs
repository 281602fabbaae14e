/*
 * Builds an HTML email report of stored log entries and mails it to the recipients configured on
 * the job. Run maps the job to its settings and loads entries from the database newer than the
 * last successful execution, filtered by level. It then narrows them in memory by section, keeps
 * the newest 1000 and writes a heading. CreateLogReport appends a table to that same builder
 * before the mail is sent.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Net;
using System.Text;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Services.BackgroundJobs;

internal class LogReportJob : AbstractJobService<LogReportJob>
{
    private JalbenoContext Ctx;
    private IMailerService MailerService;
    private ISettingsService Settings;

    protected override async Task Run(Job job)
    {
        // Settings enums become strings so they compare directly with the stored Level and
        // SourceContext text.
        var jobDto = Mapper.ToDto(job).Cast<LogReportJobDto>();
        var logReportSections = jobDto.Settings.LogReportSections.Select(v => v.ToString()).ToList();
        var logLevels = jobDto.Settings.LogLevels.Select(v => v.ToString()).ToList();
        var recipients = jobDto.Settings.Recipients;

        // The lower bound is inclusive (>=), and with no successful run yet every entry qualifies.
        // An empty level list means all levels. Results are sorted newest first and fully loaded
        // before the section filter runs.
        var logs = await Ctx.Logs.Where(v => (!job.LastSuccessfulExecution.HasValue || v.TimeStamp >= job.LastSuccessfulExecution.Value) && (logLevels.Count == 0 || logLevels.Contains(v.Level))).OrderByDescending(v=>v.TimeStamp).ToListAsync();
        if (logReportSections.Count > 0)
        {
            // Section matching is a substring test on SourceContext, and entries with a null
            // context are dropped. Because of the descending sort, Take(1000) keeps the 1000
            // newest matches.
            logs = logs.Where(v => logReportSections.Any(s => v.SourceContext != null && v.SourceContext.Contains(s))).Take(1000).ToList();
        }
        else
        {
            logs = logs.Take(1000).ToList();
        }
        

        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendLine($"<h1>Log report: {WebUtility.HtmlEncode(jobDto.Name)}</h1>");
        stringBuilder.AppendLine($"<p>Sections: {WebUtility.HtmlEncode(logReportSections.JoinToString(","))}</p>");
        stringBuilder.AppendLine($"<p>Report generated at {DateTime.Now}</p>");
        // The cast to object gives both branches of the conditional one type. With no prior
        // success, the range starts blank.
        stringBuilder.AppendLine($"<p>Time range: {(job.LastSuccessfulExecution.HasValue ? (object)job.LastSuccessfulExecution.Value : "")} - {DateTime.Now}</p>");


        // CreateLogReport appends to and returns the same builder, so the heading and the table
        // form one body.
        var StringBuilder = CreateLogReport(logs, stringBuilder);




        // The subject lists section names joined by commas, so with no sections it ends right
        // after the colon.
        MailerService.SendMailTo(recipients, Array.Empty<string>(), Array.Empty<string>(), "Log report: " + logReportSections.JoinToString(","), StringBuilder.ToString(), Array.Empty<Framework.Mail.AttachmentInfo>(), true);

    }

    /// <summary>
    /// Appends one table row per log in the given order. A link column is added only when an app
    /// server address is configured.
    /// </summary>
    private StringBuilder CreateLogReport(List<Log> logs, StringBuilder stringBuilder)
    {
        
        // This one setting decides the link column for the header and every row, so column counts
        // stay aligned.
        var appServer = Settings.GetGlobalSetting<string>(new SettingsInfo("Web", "App-Server"));

        var appendLink = !string.IsNullOrEmpty(appServer);

        stringBuilder.AppendLine("<table style='border-collapse: collapse; width: 100%;'>");
        stringBuilder.AppendLine("<tr style='border: 1px solid black;'>");
        stringBuilder.AppendLine("<th style='border: 1px solid black; padding: 8px;'>Time</th>");
        stringBuilder.AppendLine("<th style='border: 1px solid black; padding: 8px;'>Level</th>");
        stringBuilder.AppendLine("<th style='border: 1px solid black; padding: 8px;'>Message</th>");

        if (appendLink)
        {
            stringBuilder.AppendLine("<td style='border: 1px solid black; padding: 8px;'>Link</td>");
        }
        
        stringBuilder.AppendLine("</tr>");
        foreach (var log in logs)
        {
            stringBuilder.AppendLine("<tr style='border: 1px solid black;'>");
            stringBuilder.AppendLine($"<td style='border: 1px solid black; padding: 8px;'>{log.TimeStamp}</td>");
            stringBuilder.AppendLine($"<td style='border: 1px solid black; padding: 8px;'>{WebUtility.HtmlEncode(log.Level)}</td>");
            stringBuilder.AppendLine($"<td style='border: 1px solid black; padding: 8px;'>{WebUtility.HtmlEncode(log.Message)}</td>");

            if (appendLink)
            {
                // A slash is inserted only when the server value lacks one, so log id 42 always
                // ends in a single /logging/42. The whole URL is HTML-encoded for the attribute.
                stringBuilder.AppendLine($"<td style='border: 1px solid black; padding: 8px;'><a href='{WebUtility.HtmlEncode($"{appServer}{(appServer.EndsWith('/')?"":"/")}app/admin-settings/info/logging/{log.Id}")}' target='_blank'>Link</a></td>");
            }
            
            
            stringBuilder.AppendLine("</tr>");
        }
        stringBuilder.AppendLine("</table>");
        return stringBuilder;
    }
}

/// <summary>
/// Empty section or level lists mean no filtering on that criterion.
/// </summary>
public class LogReportJobSettings
{
    public List<string> Recipients { get; set; } = new List<string>();
    public List<LogReportSection> LogReportSections { get; set; } = new List<LogReportSection>();
    public List<LogLevel> LogLevels { get; set; } = new List<LogLevel>();
}

/// <summary>
/// Fixes the job type to LogReportJob and redeclares Settings as an init property seeded from the
/// positional parameter.
/// </summary>
public record LogReportJobDto(int JobId, string Name, string? Description, bool IsActive, LogReportJobSettings Settings, TriggerSettings TriggerSettings, DateTime? LastSuccessfulExecution ) : JobDto(JobId, Name, Description, IsActive, TriggerSettings, AutomaticBackgroundJobType.LogReportJob, LastSuccessfulExecution)
{
    public LogReportJobSettings Settings { get; init; } = Settings;

    
}
