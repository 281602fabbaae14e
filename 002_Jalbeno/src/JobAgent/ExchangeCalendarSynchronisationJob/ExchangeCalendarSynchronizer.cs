/*
 * Mirrors each person's appointment list into their Exchange calendar. UpdateAppointments connects
 * once, then for each person with an email address impersonates them and picks the default
 * calendar or a named subfolder, creating the subfolder when it is absent. It reads that folder's
 * appointments in the period and matches them to the data by an identifier stored in a custom
 * extended property. Matched appointments are overwritten, unmatched tagged ones are hard-deleted,
 * leftover data entries are created, and untagged appointments are left alone. A failure for one
 * person is logged and the loop moves on to the next.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Extensions.Logging;
using Jalbeno.Framework.ExchangeWebService.Authentication;
using Jalbeno.Services.ExchangeSyncBackgroundJob;
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob;

public class ExchangeCalendarSynchronizer
{
    private readonly ExchangeConnectionData _connectionData;
    private readonly ILogger                _logger;

    public ExchangeCalendarSynchronizer(ExchangeConnectionData m_connectionData, ILogger m_logger)
    {
        _connectionData = m_connectionData;
        _logger         = m_logger;
    }

    /// <summary>
    /// When TraceEnabled is true, UpdateAppointments copies it and TraceFlags onto the connected
    /// service; otherwise the service keeps the trace settings ConnectToService gave it.
    /// </summary>
    public bool       TraceEnabled { get; set; }
    public TraceFlags TraceFlags   { get; set; }

    /// <summary>
    /// The same definition is used both to request the tag in the calendar view and to write it on
    /// new appointments, so tags written by one run are read back by the next.
    /// </summary>
    private static readonly Guid JalbenoIdPropertySetId = new("{FD1C0F9F-9B12-42A6-8591-3A98241CC4FD}");

    private static readonly ExtendedPropertyDefinition JalbenoIdExtendedPropertyDefinition =
        new(JalbenoIdPropertySetId,
            "JalbenoId",
            MapiPropertyType.String
        );

    public async Task UpdateAppointments(DepartmentAppointmentData departmentAppointmentData, Period period,
                                         string                     calendarName)
    {
        // One connection serves every person; only ImpersonatedUserId changes per iteration.
        var service = Service.ConnectToService(_connectionData, _logger);

        ServicePointManager.ServerCertificateValidationCallback =
            ExchangeCalendarSynchronizer.CertificateValidationCallBack;

        if (TraceEnabled)
        {
            service.TraceEnabled = true;
            service.TraceFlags   = TraceFlags;
        }

        // Each entry pairs a person (Key) with that person's appointment data (Value).
        foreach (var keyValuePair in departmentAppointmentData.Appointments)
        {
            // A person without an email address cannot be impersonated, so that person is logged
            // and skipped.
            if (string.IsNullOrEmpty(keyValuePair.Key.EmailAddress))
            {
                _logger.LogWarning($"Skipping {keyValuePair.Key.FirstName} {keyValuePair.Key.LastName} because email address is missing.");
                continue;
            }

            var emailAddress = keyValuePair.Key.EmailAddress;
            _logger.LogInformation($"Impersonate as {keyValuePair.Key.FirstName} {keyValuePair.Key.LastName} with email address {emailAddress} ...");
                
            service.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, emailAddress);

            CalendarFolder? calendarFolder;

            // A bind failure only skips this person.
            try
            {
                calendarFolder = await CalendarFolder.Bind(service, new FolderId(WellKnownFolderName.Calendar, emailAddress));
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, $"Synchronizing CalendarFolder for {keyValuePair.Key.EmailAddress} failed.");

                continue;
            }

            try
            {
                CalendarFolder? targetCalendarFolder = null;

                // A null or empty name means the default calendar itself is synchronised.
                if (string.IsNullOrEmpty(calendarName))
                {
                    _logger.LogInformation("No calendar name provided, using default calendar...");
                    targetCalendarFolder = calendarFolder;
                }
                else
                {
                    _logger.LogInformation($"Searching for calendar folder {calendarName} ...");

                    // Only direct subfolders of the default calendar, at most the first 100
                    // returned, are compared by exact, case-sensitive display name.
                    var folders = await calendarFolder.FindFolders(new FolderView(100));

                    foreach (var folder in folders.OfType<CalendarFolder>())
                    {
                        if (folder.DisplayName == calendarName)
                        {
                            targetCalendarFolder = folder;
                            break;
                        }
                    }

                    if (targetCalendarFolder == null)
                    {
                        _logger.LogInformation($"Creating folder {calendarName} ...");
                        // The new folder is saved as a child of the default calendar, where the
                        // search above looks on later runs.
                        targetCalendarFolder = new CalendarFolder(service) { DisplayName = calendarName };
                        await targetCalendarFolder.Save(calendarFolder.Id);
                    }
                }

                // Keys are Id strings because the tag is read back as a string. Duplicate Ids make
                // ToDictionary throw, and the catch below turns that into a logged failure for
                // this person only.
                var dictionary =
                    keyValuePair.Value.ToDictionary(a => a.Id.ToString());

                // For a period covering days 1 to 7, the view runs up to the start of day 8, so
                // appointments on day 7 are included.
                var calendarView = new CalendarView(period.Start, period.End.AddDays(1)); // period.End is the last day itself
                // The tag is not among the first-class properties, so it is requested explicitly;
                // without it every appointment would read as untagged and be skipped.
                calendarView.PropertySet = new PropertySet(BasePropertySet.FirstClassProperties, JalbenoIdExtendedPropertyDefinition);

                _logger.LogInformation($"Searching for appointments between {period.Start:d} and {period.End:d} ...");

                var appointments = await targetCalendarFolder.FindAppointments(calendarView);

                _logger.LogInformation($"{appointments.TotalCount} appointments found...");

                foreach (var appointment in appointments)
                {
                    var extendedProperty =
                        appointment.ExtendedProperties.FirstOrDefault(ep =>
                            ep.PropertyDefinition.Id == ExchangeCalendarSynchronizer.JalbenoIdExtendedPropertyDefinition
                                .Id);

                    string? jalbenoId = (string?)extendedProperty?.Value;

                    // Untagged appointments were not written by this synchronisation and are left
                    // unchanged.
                    if (string.IsNullOrEmpty(jalbenoId))
                    {
                        _logger.LogDebug("Appointment has no JalbenoId and is skipped");

                        continue;
                    }

                    _logger.LogDebug($"JalbenoId = {jalbenoId}");

                    if (!dictionary.ContainsKey(jalbenoId))
                    {
                        _logger.LogDebug("Appointment is not found in the duties data and will be deleted");
                        // HardDelete removes the appointment permanently instead of moving it to
                        // Deleted Items.
                        await appointment.Delete(DeleteMode.HardDelete);
                    }
                    else
                    {
                        _logger.LogDebug("Appointment is updating...");
                        var duty = dictionary[jalbenoId];
                        ExchangeCalendarSynchronizer.UpdateAppointmentsData(appointment, duty);
                        // AlwaysOverwrite replaces any server-side changes, and no meeting
                        // messages are sent.
                        await appointment.Update(ConflictResolutionMode.AlwaysOverwrite, SendInvitationsOrCancellationsMode.SendToNone);
                        // Removing the matched entry leaves only the entries that still need
                        // creating in the loop below.
                        dictionary.Remove(jalbenoId);
                    }
                }

                _logger.LogInformation($"Adding {dictionary.Count} appointments ...");

                foreach (var duty in dictionary.Values)
                {
                    _logger.LogDebug("Adding appointment...");

                    var appointment = new Appointment(service);
                    ExchangeCalendarSynchronizer.UpdateAppointmentsData(appointment, duty);

                    // This tag lets the next run find and update the appointment instead of adding
                    // it again.
                    appointment.SetExtendedProperty(ExchangeCalendarSynchronizer.JalbenoIdExtendedPropertyDefinition,
                                                    duty.Id
                                                   );

                    await appointment.Save(targetCalendarFolder.Id, SendInvitationsMode.SendToNone);
                }
            }
            catch (Exception ex)
            {
                // Any failure abandons this person's remaining changes; appointments already saved
                // or deleted stay that way.
                _logger.LogError(ex, $"Synchronizing appointments for {keyValuePair.Key.EmailAddress} failed.");
            }
        }
    }

    /// <summary>
    /// Applies the same mapping to updated and new appointments. The start is interpreted in the
    /// host's local time zone, and reminders are switched off on every call.
    /// </summary>
    private static void UpdateAppointmentsData(Appointment appointment, AppointmentData duty)
    {
        appointment.Start            = duty.Start;
        appointment.StartTimeZone    = TimeZoneInfo.Local;
        appointment.End              = duty.End;
        appointment.Subject          = duty.Subject;
        appointment.Body             = duty.Body;
        appointment.IsAllDayEvent    = duty.IsAllDay;
        appointment.IsReminderSet    = false;
    }

    private static bool CertificateValidationCallBack(object sender, X509Certificate certificate,
                                                      X509Chain?   chain,  SslPolicyErrors sslPolicyErrors)
    {
        if (sslPolicyErrors == SslPolicyErrors.None)
        {
            return true;
        }

        if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
        {
            if (chain == null || chain.ChainStatus == null)
            {
                return false;
            }

            foreach (X509ChainStatus status in chain.ChainStatus)
            {
                if (certificate.Subject == certificate.Issuer &&
                    status.Status       == X509ChainStatusFlags.UntrustedRoot)
                {
                    continue;
                }

                if (status.Status != X509ChainStatusFlags.NoError)
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }
}
