/*
 * Builds per-person calendar appointments from work-shift data for a set of departments and a
 * period. GetDepartmentAppointmentData loads the departments, fetches their shifts and resolves an
 * email address for each person. Only persons with an address get appointments. Each of their
 * shifts becomes one AppointmentData whose subject and body come from the format settings.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.WCF.Common.Contracts.DataContracts;
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.Services.ExchangeSyncBackgroundJob;

public class WcfAppointmentService
{
    private readonly IWorkShiftDataService m_workShiftDataService;

    public WcfAppointmentService(IWorkShiftDataService workShiftDataService)
    {
        m_workShiftDataService =  workShiftDataService;
    }

    public DepartmentAppointmentData GetDepartmentAppointmentData(int[] departmentIds, Period period, AppointmentFormatSettings formatSettings, string emailDomain)
    {
        // The cached department data is dropped before the departments are fetched by primary key.
        ts_evt.DataCache.Remove<ts_DataDepartment_C>();
        var departments = ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataDepartment_C, ts_DataDepartment>(departmentIds);
        // The period is passed on as a Zeitraum built from its start and end.
        var allSchedules = m_workShiftDataService.GetWorkShiftData(
            departments, 
            new Jalbeno.Framework.Tools.Zeitraum(period.Start, period.End), 
            null, 
            true);

        var result = new DepartmentAppointmentData();

        result.Appointments = new Dictionary<Person, List<AppointmentData>>();

        // Each entry pairs person data with that person's shifts. A new Person is built from it,
        // with the email address resolved against emailDomain.
        foreach (var (key, value) in allSchedules)
        {
            var person = new Person
            {
                PersonId = key.PersonId,
                FirstName = key.FirstName,
                FirstNameCode = key.FirstNameCode,
                KeyName = key.KeyName,
                LastName = key.LastName,
                EmailAddress = GetEmailAddress(key, emailDomain)
            };

            // Persons without a matching email address still appear, with an empty list and no
            // shift conversion.
            if (string.IsNullOrEmpty(person.EmailAddress))
            {
                result.Appointments[person] = new List<AppointmentData>(0);
            }
            else
            {
                var appointments = CreateAppointments(value, formatSettings);
                // Assigning through the indexer means a later entry whose Person compares equal
                // replaces the earlier list instead of throwing.
                result.Appointments[person] = appointments;
            }
        }

        return result;
    }

    /// <summary>
    /// Walks the shifts through the converter, which also evaluates the format strings against its
    /// current item. Each step yields one appointment.
    /// </summary>
    private static List<AppointmentData> CreateAppointments(List<WorkShiftData> workShiftData, AppointmentFormatSettings formatSettings)
    {
        var result = new List<AppointmentData>();

        var converter = new WorkShiftDataConverter(workShiftData);

        while (converter.MoveNext())
        {
            var shift = converter.CurrentItem.Shift;

            var appointment = new AppointmentData();

            appointment.Start = shift.Start;
            appointment.End = shift.End;

            appointment.Body = converter.EvaluateString(formatSettings.BodyFormat);
            appointment.Subject = converter.EvaluateString(formatSettings.SubjectFormat);
            appointment.IsAllDay = shift.AllDay;

            //add WS_ to indicate the type of app
            appointment.Id = "WS_" + shift.Id.ToString();

            result.Add(appointment);
        }

        return result;
    }

    [Jalbeno.Framework.Annotations.CanBeNull]
    private static string GetEmailAddress(ts_DataPerson person, string emailDomain)
    {
        // Takes the first email entry. With a null or empty emailDomain any email matches;
        // otherwise the value must end with the domain text. Returns null when nothing matches.
        return person.ComEntries.FirstOrDefault(c =>
                c.CommunicationEntryType.Medium == ts_DataCommunicationType.KomTyp.Email &&
                (string.IsNullOrEmpty(emailDomain) || c.DataValue.EndsWith(emailDomain)))
            ?.DataValue;
    }
}
