/*
 * Appointments per person; persons lacking a matching email address map to empty lists.
 */
using System.Collections.Generic;
using Jalbeno.WCF.Common.Contracts.DataContracts;

namespace Jalbeno.Services.ExchangeSyncBackgroundJob;

public class DepartmentAppointmentData
{
    public Dictionary<Person, List<AppointmentData>> Appointments { get; set; }
}
