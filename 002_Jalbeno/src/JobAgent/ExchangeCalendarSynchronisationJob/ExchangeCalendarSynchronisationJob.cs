/*
 * Pushes department appointments into an Exchange calendar. Execute wraps _Execute to log any
 * failure and rethrow it. _Execute loads the job row by id and reads its settings as an
 * ExchangeJobDto. It binds connection data from the Exchange configuration section, computes a
 * date window and collects appointments through WcfAppointmentService over the work-shift data
 * service. It then hands them to ExchangeCalendarSynchronizer. The run stops early when no
 * departments are configured or no appointments are found, in both cases before any Exchange
 * connection is made.
 */
namespace Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob;

using System;
using System.Linq;
using System.Threading.Tasks;


using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using Hangfire;

using Jalbeno.Data;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Services.ExchangeSyncBackgroundJob;
using Jalbeno.Framework.ExchangeWebService.Authentication;
using Jalbeno.Services.BackgroundJobs;


public class ExchangeCalendarSynchronisationJob
{
    IConfiguration m_config;
    JalbenoContext ctx;
    IWorkShiftDataService workShiftDataService;

    ILogger<ExchangeCalendarSynchronisationJob> m_logger;


    public ExchangeCalendarSynchronisationJob(
        IConfiguration config
        , JalbenoContext ctx
        , IWorkShiftDataService workshiftDataService
        , ILogger<ExchangeCalendarSynchronisationJob> m_logger
    )
    {
        this.m_config = config;
        this.ctx = ctx;
        this.workShiftDataService = workshiftDataService;

        this.m_logger = m_logger;
    }


    public async Task Execute(int jobId)
    {
        try
        {
            await _Execute(jobId);
        }
        catch (Exception ex)
        {
            m_logger.LogError(ex, "error while executing job " + jobId);
            // A bare throw keeps the original stack trace and still lets the caller see the job as
            // failed after it has been logged.
            throw;
        }
    }

    public async Task _Execute(int jobId)
    {
        //
        ///  Fetch exchange job configuration
        //

        var jobConfiguration = Mapper.ToDto(
            await ctx.Jobs
                .AsNoTracking()
                .SingleAsync(v => v.JobId == jobId)
        );

        // SingleAsync in the query above throws unless exactly one job row matches jobId, so an
        // unknown id ends in Execute's catch block.
        var exjobConfig = jobConfiguration.Cast<ExchangeJobDto>();


        //
        //  Connection Data
        //

        var connectionData = new ExchangeConnectionData();
        // Bind copies the matching keys of the Exchange section onto the new object; properties
        // without a key keep their defaults.
        m_config.Bind("Exchange", connectionData);


        //
        ///  Job Settings & Appointment Format Settings
        //

        ExchangeCalendarSynchronisationJobSettings jobSettings = exjobConfig.Settings;


        var appointmentFormatSettings = new AppointmentFormatSettings()
        {
            BodyFormat = jobSettings.BodyFormat,
            SubjectFormat = jobSettings.SubjectFormat
        };


        //
        //  Synchronisation Range
        //

        var synchronisationRange = new Jalbeno.WCF.MasterDataService.Implementations.Period();
        synchronisationRange.Start = DateTime.Today.AddDays(jobSettings.SynchronisationRangeStart);
        // Start is midnight today plus SynchronisationRangeStart days, and End is inclusive. For
        // example, Start=-7 and Length=30 give today-7 through today+22, which is 30 days, while
        // Length=1 makes End equal Start.
        synchronisationRange.End = synchronisationRange.Start.AddDays(jobSettings.SynchronisationRangeLength - 1);


        //
        //  Get Department calendar data
        //

        var departmentIds = jobSettings.DepartmentIds;
        // Only a null list returns early here. An empty array passes this check and reaches the
        // appointment service.
        if (departmentIds is null)
        {
            m_logger.LogWarning("No departments specified.");
            return;
        }

        var appointmentService = new WcfAppointmentService(workShiftDataService);

        m_logger.LogInformation("Fetching GetDepartment Appointment Data ...");
        m_logger.LogDebug("Email Domain = " + jobSettings.EmailDomain);
        m_logger.LogDebug($"Period = {synchronisationRange.Start:d} - {synchronisationRange.End:d}");
        m_logger.LogDebug("Departments = " + string.Join(", ", departmentIds));

        var departmentAppointmentData = appointmentService.GetDepartmentAppointmentData(
            departmentIds
            , synchronisationRange
            , appointmentFormatSettings
            , jobSettings.EmailDomain
        );

        // Returning here, before the synchronizer is created, means the Exchange server is not
        // contacted when nothing was fetched.
        if (departmentAppointmentData.Appointments.Count == 0)
        {
            m_logger.LogInformation("Department Appointment Data is empty.");
            return;
        }

        m_logger.LogInformation($"Connecting to Exchange Server at {connectionData.ServiceUrl} ...");

        var calendarSynchronizer = new ExchangeCalendarSynchronizer(connectionData, m_logger);


        //
        //  Trace
        //

        m_logger.LogInformation("Configuring Tracing ...");

        bool exchangeTraceEnabled = connectionData.EnableTracing;
        m_logger.LogDebug($"ExchangeTraceEnabled = {exchangeTraceEnabled}");

        if (exchangeTraceEnabled)
        {
            calendarSynchronizer.TraceEnabled = true;
            // Enum.Parse throws on a null or unknown name, and such an error propagates to
            // Execute, where it is logged and rethrown. Comma-separated names combine flags.
            calendarSynchronizer.TraceFlags = Enum.Parse<Microsoft.Exchange.WebServices.Data.TraceFlags>(connectionData.TraceFlags!);

            m_logger.LogDebug($"ExchangeTraceFlags = {calendarSynchronizer.TraceFlags:G}");
        }


        //
        //  Update Exchange Calendar
        //

        m_logger.LogInformation("Updating appointments ...");

        // The same range used to fetch the appointments is passed on, together with the calendar
        // name from the job settings.
        await calendarSynchronizer.UpdateAppointments(
            departmentAppointmentData
            , synchronisationRange
            , jobSettings.CalendarName
        );
    }
}
